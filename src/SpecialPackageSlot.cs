/*
 * Tracks a timed special-package slot; the remaining time reads StartTime as a UTC Windows file
 * time, adds LockDurationMinutes and subtracts the current UTC time, going negative once the
 * unlock time passes.
 */
using System;
using Normeno.SDK.Argo.Models;

[Serializable]
public class SpecialPackageSlot
{
    public long StartTime;
    public int LockDurationMinutes;
    public bool HasSpecialPackage;
    public bool HasStartedTimer;
    public bool HasFinished;

    public TimeSpan RemainingTimeSpan()
    {
        TimeSpan unlockDuration = TimeSpan.FromMinutes(this.LockDurationMinutes);
        DateTime unlockDateTime = DateTime.FromFileTimeUtc(StartTime);
        var remainingLockTime =  unlockDateTime + unlockDuration - DateTime.UtcNow;
        return remainingLockTime;
    }
}
