/*
 * Turns on stacking for the delivered booster icons by passing the GameObject list from the first
 * argument to the booster machine manager, with the state set to true.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurnOnDeliveredBoosterIconsCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;

    public TurnOnDeliveredBoosterIconsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = a_dependancyContainer.Get<BoosterMachineManager>();
    }

    protected override void Execute(object[] a_data)
    {
        List<GameObject> l_gameObjects = (List<GameObject>)a_data[0];
        m_boosterMachineManager.SetBoosterIconStackingState(true, l_gameObjects);
    }
}
