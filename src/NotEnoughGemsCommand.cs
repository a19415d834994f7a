using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the single gem purchase button with the gem shop items and the number of gems the player
/// is short.
/// </summary>
public class NotEnoughGemsCommand : AbstractCommand {

    private ShopManager m_shopManager;
    private LocalisationData m_localisationData;
    private List<ShopUIDataItem> m_gemUIDataItems;
    //This variable is used to show gem icon which will be lacking to estimate the utilities (unlock items, rewarded ads etc), 
    //when a player wants to do anything without having enough gems to do that thing
    private int m_gemsLacking;

    public NotEnoughGemsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_shopManager = m_dependancyContainer.Get<ShopManager>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
    }

    protected override void Execute(object[] a_data)
    {
        // With no data the count from the previous call is sent again, since the field is kept
        // between calls.
        if (a_data.Length > 0)
        {
            m_gemsLacking = (int)a_data[0];
        }

        // Gem items are fetched on every call so that their localised text is current.
        m_gemUIDataItems = m_shopManager.GetGemItems(m_localisationData);
        m_messageService.Send("POPULATE_SINGLE_GEM_PURCHASE_BUTTON", new object[] { m_gemUIDataItems, m_gemsLacking });
    }
}
