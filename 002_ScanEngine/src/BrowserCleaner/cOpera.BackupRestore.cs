/*
 * Backs up, restores, removes and toggles browser extensions and widgets for the profile folders
 * held in _sExtensionFolder and _sProfilePath. An extension backup reads one entry from the XML
 * Preferences file, serializes it with its paths into objData, and zips the extension folder and
 * its resource file into sBackupFileName. The matching restore uses that same objData and archive
 * to put the entry and files back. A widget backup finds a registry subkey by the widget's folder,
 * exports that subkey to a .reg file and zips it with the folder, and the restore extracts the
 * archive and imports the .reg again. A backup has to run before the removal it guards, because
 * removal deletes what the backup reads. Most methods return early when _Installed is false, and
 * they log caught exceptions instead of throwing them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using ScanEngine.Utils;

namespace BrowserCleaner
{
    public partial class cOpera : IDisposable
    {

        /// <summary>
        /// Backs up the first entry whose id attribute equals sWidgetIdToRemove, ignoring case. It
        /// returns true whenever the Preferences file exists and loads, whether or not the id was
        /// found. objData and the archive are written only on a match, so a true result alone does
        /// not show that a backup was made. A missing file returns false, and so does any
        /// exception.
        /// </summary>
        public bool BackupOperaExtensions(string sWidgetIdToRemove, string sExtensionPath, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;


            if (!_Installed)
            {
                return false;
            }

            if (string.IsNullOrEmpty(sWidgetIdToRemove))
            {
                return bRetVal;
            }

            try
            {
                string sExtPrefFile = Path.Combine(_sExtensionFolder, "Extensions//Preferences");


                bool bFound = false;

                if (File.Exists(sExtPrefFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(sExtPrefFile);

                    if (doc.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode xChild in doc.ChildNodes)
                        {
                            // Only a top-level element named extensions, in any case, is searched.
                            // Entries under it that have no child nodes are skipped.
                            if (xChild.Name.ToLower() == "extensions" && xChild.ChildNodes.Count > 0)
                            {

                                foreach (XmlNode xChild1 in xChild.ChildNodes)
                                {
                                    if (xChild1.ChildNodes.Count > 0)
                                    {
                                        string sWidgetId = string.Empty;
                                        // Every entry that has children must carry an id
                                        // attribute. If it does not, Attributes["id"] is null, and
                                        // the NullReferenceException is caught and logged, and the
                                        // method returns false.
                                        sWidgetId = xChild1.Attributes["id"].Value;

                                        if (sWidgetId.ToLower() == sWidgetIdToRemove.ToLower())
                                        {
                                            string sWidgetResPath = string.Empty;
                                            string sWidgetVersion = string.Empty;
                                            string sWidgetName = string.Empty;
                                            string sWidgetDescription = string.Empty;
                                            string sWidgetAuthor = string.Empty;
                                            string sWidgetExtensionPath = string.Empty;

                                            // Each child is one setting: its name attribute,
                                            // lowered, picks the field, and the text of its first
                                            // child is the value. A child with no name attribute
                                            // throws in the same way as a missing id.
                                            foreach (XmlNode xChildItem2 in xChild1.ChildNodes)
                                            {
                                                string sValue = string.Empty;
                                                if (xChildItem2.ChildNodes.Count > 0)
                                                {
                                                    sValue = xChildItem2.FirstChild.Value;
                                                }

                                                string sName = xChildItem2.Attributes["name"].Value;
                                                if (!string.IsNullOrEmpty(sName))
                                                {
                                                    sName = sName.ToLower();
                                                }

                                                if (sName == "path")
                                                {
                                                    sWidgetResPath = sValue;
                                                }
                                                else if (sName == "version")
                                                {
                                                    sWidgetVersion = sValue;
                                                }
                                                else if (sName == "name")
                                                {
                                                    sWidgetName = sValue;
                                                }
                                                else if (sName == "description")
                                                {
                                                    sWidgetDescription = sValue;
                                                }
                                                else if (sName == "author")
                                                {
                                                    sWidgetAuthor = sValue;
                                                }
                                            }

                                            // When the entry has no path setting, sWidgetResPath
                                            // and sWidgetExtensionPath both stay empty and are
                                            // stored empty in objData.
                                            if (!string.IsNullOrEmpty(sWidgetResPath))
                                            {

                                                // Stored paths start with an environment-style
                                                // token; the token is dropped and the rest joined to
                                                // the matching base folder, so "%APPDATA%\x.oex"
                                                // becomes the app-data base plus "\x.oex". The
                                                // leading separator left behind is trimmed so
                                                // Path.Combine does not ignore the base.
                                                if (sWidgetResPath.StartsWith("%LOCALAPPDATA%"))
                                                {
                                                    sWidgetResPath = sWidgetResPath.Replace("%LOCALAPPDATA%", string.Empty).TrimStart('\\', '/');
                                                    sWidgetResPath = Path.Combine(_sExtensionFolder, sWidgetResPath);
                                                }
                                                else if (sWidgetResPath.StartsWith("%APPDATA%"))
                                                {
                                                    sWidgetResPath = sWidgetResPath.Replace("%APPDATA%", string.Empty).TrimStart('\\', '/');
                                                    sWidgetResPath = Path.Combine(_sProfilePath, sWidgetResPath);
                                                }

                                                // The extension's own folder sits beside the
                                                // Preferences file and is named by the id as written
                                                // in the file. Its case therefore follows the file,
                                                // not the caller's argument.
                                                sWidgetExtensionPath = Path.Combine(Path.GetDirectoryName(sExtPrefFile), sWidgetId);
                                            }

                                            // The list order is the contract with
                                            // RestoreOperaExtensions: [0] is the id, [1] the
                                            // resource file path, [2] the extension folder, and
                                            // [3] the entry's XML as bytes. Reordering the items
                                            // or inserting new ones before these breaks the
                                            // restore of data saved earlier.
                                            ArrayList lstWidgetDetails = new ArrayList();

                                            lstWidgetDetails.Add(sWidgetIdToRemove);
                                            lstWidgetDetails.Add(sWidgetResPath);
                                            lstWidgetDetails.Add(sWidgetExtensionPath);

                                            // The XML node goes through its own serializer and is
                                            // stored as a byte array inside the list, so the
                                            // restore has to decode it in two steps.
                                            byte[] by = cBrowserCleanerGlobal.GetObjectToByteArrayXml(xChild1);
                                            lstWidgetDetails.Add(by);

                                            objData = cBrowserCleanerGlobal.GetObjectToByteArray(lstWidgetDetails);

                                            cXceedZip objZipper = new cXceedZip();
                                            // Any existing archive at this path is deleted first,
                                            // so the new archive holds only this extension.
                                            if (File.Exists(sBackupFileName))
                                            {
                                                File.Delete(sBackupFileName);
                                            }

                                            objZipper.CreateArchive(sBackupFileName, sWidgetExtensionPath);
                                            // Inside the archive, the resource file is stored
                                            // under a WidgetPresource folder, next to the contents
                                            // of the extension folder.
                                            objZipper.Append(sBackupFileName, sWidgetResPath, "WidgetPresource\\" + Path.GetFileName(sWidgetResPath));

                                            objZipper.Dispose();

                                            bFound = true;
                                            break;

                                        }
                                    }
                                }

                                // Ends the outer scan as soon as one entry is backed up. If the
                                // file lists the same id twice, only the first entry is saved.
                                if (bFound)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    doc = null;
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                // Logged under the tag BackupWidgets, the same tag that the BackupWidgets method
                // uses.
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "BackupWidgets", ex.Message);
            }

            return bRetVal;
        }

        /// <summary>
        /// Reverses BackupOperaExtensions, using the objData and archive it produced. For each
        /// top-level extensions element, the saved entry is appended and the archive is extracted
        /// into the saved extension folder, and then the whole Preferences file is saved. Nothing
        /// checks for an existing entry with the same id, so restoring twice leaves two copies. A
        /// missing Preferences file returns false and changes nothing.
        /// </summary>
        public bool RestoreOperaExtensions(string sExtensionPath, ref byte[] objData, string sBackupFileName)
        {

            bool bRetVal = false;
            if (!_Installed)
            {
                return false;
            }


            try
            {
                string sWidgetPrefFile = Path.Combine(_sExtensionFolder, "Extensions//Preferences");
                if (File.Exists(sWidgetPrefFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(sWidgetPrefFile);

                    if (doc.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode xChild in doc.ChildNodes)
                        {
                            if (xChild.Name.ToLower() == "extensions")
                            {
                                // objData is decoded only once an extensions element is found.
                                // Null or malformed data then throws inside the try, the error is
                                // logged, and the file is not saved.
                                ArrayList lstWidgetDetails = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject(objData);

                                string sWidgetIdToRemove = Convert.ToString(lstWidgetDetails[0]);
                                string sWidgetResPath = Convert.ToString(lstWidgetDetails[1]);
                                string sExtTmp = Convert.ToString(lstWidgetDetails[2]);

                                // Item [3] holds the entry's own serialized bytes, which need a
                                // second decode into an XmlNode.
                                XmlNode xWidet = (XmlNode)(cBrowserCleanerGlobal.GetByteArrayToObjectXml((byte[])lstWidgetDetails[3], typeof(XmlNode)));

                                // The decoded node belongs to a different XmlDocument, and
                                // AppendChild rejects such a node. It is therefore imported
                                // deeply, with all its settings, before it is appended.
                                XmlNode xWidgetNodeToAdd = xChild.OwnerDocument.ImportNode(xWidet, true);
                                // Appended as the last child, so the restored entry comes after
                                // every existing entry, not at its old position.
                                xChild.AppendChild(xWidgetNodeToAdd);


                                //Restore the resorces...
                                cXceedZip objZipper = new cXceedZip();

                                // The folder saved in [2] is recreated if the removal deleted it,
                                // because the archive is extracted into it.
                                if (!Directory.Exists(sExtTmp))
                                {
                                    Directory.CreateDirectory(sExtTmp);
                                }

                                objZipper.ExtractArchive(sBackupFileName, sExtTmp, "0", string.Empty);

                                // The resource file is looked for by its file name directly under
                                // the extension folder and moved back to the full path saved in
                                // [1]. If a file already exists at that path, File.Move throws and
                                // the exception is logged, and the Preferences file stays unsaved
                                // while the extracted files remain.
                                string sItemName = Path.GetFileName(sWidgetResPath);
                                string sFilePath = Path.Combine(sExtTmp, sItemName);

                                if (File.Exists(sFilePath))
                                {
                                    File.Move(sFilePath, sWidgetResPath);
                                }
                                objZipper.Dispose();
                            }
                        }
                    }

                    // The save runs after the loop, so the file is rewritten even when no
                    // extensions element was found. Any exception thrown earlier in the loop skips
                    // the save and leaves the file as it was.
                    doc.Save(sWidgetPrefFile);
                    doc = null;

                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "RestoreOperaExtensions", ex.Message);
            }

            return bRetVal;
        }
        /// <summary>
        /// Deletes one widget's folder and its registry subkey. The subkeys of the current user's
        /// Web Widgets key are scanned, and the first one whose Root Location is USER PROFILE and
        /// whose Widget Location equals sLocationToRemove, ignoring case, is removed. The method
        /// returns true when the key is missing or nothing matches.
        /// </summary>
        public bool RemoveWidgets(string sLocationToRemove)
        {
            bool bRetVal = false;
            if (!_Installed)
            {
                return false;
            }

            if (string.IsNullOrEmpty(sLocationToRemove))
            {
                return bRetVal;
            }

            try
            {
                // Opened writable because a matching subkey tree is deleted through this handle.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Opera Software\\Web Widgets", true);
                if (rk != null)
                {

                    foreach (string sItem in rk.GetSubKeyNames())
                    {
                        Microsoft.Win32.RegistryKey rk1 = rk.OpenSubKey(sItem, true);
                        if (rk1 != null)
                        {
                            object objRootLocation = rk1.GetValue("Root Location");
                            if (objRootLocation != null)
                            {
                                string sRootLoc = Convert.ToString(objRootLocation);
                                // This comparison is exact and case-sensitive, unlike the location
                                // match below, so entries with any other root value are left
                                // alone.
                                if (!String.IsNullOrEmpty(sRootLoc) && sRootLoc == "USER PROFILE")
                                {
                                    object objWidgetLocation = rk1.GetValue("Widget Location");

                                    if (objWidgetLocation != null)
                                    {
                                        string sWidgetPath = Convert.ToString(objWidgetLocation);

                                        if (!string.IsNullOrEmpty(sWidgetPath) && sWidgetPath.ToLower() == sLocationToRemove.ToLower())
                                        {
                                            // The folder is deleted before the registry entry. If
                                            // the folder is missing or in use, Directory.Delete
                                            // throws, the subkey is kept, and the method returns
                                            // false.
                                            Directory.Delete(sWidgetPath, true);

                                            // The child handle is closed here and the loop is left
                                            // at once, so the rk1.Close after the if block never
                                            // runs for the deleted key.
                                            rk1.Close();
                                            rk.DeleteSubKeyTree(sItem);
                                            break;
                                        }
                                    }
                                }
                            }

                            rk1.Close();
                        }

                        rk1 = null;

                    }
                    rk.Close();
                }

                rk = null;
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "RemoveWidgets", ex.Message);
            }

            return bRetVal;
        }
        /// <summary>
        /// Makes the backup that RestoreWidgets reads back. The matching widget's folder and its
        /// exported registry subkey are zipped into sBackupFileName, and objData is set to [0] the
        /// folder and [1] the .reg file name. Subkeys are matched the same way as in RemoveWidgets.
        /// When no subkey matches, the method still returns true and leaves objData and the archive
        /// untouched.
        /// </summary>
        public bool BackupWidgets(string sLocationToRemove, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;
            if (!_Installed)
            {
                return false;
            }

            if (string.IsNullOrEmpty(sLocationToRemove))
            {
                return bRetVal;
            }

            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Opera Software\\Web Widgets", true);

                if (rk != null)
                {

                    foreach (string sItem in rk.GetSubKeyNames())
                    {
                        Microsoft.Win32.RegistryKey rk1 = rk.OpenSubKey(sItem, true);
                        if (rk1 != null)
                        {
                            object objRootLocation = rk1.GetValue("Root Location");
                            if (objRootLocation != null)
                            {
                                string sRootLoc = Convert.ToString(objRootLocation);
                                if (!String.IsNullOrEmpty(sRootLoc) && sRootLoc == "USER PROFILE")
                                {
                                    object objWidgetLocation = rk1.GetValue("Widget Location");

                                    if (objWidgetLocation != null)
                                    {
                                        string sWidgetPath = Convert.ToString(objWidgetLocation);

                                        if (!string.IsNullOrEmpty(sWidgetPath) && sWidgetPath.ToLower() == sLocationToRemove.ToLower())
                                        {
                                            // rk1.Name is the full key path, hive included, and it
                                            // is passed to the export as the key to save. It is
                                            // read before the handle is closed.
                                            string sBrsStartUpKeyPath = rk1.Name;
                                            rk1.Close();

                                            // The .reg file is placed next to the archive and
                                            // takes the archive's base name: C:\b\w1.zip gives
                                            // C:\b\w1.reg. sRegTempFolder ends up holding that
                                            // full file path.
                                            string sRegTempFolder = Path.GetDirectoryName(sBackupFileName);
                                            string sRegTmpFile = Path.GetFileNameWithoutExtension(sBackupFileName) + ".reg";
                                            sRegTempFolder = Path.Combine(sRegTempFolder, sRegTmpFile);

                                            // If the registry export fails, no archive is made,
                                            // the method returns false and objData is left as it
                                            // was.
                                            if (!BackupRegistryItem(sRegTempFolder, sBrsStartUpKeyPath, string.Empty))
                                            {
                                                rk.Close();
                                                return bRetVal;
                                            }

                                            cXceedZip objZipper = new cXceedZip();
                                            if (File.Exists(sBackupFileName))
                                            {
                                                File.Delete(sBackupFileName);
                                            }

                                            objZipper.CreateArchive(sBackupFileName, sLocationToRemove);
                                            // Inside the archive, the .reg file sits under a
                                            // Backup.reg folder, for example Backup.reg\w1.reg.
                                            objZipper.Append(sBackupFileName, sRegTempFolder, "Backup.reg" + "\\" + sRegTmpFile);
                                            objZipper.Dispose();

                                            // The temporary .reg file is removed once it is in the
                                            // archive, so afterwards only the archive carries the
                                            // registry data.
                                            if (File.Exists(sRegTempFolder))
                                            {
                                                File.Delete(sRegTempFolder);
                                            }

                                            ArrayList lstWidgetDetails = new ArrayList();

                                            lstWidgetDetails.Add(sLocationToRemove);
                                            // Only the file name is kept, because RestoreWidgets
                                            // looks for the file directly inside the widget folder
                                            // after extraction.
                                            lstWidgetDetails.Add(sRegTmpFile);

                                            objData = cBrowserCleanerGlobal.GetObjectToByteArray(lstWidgetDetails);

                                            break;
                                        }
                                    }
                                }
                            }

                            rk1.Close();
                        }

                        rk1 = null;

                    }
                    rk.Close();
                }

                rk = null;
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "BackupWidgets", ex.Message);
            }

            return bRetVal;
        }

        /// <summary>
        /// Undoes RemoveWidgets with the objData and archive from BackupWidgets. The archive is
        /// extracted into sLocationToRemove, which is created if missing; the folder comes from the
        /// parameter, not from objData[0]. If the .reg file named in item [1] lies directly in that
        /// folder, it is imported, and it is deleted only when the import succeeds, so after a
        /// failure it stays for another attempt. The method returns true after extraction even if
        /// the .reg file is absent or fails to import.
        /// </summary>
        public bool RestoreWidgets(string sLocationToRemove, ref byte[] objData, string sBackupFileName)
        {
            bool bRetVal = false;
            if (!_Installed)
            {
                return false;
            }

            if (string.IsNullOrEmpty(sLocationToRemove))
            {
                return bRetVal;
            }

            try
            {
                //ADD THE REMOVED WIDGET INFORMATION TO REGISTRY....
                ArrayList lstWidgetDetails = (ArrayList)cBrowserCleanerGlobal.GetByteArrayToObject(objData);
                string sWidgetfile = Convert.ToString(lstWidgetDetails[1]);

                cXceedZip objZipper = new cXceedZip();

                if (!Directory.Exists(sLocationToRemove))
                {
                    Directory.CreateDirectory(sLocationToRemove);
                }

                objZipper.ExtractArchive(sBackupFileName, sLocationToRemove, "0", string.Empty);

                string sFilePath = Path.Combine(sLocationToRemove, sWidgetfile);
                if (File.Exists(sFilePath))
                {
                    if (RestoreRegistryItem(sFilePath))
                    {
                        File.Delete(sFilePath);
                    }
                }
                objZipper.Dispose();
                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "RestoreWidgets", ex.Message);
            }

            return bRetVal;
        }

        /// <summary>
        /// Wraps Backup_Restore_Registry with the flag true to write sRegPath to sBackupFileName;
        /// RestoreRegistryItem passes false for the other direction. BackupWidgets passes an empty
        /// value name. The method returns false when the browser is not installed or when the
        /// helper throws.
        /// </summary>
        public bool BackupRegistryItem(string sBackupFileName, string sRegPath, string sValueName)
        {
            bool bRetVal = false;
            try
            {
                if (!_Installed)
                {
                    return false;
                }

                cRegistryBackupRestore objReg = new cRegistryBackupRestore();
                bRetVal = objReg.Backup_Restore_Registry(sBackupFileName, true, sRegPath, sValueName);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "BackupRegistryItem", ex.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Imports a .reg file through the same helper, passing the flag false and no key or value
        /// name, so the keys to write come from the file's contents.
        /// </summary>
        public bool RestoreRegistryItem(string sBackupFileName)
        {
            bool bRetVal = false;
            try
            {
                if (!_Installed)
                {
                    return false;
                }

                cRegistryBackupRestore objReg = new cRegistryBackupRestore();
                bRetVal = objReg.Backup_Restore_Registry(sBackupFileName, false, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "RestoreRegitryItem", ex.Message);
            }

            return bRetVal;


        }
        /// <summary>
        /// Switches an extension on or off in the Preferences file under the _sProfilePath base
        /// folder. The same file is handled once for each subfolder while _StopIt is false, so
        /// nothing is done if there are no subfolders.
        /// </summary>
        public void EnDisExtensions(string sKeyToEnable, int State)
        {
            if (!_Installed)
            {
                return;
            }

            try
            {
                if (Directory.Exists(_sProfilePath))
                {
                    string[] arrDirectories = Directory.GetDirectories(_sProfilePath);

                    foreach (var item in arrDirectories)
                    {
                        if (!_StopIt)
                        {
                            // _StopIt is checked before each pass, so setting it from elsewhere
                            // skips the remaining passes.
                            EnableDisableOperaExtensions(Path.Combine(_sProfilePath, "Preferences"), sKeyToEnable, State);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "EnDisExtensions", ex.Message);
            }
        }

        /// <summary>
        /// Toggles one entry in a JSON preferences file, which is decoded into nested Hashtables:
        /// extensions, then settings, then the entry keyed by sKeyToEnable, matched
        /// case-sensitively. The file is rewritten only when that entry exists and has more than
        /// one member. The method returns true when the file or any level is missing, and false
        /// when a level is not an object, which makes the cast throw.
        /// </summary>
        public bool EnableDisableOperaExtensions(string sFilePath, string sKeyToEnable, int state)
        {
            bool bRetVal = false;

            try
            {

                if (File.Exists(sFilePath))
                {
                    object oExtObject = JSON.JsonDecode(File.ReadAllText(sFilePath));

                    if (oExtObject != null)
                    {
                        Hashtable oExtensions = (Hashtable)oExtObject;
                        if (oExtensions.ContainsKey("extensions"))
                        {
                            Hashtable oSettings = (Hashtable)oExtensions["extensions"];
                            if (oSettings.ContainsKey("settings"))
                            {

                                Hashtable oAddons = (Hashtable)oSettings["settings"];

                                if (oAddons.ContainsKey(sKeyToEnable))
                                {
                                    Hashtable oAddon = (Hashtable)oAddons[sKeyToEnable];
                                    if (oAddon.Count > 1)
                                    {
                                        // Example: state 1 writes enabled = 0, and any other
                                        // state, 0 or 2 alike, writes 1.
                                        oAddon["enabled"] = state == 1 ? 0 : 1;//1=Disable,0=enable

                                        //Save the chage to the file....
                                        string wrtStr = JSON.JsonEncode(oExtensions);
                                        // The whole decoded tree is encoded again, so the rewrite
                                        // keeps the other settings, but the layout and key order
                                        // of the file may change.
                                        File.WriteAllText(sFilePath, wrtStr);
                                    }
                                    // These Clear calls empty tables that oExtensions still holds,
                                    // so they must stay after JsonEncode. If they ran before it,
                                    // the written file would lose these entries.
                                    oAddon.Clear();
                                    oAddon = null;
                                }

                                oAddons.Clear();
                                oAddons = null;
                            }

                            oSettings.Clear();
                            oSettings = null;
                        }

                        oExtensions.Clear();
                        oExtensions = null;
                    }
                }

                bRetVal = true;
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "EnableDisableOperaExt", ex.Message);
            }

            return bRetVal;


        }

        /// <summary>
        /// Removes a found item according to its type. Widgets go through RemoveWidgets, with sPath
        /// as the folder, and plugins are removed by deleting the file at sPath. A missing plugin
        /// file still counts as success, and any other type returns false. The plugin branch does
        /// not check _Installed.
        /// </summary>
        public bool CleanInfections(enumAddonType oType, string sWidgetId, string sPath)
        {
            bool bRetVal = false;

            try
            {
                switch (oType)
                {
                    case enumAddonType.AddonTypeWidget:
                        bRetVal = RemoveWidgets(sPath);
                        break;
                    case enumAddonType.AddonTypePlugin:

                        if (File.Exists(sPath))
                        {
                            File.Delete(sPath);
                        }
                        bRetVal = true;
                        break;

                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("cOpera", "CleanInfections", ex.Message);
            }

            return bRetVal;

        }
        public void Dispose()
        {
        }

    }
}
