namespace ScanEngine.Core
{
    /// <summary>
    /// Log messages of the file cache manager.
    /// </summary>
    public class cMessage
    {
        public const string C_BACKUP_INI_MISSING = "cFileCacheManager: the settings backup ini (SettingsBkup\\BackupInfo.Ini) is missing.";
    }
}
