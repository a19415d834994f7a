/*
 * Booster contract: activate with a power percentage, deactivate, reset, and report duration and
 * state.
 */
using UnityEngine;

public interface IActiveBooster
{
    void Reset();
	void Activate (float a_boosterPowerPercentage);
	void Deactivate ();
    float GetDuration();
    bool HasInternalDeactivation();
    bool IsActive();
}
