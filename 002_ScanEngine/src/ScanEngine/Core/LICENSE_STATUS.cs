namespace ScanEngine.Core
{
    /// <summary>
    /// Licence states that the licence library reports by name. The numbers are the ones
    /// frmRegisterNag casts to (DISABLED 2, EXPIRED 3, FRAUD 4, TRIAL 5); 0 is no state, so a
    /// default value is never ACTIVE.
    /// </summary>
    public enum LICENSE_STATUS
    {
        ACTIVE = 1,
        EXPIRED = 3,
        TRIAL = 5,
        DISABLED = 2,
        FRAUD = 4
    }
}
