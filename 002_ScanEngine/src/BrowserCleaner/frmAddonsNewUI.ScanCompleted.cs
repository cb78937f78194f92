/*
 * Once the background add-on scan finishes, the handler builds one tree branch per browser from
 * the scan's add-on lists in ODsPOIcUAj and from the rows returned by GetDisableItemsList. It then
 * rolls the checked state of each add-on up through its parent node and browser node, and puts the
 * installed browsers' branches into GB7P9YpiT2 with the default browser first. The same handler
 * fills the home page box and the search engine combo box, shows or hides btnCleanInfections
 * depending on the count gathered in IIVPGqXpGN, and calls Progress_Close whether or not an
 * exception occurred. Two loaders read two tables of the same SQLite database file into
 * _dtWhiteList and _dtSafeList and report success as a bool.
 */
namespace BrowserCleaner
{
    using Microsoft.Win32.TaskScheduler;
    using cGlobal = ScanEngine.cGlobal;
    using ScanEngine;
    using ScanEngine.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using Xceed.Compression;
    using Xceed.FileSystem;
    using Xceed.Zip;
    using System.Data.SQLite;

    public partial class frmAddonsNewUI : Form
    {
        /// <summary>
        /// Runs when backgroundWorker1 finishes. Any non-empty text in the worker's Result is kept
        /// and shown in a message box at the very end, after the tree and the other controls are
        /// filled.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // str stays empty when Result is null or converts to an empty string, and in that
                // case the closing message box is skipped.
                string str = string.Empty;
                if ((e.Result != null) && !string.IsNullOrEmpty(Convert.ToString(e.Result)))
                {
                    str = Convert.ToString(e.Result);
                }
                // The default browser is read first because it decides two things below: which
                // browser node gets the extra suffix on its label, and which node goes into the
                // tree first.
                this._currentBrowser = this.ODsPOIcUAj.GetDefaultBrowser();
                TreeNode node = new TreeNode();
                string enumDescription = cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.InternetExplorer);
                // Name holds the enum's integer value as text, while the label text goes into the
                // Tag's DisplayName.
                node.Name = Convert.ToString((int) enumBrowser.InternetExplorer);
                if (this._currentBrowser == enumBrowser.InternetExplorer)
                {
                    // Only the default browser's label gets the separator and the loaded resource
                    // text appended. Every other browser keeps its plain enum description.
                    enumDescription = enumDescription + Session.Instance["47044ba2-645f-4cb6-aff2-fdc68344567f"] + cResourceManager.LoadString(Session.Instance["19533ece-f41e-4ce7-8cb9-5b90989ee44d"]);
                }
                cNodeProperties properties = new cNodeProperties {
                    DisplayName = enumDescription
                };
                node.Tag = properties;
                node.SelectedImageKey = node.ImageKey = Session.Instance["e065539a-3138-4eec-8ab0-ecc0e8f24f09"];
                // The Firefox, Chrome, Opera and Safari nodes are built the same way as the
                // Internet Explorer node. Only the enum value, the session keys and the image key
                // differ.
                TreeNode node2 = new TreeNode();
                enumDescription = cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.Firefox);
                if (this._currentBrowser == enumBrowser.Firefox)
                {
                    enumDescription = enumDescription + Session.Instance["54612aa2-ad05-4960-b992-061c65e19731"] + cResourceManager.LoadString(Session.Instance["3195e0d5-984e-4b34-bb60-ffd9aecadc2b"]);
                }
                cNodeProperties properties2 = new cNodeProperties {
                    DisplayName = enumDescription
                };
                node2.Tag = properties2;
                node2.SelectedImageKey = node2.ImageKey = Session.Instance["bff37c11-8553-41e3-a6b6-0fea6ef13b30"];
                node2.Name = Convert.ToString((int) enumBrowser.Firefox);
                TreeNode node3 = new TreeNode();
                enumDescription = cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.GoogleChrome);
                if (this._currentBrowser == enumBrowser.GoogleChrome)
                {
                    enumDescription = enumDescription + Session.Instance["42b10b5c-d289-4b74-86ca-c093c76529a4"] + cResourceManager.LoadString(Session.Instance["318692c7-11db-487c-85c9-3132d74a7fa5"]);
                }
                cNodeProperties properties3 = new cNodeProperties {
                    DisplayName = enumDescription
                };
                node3.Tag = properties3;
                node3.Name = Convert.ToString((int) enumBrowser.GoogleChrome);
                node3.SelectedImageKey = node3.ImageKey = Session.Instance["f9ae1469-0742-4f44-a530-035795bd02e9"];
                TreeNode node4 = new TreeNode();
                enumDescription = cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.Opera);
                if (this._currentBrowser == enumBrowser.Opera)
                {
                    enumDescription = enumDescription + Session.Instance["7c856849-121e-4b21-808c-86fa237d1b37"] + cResourceManager.LoadString(Session.Instance["4eb30d2b-312f-4a27-b0ea-dd9b83463c3d"]);
                }
                cNodeProperties properties4 = new cNodeProperties {
                    DisplayName = enumDescription
                };
                node4.Tag = properties4;
                node4.Name = Convert.ToString((int) enumBrowser.Opera);
                node4.SelectedImageKey = node4.ImageKey = Session.Instance["0416235d-29b9-42e9-886d-fed93bf9bc2d"];
                TreeNode node5 = new TreeNode();
                enumDescription = cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.Safari);
                if (this._currentBrowser == enumBrowser.Safari)
                {
                    enumDescription = enumDescription + Session.Instance["b375f381-e7ad-4a09-9a76-2f82b3fc32bf"] + cResourceManager.LoadString(Session.Instance["69f2cb57-4009-47b9-8dc7-530b97fd39e3"]);
                }
                cNodeProperties properties5 = new cNodeProperties {
                    DisplayName = enumDescription
                };
                node5.Tag = properties5;
                node5.Name = Convert.ToString((int) enumBrowser.Safari);
                node5.SelectedImageKey = node5.ImageKey = Session.Instance["f32c2383-96c6-427a-9e07-0f4f8b7d4e1f"];
                // IIVPGqXpGN is reset here and then passed by ref to all five AddItemToList calls,
                // so counts from an earlier run don't carry over. Its final value decides further
                // down whether btnCleanInfections is shown.
                this.IIVPGqXpGN = 0;
                // Each call receives its browser's node and that browser's add-on list from the
                // scan, and fills the node before the disabled items below are merged in.
                this.AddItemToListIE(node, this.ODsPOIcUAj.IEAddonList, ref this.IIVPGqXpGN);
                this.AddItemToListFF(node2, this.ODsPOIcUAj.FFAddonList, ref this.IIVPGqXpGN);
                this.AddItemToListChrome(node3, this.ODsPOIcUAj.GoogleChromeAddonList, ref this.IIVPGqXpGN);
                this.AddItemToListOpera(node4, this.ODsPOIcUAj.OperaAddonList, ref this.IIVPGqXpGN);
                this.AddItemToListSafari(node5, this.ODsPOIcUAj.SafariAddonList, ref this.IIVPGqXpGN);
                // Clearing here drops the icons left from any earlier run. The image list then
                // holds only the icons of this run's installed browsers plus the two resource
                // bitmaps added at the end.
                this.imageList.Images.Clear();
                this._dtAddons = this.GetDisableItemsList();
                if ((this._dtAddons != null) && (this._dtAddons.Rows.Count > 0))
                {
                    // Each row gives an add-on name, an add-on type integer and a browser integer,
                    // each read from a column named by a Session key.
                    foreach (DataRow row in this._dtAddons.Rows)
                    {
                        string text = string.Empty;
                        // These defaults apply when a column value is null. A row whose browser
                        // stays None matches no case in the switch below and is skipped.
                        enumBrowser browser = enumBrowser.None;
                        enumAddonType addonTypeNone = enumAddonType.AddonTypeNone;
                        if (row[Session.Instance["2ad6bedb-2bcc-449f-86e8-10da78c64527"]] != null)
                        {
                            text = Convert.ToString(row[Session.Instance["2ec7f0ab-bebb-46b3-b6cc-e6e752f49062"]]);
                        }
                        if (row[Session.Instance["554db692-b5f9-46c7-8bc1-a263b24acf9a"]] != null)
                        {
                            addonTypeNone = (enumAddonType) Convert.ToInt32(row[Session.Instance["6298aa0f-3a53-42db-8361-9d3269f21d50"]]);
                        }
                        if (row[Session.Instance["075c1134-56db-43c1-b309-efc0eacca969"]] != null)
                        {
                            browser = (enumBrowser) Convert.ToInt32(row[Session.Instance["35e84ba0-4231-4ea6-94a8-c92c1d0c3e98"]]);
                        }
                        // The key is built from name and type, the same way the scan lists are
                        // keyed. The ContainsKey checks below use it so that a disabled item the
                        // scan already listed is not added a second time.
                        string keyFromNameAndType = this.ODsPOIcUAj.GetKeyFromNameAndType(text, addonTypeNone);
                        switch (browser)
                        {
                            case enumBrowser.InternetExplorer:
                                // A disabled item is added only when its browser is installed,
                                // that browser's list is non-null and the list doesn't already
                                // hold the key.
                                if ((this.ODsPOIcUAj.IeInstalled && (this.ODsPOIcUAj.IEAddonList != null)) && !this.ODsPOIcUAj.IEAddonList.ContainsKey(keyFromNameAndType))
                                {
                                    this.AddItemToList(node, text, addonTypeNone, false);
                                }
                                break;

                            case enumBrowser.Firefox:
                                if ((this.ODsPOIcUAj.FFInstalled && (this.ODsPOIcUAj.FFAddonList != null)) && !this.ODsPOIcUAj.FFAddonList.ContainsKey(keyFromNameAndType))
                                {
                                    this.AddItemToList(node2, text, addonTypeNone, false);
                                }
                                break;

                            case enumBrowser.GoogleChrome:
                                if ((this.ODsPOIcUAj.GoogleChromeInstalled && (this.ODsPOIcUAj.GoogleChromeAddonList != null)) && !this.ODsPOIcUAj.GoogleChromeAddonList.ContainsKey(keyFromNameAndType))
                                {
                                    this.AddItemToList(node3, text, addonTypeNone, false);
                                }
                                break;

                            case enumBrowser.Opera:
                                if ((this.ODsPOIcUAj.OperaInstalled && (this.ODsPOIcUAj.OperaAddonList != null)) && !this.ODsPOIcUAj.OperaAddonList.ContainsKey(keyFromNameAndType))
                                {
                                    this.AddItemToList(node4, text, addonTypeNone, false);
                                }
                                break;

                            case enumBrowser.Safari:
                                if ((this.ODsPOIcUAj.SafariInstalled && (this.ODsPOIcUAj.SafariAddonList != null)) && !this.ODsPOIcUAj.SafariAddonList.ContainsKey(keyFromNameAndType))
                                {
                                    this.AddItemToList(node5, text, addonTypeNone, false);
                                }
                                break;
                        }
                    }
                }
                // Roll-up of checked states for Internet Explorer. A second-level node is checked
                // only when every one of its children is checked, and a node with no children
                // counts as checked because 0 equals 0. For example, children checked 2 of 2, 1 of
                // 1 and 0 of 1 give num2 = 2 against 3 nodes, so the browser node stays unchecked.
                if (this.ODsPOIcUAj.IeInstalled)
                {
                    int num2 = 0;
                    foreach (TreeNode node6 in node.Nodes)
                    {
                        int num3 = 0;
                        foreach (object obj3 in node6.Nodes)
                        {
                            if ((obj3 as TreeNode).Checked)
                            {
                                num3++;
                            }
                        }
                        if (num3 == node6.Nodes.Count)
                        {
                            node6.Checked = true;
                            num2++;
                        }
                        else
                        {
                            node6.Checked = false;
                        }
                    }
                    // An empty browser node is never checked, and neither is one with any
                    // unchecked second-level node.
                    if ((node.Nodes.Count > 0) && (num2 == node.Nodes.Count))
                    {
                        node.Checked = true;
                    }
                    else
                    {
                        node.Checked = false;
                    }
                    // The icon is added only for an installed browser whose icon is non-null, so a
                    // browser that isn't installed adds no image.
                    if (this.ODsPOIcUAj.IconInternetExplorer != null)
                    {
                        this.imageList.Images.Add(Session.Instance["07fe63ef-c0a4-4ae6-b2a8-93dd57b98e41"], this.ODsPOIcUAj.IconInternetExplorer);
                    }
                    // An empty branch gets a bold placeholder child carrying a message. Because
                    // this runs after the roll-up, the placeholder can't make the browser node
                    // checked.
                    if (node.Nodes.Count == 0)
                    {
                        string message = cResourceManager.LoadString(Session.Instance["46239ce8-9c8a-4b9f-8527-f0bf28ddd55f"]);
                        // When IeOpen is true, the message is replaced by a format string filled
                        // with the browser's description.
                        if (this.ODsPOIcUAj.IeOpen)
                        {
                            message = string.Format(cResourceManager.LoadString(Session.Instance["72322a72-922a-4e7c-bb51-a6d07987cf18"]), cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.InternetExplorer));
                        }
                        // The node's Text comes from a session string, while the message goes into
                        // the Tag's DisplayName, as with the browser nodes.
                        TreeNode node7 = new TreeNode(Session.Instance["c205c0cc-5aea-48d8-a091-39b3759d2a61"]);
                        cNodeProperties properties6 = new cNodeProperties {
                            DisplayName = message
                        };
                        node7.Tag = properties6;
                        node7.NodeFont = this._fontBold;
                        node.Nodes.Add(node7);
                    }
                }
                // Firefox gets the same roll-up, icon and placeholder steps as Internet Explorer,
                // driven by FFInstalled and FFOpen.
                if (this.ODsPOIcUAj.FFInstalled)
                {
                    int num4 = 0;
                    foreach (TreeNode node8 in node2.Nodes)
                    {
                        int num5 = 0;
                        foreach (object obj4 in node8.Nodes)
                        {
                            if ((obj4 as TreeNode).Checked)
                            {
                                num5++;
                            }
                        }
                        if (num5 == node8.Nodes.Count)
                        {
                            node8.Checked = true;
                            num4++;
                        }
                        else
                        {
                            node8.Checked = false;
                        }
                    }
                    if ((node2.Nodes.Count > 0) && (num4 == node2.Nodes.Count))
                    {
                        node2.Checked = true;
                    }
                    else
                    {
                        node2.Checked = false;
                    }
                    if (this.ODsPOIcUAj.IconFirefox != null)
                    {
                        this.imageList.Images.Add(Session.Instance["dfcaca2b-28cd-4c61-9300-d8f9c76f75bd"], this.ODsPOIcUAj.IconFirefox);
                    }
                    if (node2.Nodes.Count == 0)
                    {
                        string str3 = cResourceManager.LoadString(Session.Instance["290902e6-ca31-47d4-a55e-10ed607134b5"]);
                        if (this.ODsPOIcUAj.FFOpen)
                        {
                            str3 = string.Format(cResourceManager.LoadString(Session.Instance["7d008838-cdd2-44bc-be85-cc8ab205064d"]), cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.Firefox));
                        }
                        TreeNode node9 = new TreeNode(Session.Instance["f5f32414-54e1-4e2c-aea8-d8c2c2d411c8"]);
                        cNodeProperties properties7 = new cNodeProperties {
                            DisplayName = str3
                        };
                        node9.Tag = properties7;
                        node9.NodeFont = this._fontBold;
                        node2.Nodes.Add(node9);
                    }
                }
                // Same roll-up, icon and placeholder steps for Chrome.
                if (this.ODsPOIcUAj.GoogleChromeInstalled)
                {
                    int num6 = 0;
                    foreach (TreeNode node10 in node3.Nodes)
                    {
                        int num7 = 0;
                        foreach (object obj5 in node10.Nodes)
                        {
                            if ((obj5 as TreeNode).Checked)
                            {
                                num7++;
                            }
                        }
                        if (num7 == node10.Nodes.Count)
                        {
                            node10.Checked = true;
                            num6++;
                        }
                        else
                        {
                            node10.Checked = false;
                        }
                    }
                    if ((node3.Nodes.Count > 0) && (num6 == node3.Nodes.Count))
                    {
                        node3.Checked = true;
                    }
                    else
                    {
                        node3.Checked = false;
                    }
                    if (this.ODsPOIcUAj.IconChrome != null)
                    {
                        this.imageList.Images.Add(Session.Instance["a4a6b9aa-bc32-4708-bbaa-9d1e30d97962"], this.ODsPOIcUAj.IconChrome);
                    }
                    if (node3.Nodes.Count == 0)
                    {
                        string str4 = cResourceManager.LoadString(Session.Instance["1f2c9b64-19c4-428a-98c5-fdb872585d22"]);
                        if (this.ODsPOIcUAj.GoogleChromeOpen)
                        {
                            str4 = string.Format(cResourceManager.LoadString(Session.Instance["0dfc4fa6-3843-42b3-bbb3-dd4d0a55459c"]), cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.GoogleChrome));
                        }
                        TreeNode node11 = new TreeNode(Session.Instance["ccdd53b7-7934-4f02-81bf-76c189ff943c"]);
                        cNodeProperties properties8 = new cNodeProperties {
                            DisplayName = str4
                        };
                        node11.Tag = properties8;
                        node11.NodeFont = this._fontBold;
                        node3.Nodes.Add(node11);
                    }
                }
                // Same roll-up, icon and placeholder steps for Opera.
                if (this.ODsPOIcUAj.OperaInstalled)
                {
                    int num8 = 0;
                    foreach (TreeNode node12 in node4.Nodes)
                    {
                        int num9 = 0;
                        foreach (object obj6 in node12.Nodes)
                        {
                            if ((obj6 as TreeNode).Checked)
                            {
                                num9++;
                            }
                        }
                        if (num9 == node12.Nodes.Count)
                        {
                            node12.Checked = true;
                            num8++;
                        }
                        else
                        {
                            node12.Checked = false;
                        }
                    }
                    if ((node4.Nodes.Count > 0) && (num8 == node4.Nodes.Count))
                    {
                        node4.Checked = true;
                    }
                    else
                    {
                        node4.Checked = false;
                    }
                    if (this.ODsPOIcUAj.IconOpera != null)
                    {
                        this.imageList.Images.Add(Session.Instance["a8ba64f7-4abc-4939-8433-8106c4281181"], this.ODsPOIcUAj.IconOpera);
                    }
                    if (node4.Nodes.Count == 0)
                    {
                        string str5 = cResourceManager.LoadString(Session.Instance["a102c47a-7f44-472a-a468-b1e903736e74"]);
                        if (this.ODsPOIcUAj.OperaOpen)
                        {
                            str5 = string.Format(cResourceManager.LoadString(Session.Instance["5f642bf9-34f2-4f4b-bb85-ec0c3499dfb7"]), cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.Opera));
                        }
                        TreeNode node13 = new TreeNode(Session.Instance["980619a6-2e64-4e64-b5e6-5ccef4aad24e"]);
                        cNodeProperties properties9 = new cNodeProperties {
                            DisplayName = str5
                        };
                        node13.Tag = properties9;
                        node13.NodeFont = this._fontBold;
                        node4.Nodes.Add(node13);
                    }
                }
                // Same roll-up, icon and placeholder steps for Safari.
                if (this.ODsPOIcUAj.SafariInstalled)
                {
                    int num10 = 0;
                    foreach (TreeNode node14 in node5.Nodes)
                    {
                        int num11 = 0;
                        foreach (object obj7 in node14.Nodes)
                        {
                            if ((obj7 as TreeNode).Checked)
                            {
                                num11++;
                            }
                        }
                        if (num11 == node14.Nodes.Count)
                        {
                            node14.Checked = true;
                            num10++;
                        }
                        else
                        {
                            node14.Checked = false;
                        }
                    }
                    if ((node5.Nodes.Count > 0) && (num10 == node5.Nodes.Count))
                    {
                        node5.Checked = true;
                    }
                    else
                    {
                        node5.Checked = false;
                    }
                    if (this.ODsPOIcUAj.IconSafari != null)
                    {
                        this.imageList.Images.Add(Session.Instance["15104156-1c7b-4856-8e44-265882eedb46"], this.ODsPOIcUAj.IconSafari);
                    }
                    if (node5.Nodes.Count == 0)
                    {
                        string str6 = cResourceManager.LoadString(Session.Instance["c4e9633d-83d5-4ba7-9a49-f1ed05f51c8d"]);
                        if (this.ODsPOIcUAj.SafariOpen)
                        {
                            str6 = string.Format(cResourceManager.LoadString(Session.Instance["0a37228c-4ea1-4e4a-86de-844989f70a26"]), cBrowserCleanerGlobal.GetEnumDescription(enumBrowser.Safari));
                        }
                        TreeNode node15 = new TreeNode(Session.Instance["e9bffd64-1e49-46c1-9d5e-a5ae56fdaccb"]);
                        cNodeProperties properties10 = new cNodeProperties {
                            DisplayName = str6
                        };
                        node15.Tag = properties10;
                        node15.NodeFont = this._fontBold;
                        node5.Nodes.Add(node15);
                    }
                }
                // The default browser's node is added first, if that browser is installed. A
                // default of None matches no case, so nothing is added here.
                switch (this._currentBrowser)
                {
                    case enumBrowser.InternetExplorer:
                        if (this.ODsPOIcUAj.IeInstalled)
                        {
                            this.GB7P9YpiT2.Nodes.Add(node);
                        }
                        break;

                    case enumBrowser.Firefox:
                        if (this.ODsPOIcUAj.FFInstalled)
                        {
                            this.GB7P9YpiT2.Nodes.Add(node2);
                        }
                        break;

                    case enumBrowser.GoogleChrome:
                        if (this.ODsPOIcUAj.GoogleChromeInstalled)
                        {
                            this.GB7P9YpiT2.Nodes.Add(node3);
                        }
                        break;

                    case enumBrowser.Opera:
                        if (this.ODsPOIcUAj.OperaInstalled)
                        {
                            this.GB7P9YpiT2.Nodes.Add(node4);
                        }
                        break;

                    case enumBrowser.Safari:
                        if (this.ODsPOIcUAj.SafariInstalled)
                        {
                            this.GB7P9YpiT2.Nodes.Add(node5);
                        }
                        break;
                }
                // The other installed browsers follow in a fixed order, and Contains stops the
                // default's node from being added twice. For example, with Chrome as the default
                // and all five installed, the order is Chrome, Internet Explorer, Firefox, Opera,
                // Safari.
                if (this.ODsPOIcUAj.IeInstalled && !this.GB7P9YpiT2.Nodes.Contains(node))
                {
                    this.GB7P9YpiT2.Nodes.Add(node);
                }
                if (this.ODsPOIcUAj.FFInstalled && !this.GB7P9YpiT2.Nodes.Contains(node2))
                {
                    this.GB7P9YpiT2.Nodes.Add(node2);
                }
                if (this.ODsPOIcUAj.GoogleChromeInstalled && !this.GB7P9YpiT2.Nodes.Contains(node3))
                {
                    this.GB7P9YpiT2.Nodes.Add(node3);
                }
                if (this.ODsPOIcUAj.OperaInstalled && !this.GB7P9YpiT2.Nodes.Contains(node4))
                {
                    this.GB7P9YpiT2.Nodes.Add(node4);
                }
                if (this.ODsPOIcUAj.SafariInstalled && !this.GB7P9YpiT2.Nodes.Contains(node5))
                {
                    this.GB7P9YpiT2.Nodes.Add(node5);
                }
                // The two bitmaps from GetBMPFromResource are added after the browser icons, into
                // the image list cleared earlier.
                this.imageList.Images.Add(Session.Instance["d3bd8135-80a6-4aad-954d-dbf68883857c"], GetBMPFromResource(Session.Instance["7166e084-010c-4c2d-b12c-84f16ec30d34"], Session.Instance["6f7ee17a-177b-45aa-88c1-15f83bfd2e87"]));
                this.imageList.Images.Add(Session.Instance["0830c6a2-9c8a-4334-bfa3-7fc9a1f1ac4d"], GetBMPFromResource(Session.Instance["ef455b92-cf9c-4268-abb5-77af60c5f928"], Session.Instance["d6f040b1-44e0-40a7-bfea-422e7946d154"]));
                this.txtHomePage.Text = this.ODsPOIcUAj.GetHomePage();
                // Tag keeps a copy of the home page as loaded, next to the editable Text.
                this.txtHomePage.Tag = this.txtHomePage.Text;
                string searchEngine = string.Empty;
                // GetSearchEngines returns the engines keyed by name and passes the current
                // engine's key back through searchEngine.
                Dictionary<string, cSearchengineDetail> searchEngines = this.ODsPOIcUAj.GetSearchEngines(out searchEngine);
                if (searchEngines != null)
                {
                    // A BindingSource over the dictionary lists its KeyValuePair entries, and
                    // DisplayMember and ValueMember name members of those pairs.
                    this.cmbSearchEngines.DataSource = new BindingSource(searchEngines, null);
                    this.cmbSearchEngines.DisplayMember = Session.Instance["f2f47bd4-f52c-42ba-818c-2ae7bd1a9b4d"];
                    this.cmbSearchEngines.ValueMember = Session.Instance["414874cc-e95e-4ffd-9991-5b57795d4fca"];
                    // The selection is set only when the current key exists. Otherwise the combo
                    // box keeps whatever selection binding gave it.
                    if ((searchEngines.Count > 0) && searchEngines.ContainsKey(searchEngine))
                    {
                        // The pair is rebuilt from the dictionary's own value object, so it equals
                        // the bound entry field for field, and the combo box can find it by
                        // equality.
                        KeyValuePair<string, cSearchengineDetail> pair = new KeyValuePair<string, cSearchengineDetail>(searchEngine, searchEngines[searchEngine]);
                        this.cmbSearchEngines.SelectedItem = pair;
                    }
                }
                // All branches are expanded, then the tree scrolls so its first node is visible.
                // The Count check covers the case where no browser was installed.
                this.GB7P9YpiT2.ExpandAll();
                if (this.GB7P9YpiT2.Nodes.Count > 0)
                {
                    this.GB7P9YpiT2.Nodes[0].EnsureVisible();
                }
                // With at least one item counted, btnApply moves to sit 10 pixels left of the
                // shown btnCleanInfections. For example, if clean's Left is 500 and apply's Width
                // is 80, apply's Left becomes 410.
                if (this.IIVPGqXpGN > 0)
                {
                    this.btnApply.Left = this.btnCleanInfections.Left - (this.btnApply.Width + 10);
                    this.btnCleanInfections.Visible = true;
                }
                else
                {
                    // Otherwise btnApply takes the hidden button's place, with its right edge on
                    // clean's right edge. For example, clean at Left 500 with Width 100 and apply
                    // Width 80 gives apply a Left of 520, so both buttons end at 600.
                    this.btnApply.Left = this.btnCleanInfections.Left + (this.btnCleanInfections.Width - this.btnApply.Width);
                    this.btnCleanInfections.Visible = false;
                }
                // btnApply starts disabled after every load, whatever the scan found.
                this.btnApply.Enabled = false;
                if (!string.IsNullOrEmpty(str))
                {
                    // The worker's text is placed on a new line inside the resource format string,
                    // and the caption is the product name.
                    MessageBoxEx.Show(this, string.Format(cResourceManager.LoadString(Session.Instance["05bf4fa9-6217-4512-a7f5-b0516a8e3456"]), Environment.NewLine + str), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                // An exception skips all remaining steps. Only its message is logged and no dialog
                // is shown, and if it happens before the tree additions, GB7P9YpiT2 gets no
                // browser nodes.
                cBrowserCleanerGlobal.oLogger.WriteLog(Session.Instance["1ab62bb8-b021-4ffc-8853-64adce11481c"], Session.Instance["be43ca1e-703e-4b00-8152-1428321e267e"], exception.Message);
            }
            finally
            {
                // Progress_Close runs on success and on failure alike.
                this.Progress_Close();
            }
        }

        /// <summary>
        /// Loads the allowed add-on table into _dtWhiteList. Returns true only when the database
        /// opened, the table exists and the fill finished. Any exception gives false.
        /// </summary>
        public bool LoadWhiteListDatabase()
        {
            bool flag = false;
            // cData is created outside the try block so the finally block can close and dispose
            // it.
            cData data = new cData();
            try
            {
                // The database is set up from the global file name and path with empty
                // credentials.
                data.DatabaseName = cBrowserCleanerGlobal.m_AddonWhitelistFileName;
                data.DatabasePath = cBrowserCleanerGlobal.m_AddonWhitelistPath;
                data.Password = string.Empty;
                data.UserName = string.Empty;
                // When IsDatabaseExists reports no database, CreateDatabase is called before the
                // open.
                if (!data.IsDatabaseExists())
                {
                    data.CreateDatabase();
                }
                // If OpenDatabase or IsTableExists returns false, flag stays false and
                // _dtWhiteList is left as it was.
                if (data.OpenDatabase())
                {
                    if (data.IsTableExists(Session.Instance["1527ba4c-cfb9-493b-8f5f-5d246076f52d"]))
                    {
                        SQLiteDataAdapter adapter = new SQLiteDataAdapter(Session.Instance["79f717b1-06aa-43f8-9ef7-91d25dba91ce"], data.oSQLiteConnection);
                        // Fill adds rows to whatever _dtWhiteList already holds. Calling this twice
                        // without clearing the table can leave each row twice unless the table has
                        // a primary key.
                        adapter.Fill(this._dtWhiteList);
                        flag = true;
                    }
                }
                // Returning from inside try still runs the finally block before the caller gets
                // the value.
                return flag;
            }
            catch (Exception exception)
            {
                // flag is set only after Fill returns, so an exception in any step leads to the
                // final return with false.
                cBrowserCleanerGlobal.oLogger.WriteLog(Session.Instance["7efa6beb-4021-4e3d-bf2d-3dbe5a47003e"], Session.Instance["781046dd-e0a2-4144-9d3e-c35f96608b6a"], exception.Message);
            }
            finally
            {
                // Closing and disposing happen only when a connection exists and is open.
                if ((data.oSQLiteConnection != null) && (data.oSQLiteConnection.State == ConnectionState.Open))
                {
                    data.oSQLiteConnection.Close();
                    data.Dispose();
                    data = null;
                }
            }
            return flag;
        }

        /// <summary>
        /// Loads the safe add-on table into _dtSafeList. It uses the same database file as the
        /// allowed list but a different table and query. Returns true only when the fill finished.
        /// </summary>
        public bool LoadSafeListDatabase()
        {
            bool flag = false;
            // Created outside try so the finally block can clean it up, as in
            // LoadWhiteListDatabase.
            cData data = new cData();
            try
            {
                // The file name, path and empty credentials are the same as in
                // LoadWhiteListDatabase, so both loaders read one file.
                data.DatabaseName = cBrowserCleanerGlobal.m_AddonWhitelistFileName;
                data.DatabasePath = cBrowserCleanerGlobal.m_AddonWhitelistPath;
                data.Password = string.Empty;
                data.UserName = string.Empty;
                if (!data.IsDatabaseExists())
                {
                    data.CreateDatabase();
                }
                // A failed open or a missing table leaves flag false and _dtSafeList unchanged.
                if (data.OpenDatabase())
                {
                    if (data.IsTableExists(Session.Instance["734edc3c-2d7f-4265-a429-8b5f9d897df3"]))
                    {
                        SQLiteDataAdapter adapter = new SQLiteDataAdapter(Session.Instance["d434954d-1e6c-4b14-9f54-0dcee68c7097"], data.oSQLiteConnection);
                        // As with the allowed list, Fill adds to the rows _dtSafeList already
                        // holds.
                        adapter.Fill(this._dtSafeList);
                        flag = true;
                    }
                }
                // The finally block runs before this return hands flag back.
                return flag;
            }
            catch (Exception exception)
            {
                // An exception is logged and the method falls through to return flag, which is
                // still false because it is set only after Fill.
                cBrowserCleanerGlobal.oLogger.WriteLog(Session.Instance["1c1820b4-a8ad-424e-844e-b4b822fc0880"], Session.Instance["ace29b11-8534-4a97-acd2-be90b92362ba"], exception.Message);
            }
            finally
            {
                // The connection is closed and data disposed only when the connection is open.
                if ((data.oSQLiteConnection != null) && (data.oSQLiteConnection.State == ConnectionState.Open))
                {
                    data.oSQLiteConnection.Close();
                    data.Dispose();
                    data = null;
                }
            }
            return flag;
        }
    }
}
