/*
 * Fills and owner-draws a three-level TreeView of browser add-ons, and handles the form's window
 * buttons, the search-engine combo drawing and the Apply action. The AddItemToList* methods take
 * per-browser dictionaries of add-on lists. Each adds at most one leaf per list, built from the
 * list's first entry, under a group node named by the numeric add-on type, and counts malicious
 * entries into a caller-supplied counter. tvList_DrawNode parses those numeric node names back
 * into enums and looks each leaf up again in gclass26_0 to choose its suffixes and colors.
 * btnApply_Click reads the checkbox states, turns the IEHomePageMonitor shield off around the call
 * to cTrusteer, and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ServiceProcess;
using System.Security.Principal;
using System.Linq;
using ScanEngine.Core;
using Microsoft.Win32;
using System.Management;
using ScanDll;
using System.Web;
using System.Drawing.Drawing2D;

public partial class frmAddonsNewUI : Form
{
    /// <summary>
    /// Function to add the root nodes to the TreeView for Google Chrome
    /// </summary>
    /// <param name="rootNode">Specifies the root node</param>
    /// <param name="keyValuePair">Specifies the browser objects</param>
    /// <param name="selectedCount">Specifies the reference of the selected index</param>
    private void AddItemToListChrome(TreeNode rootNode, Dictionary<string, List<ChromeExtension>> keyValuePair, ref int selectedCount)
    {
        try
        {
            // A null dictionary adds nothing and leaves selectedCount unchanged.
            if (keyValuePair != null)
            {
                // Each dictionary entry becomes at most one leaf; only the entry's list of
                // extensions is used here, never its key.
                foreach (KeyValuePair<string, List<ChromeExtension>> extensionsList in keyValuePair)
                {
                    // Null or empty lists are skipped entirely, so they neither add a node nor
                    // change the count.
                    if (extensionsList.Value != null && extensionsList.Value.Count > 0)
                    {
                        // Only the first extension supplies the leaf's text, type group and
                        // checked state; the other entries only feed the malicious count.
                        ChromeExtension pluginNode = extensionsList.Value[0];
                        if (pluginNode != null)
                        {
                            // Unlike the two list builders below, this one adds the leaf without
                            // calling cScanCommon.CheckSelectedFilesForPaths, and it labels the
                            // leaf with GetName rather than a file path.
                            AddItemToList(rootNode, pluginNode.GetName(), pluginNode.GetAddonType(), pluginNode.IsSelected());
                        }

                        // Every entry in the list is counted, including the first. For example, a
                        // list of three where two have CONST_MALICIOUS status adds 2 to
                        // selectedCount.
                        foreach (ChromeExtension plugin in extensionsList.Value)
                        {
                            if (plugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                            {
                                selectedCount++;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // An exception stops the remaining entries. Nodes already added stay in the tree, and
            // because selectedCount is passed by ref, it keeps the increments made so far.
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "AddItemToListChrome", exception.Message);
        }
    }

    /// <summary>
    /// Function to add the root nodes to the TreeView for Opera
    /// </summary>
    /// <param name="rootNode">Specifies the root node</param>
    /// <param name="keyValuePair">Specifies the browser objects</param>
    /// <param name="selectedCount">Specifies the reference of the selected index</param>
    private void AddItemToListOpera(TreeNode rootNode, Dictionary<string, List<OperaJSON4Plugin>> keyValuePair, ref int selectedCount)
    {
        try
        {
            if (keyValuePair != null)
            {
                foreach (KeyValuePair<string, List<OperaJSON4Plugin>> extensionsList in keyValuePair)
                {
                    if (extensionsList.Value != null && extensionsList.Value.Count > 0)
                    {
                        OperaJSON4Plugin pluginNode = extensionsList.Value[0];
                        // isPluginListed starts false. A null first entry, or one the path check
                        // rejects, therefore also suppresses the malicious count below.
                        bool isPluginListed = false;
                        if (pluginNode != null)
                        {
                            eScanResult scanResult;
                            // The assignment inside the condition records whether
                            // cScanCommon.CheckSelectedFilesForPaths accepted the first entry's
                            // path for this root node's Name; scanResult is only read when it did.
                            if (isPluginListed = cScanCommon.CheckSelectedFilesForPaths(rootNode.Name, pluginNode.GetPluginType(), pluginNode.GetFullFilePath(), out scanResult))
                            {
                                // A Malicious or Safe result marks the first entry CONST_DISABLED
                                // before its leaf is added. If that entry was CONST_MALICIOUS, the
                                // count loop below then no longer counts it.
                                if (scanResult == eScanResult.Malicious || scanResult == eScanResult.Safe)
                                {
                                    pluginNode.SetStatus(eAddonStatus.CONST_DISABLED);
                                }
                                // The full file path becomes the leaf text, and AddItemToList also
                                // uses it as the node's Name and tooltip.
                                AddItemToList(rootNode, pluginNode.GetFullFilePath(), pluginNode.GetPluginType(), pluginNode.IsSelected());
                            }
                        }

                        // Malicious entries are counted only when the first entry was listed; a
                        // rejected list contributes nothing to selectedCount.
                        if (isPluginListed)
                        {
                            foreach (OperaJSON4Plugin plugin in extensionsList.Value)
                            {
                                if (plugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                {
                                    selectedCount++;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // As in the other builders, an error ends the loop but keeps any nodes and counts
            // already added.
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "AddItemToListOpera", exception.Message);
        }
    }

    /// <summary>
    /// Function to add the root nodes to the TreeView for Safari
    /// </summary>
    /// <param name="rootNode">Specifies the root node</param>
    /// <param name="keyValuePair">Specifies the browser objects</param>
    /// <param name="selectedCount">Specifies the reference of the selected index</param>
    private void AddItemToListSafari(TreeNode rootNode, Dictionary<string, List<SafariExtension>> keyValuePair, ref int selectedCount)
    {
        try
        {
            if (keyValuePair != null)
            {
                foreach (KeyValuePair<string, List<SafariExtension>> extensionsList in keyValuePair)
                {
                    if (extensionsList.Value != null && extensionsList.Value.Count > 0)
                    {
                        SafariExtension pluginNode = extensionsList.Value[0];
                        // isPluginListed stays false unless the path check below succeeds, and
                        // that also gates the count loop.
                        bool isPluginListed = false;
                        if (pluginNode != null)
                        {
                            eScanResult scanResult;
                            // The first entry's type and full file name are checked against the
                            // selected paths for this root node; scanResult is only meaningful
                            // when the call returns true.
                            if (isPluginListed = cScanCommon.CheckSelectedFilesForPaths(rootNode.Name, pluginNode.GetExtensionType(), pluginNode.GetFullFileName(), out scanResult))
                            {
                                // Both a Malicious and a Safe result set the first entry to
                                // CONST_DISABLED, which removes it from the malicious count if it
                                // held that status.
                                if (scanResult == eScanResult.Malicious || scanResult == eScanResult.Safe)
                                {
                                    pluginNode.SetStatus(eAddonStatus.CONST_DISABLED);
                                }
                                // The leaf is labelled with the full file name, which also becomes
                                // its node Name.
                                AddItemToList(rootNode, pluginNode.GetFullFileName(), pluginNode.GetExtensionType(), pluginNode.IsSelected());
                            }
                        }

                        // Lists whose first entry was not listed add nothing to selectedCount.
                        if (isPluginListed)
                        {
                            foreach (SafariExtension plugin in extensionsList.Value)
                            {
                                if (plugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                {
                                    selectedCount++;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // Logged only; partial results stay in place.
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "AddItemToListSafari", exception.Message);
        }
    }

    /// <summary>
    /// Function to add the browser object to the tree view
    /// </summary>
    /// <param name="rootNode">Specifies the node name.</param>
    /// <param name="itemText">Specifies the item text to be added</param>
    /// <param name="teamName">Specifies the type of the item to be added</param>
    /// <param name="teamIndex">Specifies the boolean flag</param>
    private void AddItemToList(TreeNode rootNode, string itemText, eAddonType teamName, bool teamIndex)
    {
        try
        {
            // The group title is a localized string whose resource id comes from
            // cScanCommon.GetAddonTypeName for this type.
            string nodeTitle = cResourceManager.LoadString(cScanCommon.GetAddonTypeName(teamName));
            // The group's Name is the enum's numeric value as a string: a type whose value is 2
            // gets Name "2". tvList_DrawNode and btnApply_Click convert it back with
            // Convert.ToInt32, so it must stay numeric.
            int mainNodeKey = Convert.ToInt32(teamName);
            string mainNodeIndex = Convert.ToString(mainNodeKey);
            TreeNode mainTreeNode = null;
            // ContainsKey matches by Name, so all items of one type under the same root share one
            // group node, which is created on first use.
            if (rootNode.Nodes.ContainsKey(mainNodeIndex))
            {
                mainTreeNode = rootNode.Nodes[mainNodeIndex];
            }
            else
            {
                mainTreeNode = new TreeNode();
                // Every node gets a GTagInfo, because tvList_DrawNode reads its text from
                // DisplayName rather than TreeNode.Text and casts Tag directly.
                GTagInfo valueTag = new GTagInfo();
                valueTag.DisplayName = nodeTitle;
                mainTreeNode.Tag = valueTag;
                mainTreeNode.Name = mainNodeIndex;
                mainTreeNode.ToolTipText = nodeTitle;
                // The "title" key must exist in imageList_0 for the draw handler to paint an icon;
                // otherwise the group is drawn without one.
                mainTreeNode.SelectedImageKey = mainTreeNode.ImageKey = "title";
                mainTreeNode.NodeFont = font_1;
                rootNode.Nodes.Add(mainTreeNode);
            }
            // Leaves are not checked for duplicates. Two calls with the same itemText add two
            // nodes with the same Name under the group.
            TreeNode treeNode = new TreeNode();
            GTagInfo tagValue = new GTagInfo();
            tagValue.DisplayName = itemText;
            treeNode.Tag = tagValue;
            // The leaf's Name and DisplayName are both the display text. tvList_DrawNode passes
            // DisplayName to gclass26_0.GetKeyValue to find the matching dictionary entry again.
            treeNode.Name = itemText;
            treeNode.ImageKey = treeNode.SelectedImageKey = "common";
            treeNode.NodeFont = font_2;
            // teamIndex is the item's selected flag. It becomes the checkbox state that
            // btnApply_Click and the group's (checked/total) counter read.
            treeNode.Checked = teamIndex;
            treeNode.ToolTipText = itemText;
            // Unchecked leaves get a dimmed ForeColor, which tvList_DrawNode uses as their default
            // text color.
            if (!treeNode.Checked)
            {
                treeNode.ForeColor = Color.FromArgb(108, 108, 108);
            }
            mainTreeNode.Nodes.Add(treeNode);
        }
        catch (Exception exception)
        {
            // Failures are only logged. A group node created before the error stays in the tree,
            // possibly without a leaf.
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "AddItemToList", exception.Message);
        }
    }

    /// <summary>
    /// Owner-draws each node: its icon, its text and, depending on level, extra suffixes, then
    /// records the total width drawn. Level-0 nodes and empty level-1 groups are passed to
    /// cTreeViewDrawing. Level-1 groups with children get a (checked/total) counter. Level-2 leaves
    /// get status suffixes chosen by looking them up in gclass26_0.
    /// </summary>
    private void tvList_DrawNode(object sender, DrawTreeNodeEventArgs e)
    {
        try
        {
            // Nodes with zero-height bounds are skipped, so nothing is painted or measured for
            // them.
            if (e.Bounds.Height > 0)
            {
                int iWidth = 0;
                Font nodeFont = e.Node.NodeFont;
                if (nodeFont == null)
                {
                    nodeFont = e.Node.TreeView.Font;
                }

                // subFont is a pixel-unit copy of the node font and is used only for the
                // (checked/total) counter.
                Font subFont = new Font(nodeFont.FontFamily, nodeFont.Size, GraphicsUnit.Pixel);

                // The node's own ForeColor wins, and an empty color falls back to the TreeView's.
                // Unchecked leaves therefore keep the color AddItemToList gave them.
                Color displayColor = e.Node.ForeColor;
                if (displayColor.IsEmpty)
                    displayColor = e.Node.TreeView.ForeColor;

                Color enableColor = Color.FromArgb(0, 120, 0);
                Color disabledColor = Color.FromArgb(228, 0, 0);


                // bEnabled means a malicious entry was found, bWarning a disabled one, and
                // bRemoved that the leaf's key is gone from its dictionary. bCompatibility means a
                // PROGRAMS_MOZILLAFIREFOX entry reported compatibility "1".
                bool bWarning = false, bEnabled = false;
                string strStatus = string.Empty;
                bool bCompatibility = false;
                bool bRemoved = false;
                // iSpace vertically centres a 16-pixel image: a 20-pixel node gives (20 - 16) / 2
                // = 2. On OS major version 6 or later it is forced to 0.
                int iSpace = (e.Node.Bounds.Height - 16) / 2;
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    iSpace = 0;
                }

                // The row is cleared from the node's left edge across the whole TreeView width, so
                // any earlier paint of a wider row is covered.
                e.Graphics.FillRectangle(new SolidBrush(e.Node.TreeView.BackColor), new Rectangle(e.Node.Bounds.Left, e.Node.Bounds.Top, e.Node.TreeView.Width, e.Node.Bounds.Height));

                Image imageNode = null;
                bool bNodeImage = false;
                // The icon is drawn only if imageList_0 holds the node's ImageKey, and only then
                // does its width count toward iWidth.
                if (imageList_0.Images.ContainsKey(e.Node.ImageKey))
                {
                    imageNode = imageList_0.Images[e.Node.ImageKey];
                    bNodeImage = true;
                    iWidth += imageNode.Width;
                }

                string itemText = string.Empty;
                // Without a Tag the text stays empty. With one, Tag is cast straight to GTagInfo,
                // so a different Tag type throws, and the node is logged instead of drawn.
                if (e.Node.Tag != null)
                {
                    GTagInfo tagInfo = (GTagInfo)e.Node.Tag;
                    itemText = tagInfo.DisplayName;
                }

                // Leaves sit at level 2. Their parent's Name is the numeric eAddonType and their
                // grandparent's Name the numeric eAddonCategory; a non-numeric Name makes
                // Convert.ToInt32 throw into the log.
                if (e.Node.Level == 2)
                {
                    int extensionSubCategory = Convert.ToInt32(e.Node.Parent.Name);
                    int programKeyType = Convert.ToInt32(e.Node.Parent.Parent.Name);

                    eAddonType extensionSub = (eAddonType)extensionSubCategory;
                    eAddonCategory extensionType = (eAddonCategory)programKeyType;

                    string strKey = string.Empty;
                    // The display text and the type together rebuild the dictionary key used to
                    // find the add-on again in gclass26_0.
                    strKey = gclass26_0.GetKeyValue(itemText, extensionSub);
                    // Every category case follows one rule. The key's list is scanned in order;
                    // the first CONST_MALICIOUS entry sets bEnabled and takes its path, the first
                    // CONST_DISABLED entry sets bWarning, and either one stops the scan. A missing
                    // key sets bRemoved.
                    switch (extensionType)
                    {
                        case eAddonCategory.PROGRAMS_INTERNETEXPLORER:
                            if (gclass26_0.GetIEPlugins().ContainsKey(strKey))
                            {
                                // For a list of [other, disabled, malicious], the scan stops at
                                // the second entry, so only bWarning is set and strStatus stays
                                // empty.
                                foreach (Plugins plugin in gclass26_0.GetIEPlugins()[strKey])
                                {
                                    if (plugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                    {
                                        strStatus = plugin.GetPath();
                                        bEnabled = true;
                                        break;
                                    }
                                    else if (plugin.GetStatus() == eAddonStatus.CONST_DISABLED)
                                    {
                                        bWarning = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bRemoved = true;
                            }
                            break;
                        case eAddonCategory.PROGRAMS_MOZILLAFIREFOX:
                            if (gclass26_0.GetMozillaExtensions().ContainsKey(strKey))
                            {
                                foreach (MozillaExtension mozillaPlugin in gclass26_0.GetMozillaExtensions()[strKey])
                                {
                                    // The compatibility test runs before the status test on each
                                    // visited entry, so bCompatibility can be set together with
                                    // either status flag.
                                    if (mozillaPlugin.GetCompatibility() == "1")
                                    {
                                        bCompatibility = true;
                                    }
                                    if (mozillaPlugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                    {
                                        strStatus = mozillaPlugin.GetPath();
                                        bEnabled = true;
                                        break;
                                    }
                                    else if (mozillaPlugin.GetStatus() == eAddonStatus.CONST_DISABLED)
                                    {
                                        bWarning = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bRemoved = true;
                            }
                            break;
                        case eAddonCategory.PROGRAMS_GOOGLECHROME:
                            if (gclass26_0.GetChromeExtensions().ContainsKey(strKey))
                            {
                                foreach (ChromeExtension chromePlugin in gclass26_0.GetChromeExtensions()[strKey])
                                {
                                    if (chromePlugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                    {
                                        strStatus = chromePlugin.GetPath();
                                        bEnabled = true;
                                        break;
                                    }
                                    else if (chromePlugin.GetStatus() == eAddonStatus.CONST_DISABLED)
                                    {
                                        bWarning = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bRemoved = true;
                            }
                            break;
                        case eAddonCategory.PROGRAMS_OPERA:
                            if (gclass26_0.GetOperaPlugins().ContainsKey(strKey))
                            {
                                foreach (OperaJSON4Plugin operaPlugin in gclass26_0.GetOperaPlugins()[strKey])
                                {
                                    if (operaPlugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                    {
                                        strStatus = operaPlugin.GetPath();
                                        bEnabled = true;
                                        break;
                                    }
                                    else if (operaPlugin.GetStatus() == eAddonStatus.CONST_DISABLED)
                                    {
                                        bWarning = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bRemoved = true;
                            }
                            break;
                        case eAddonCategory.PROGRAMS_SAFARI:
                            if (gclass26_0.GetSafariExtensions().ContainsKey(strKey))
                            {
                                foreach (SafariExtension extensionPlugin in gclass26_0.GetSafariExtensions()[strKey])
                                {
                                    if (extensionPlugin.GetStatus() == eAddonStatus.CONST_MALICIOUS)
                                    {
                                        strStatus = extensionPlugin.GetPath();
                                        bEnabled = true;
                                        break;
                                    }
                                    else if (extensionPlugin.GetStatus() == eAddonStatus.CONST_DISABLED)
                                    {
                                        bWarning = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                bRemoved = true;
                            }
                            break;
                        // Categories outside the five cases leave every flag false, so the leaf
                        // shows only its text.
                        default:
                            break;
                    }
                }


                // extend is the text's x offset from the node's left edge. The 19 pixels clear the
                // icon drawn at +2; empty level-1 groups draw their text flush at 0.
                int extend = 19;
                if (e.Node.Level == 1 && e.Node.Nodes.Count == 0)
                {
                    extend = 0;
                }
                // s is the main text's measured width, the anchor from which every suffix is
                // positioned.
                SizeF s = e.Graphics.MeasureString(Convert.ToString(itemText), nodeFont);
                // A malicious find switches the text to disabledColor and a disabled find to
                // enableColor. The status scan sets at most one of the two.
                if (bEnabled)
                {
                    displayColor = disabledColor;
                }
                if (bWarning)
                {
                    displayColor = enableColor;
                }
                iWidth += Convert.ToInt32(s.Width);

                string strMaliciousFilesCount = string.Empty;
                SizeF maliciousFilesCount = new SizeF();
                bool bInfo = false;
                Font boldnodeFont = null;
                // Group nodes count their checked children into a suffix: 3 checked out of 5 gives
                // "(3/5)".
                if (e.Node.Level == 1 && e.Node.Nodes.Count > 0)
                {
                    int maliciousFilesNumeric = 0;
                    foreach (TreeNode node in e.Node.Nodes)
                    {
                        if (node.Checked == true)
                            maliciousFilesNumeric++;
                    }
                    strMaliciousFilesCount = string.Format("({0}/{1})", maliciousFilesNumeric, e.Node.Nodes.Count);
                    maliciousFilesCount = e.Graphics.MeasureString(strMaliciousFilesCount, nodeFont);
                    iWidth += Convert.ToInt32(maliciousFilesCount.Width);
                    // Here the node's own Name is the type and its parent's Name the category.
                    // Only the PLUGIN group under PROGRAMS_SAFARI adds the bold IDS_BC_SAFARI_INFO
                    // text after the counter.
                    eAddonType teamindex = (eAddonType)Convert.ToInt32(e.Node.Name);
                    eAddonCategory extensionType = (eAddonCategory)Convert.ToInt32(e.Node.Parent.Name);
                    if (extensionType == eAddonCategory.PROGRAMS_SAFARI && teamindex == eAddonType.PLUGIN)
                    {
                        boldnodeFont = new Font(nodeFont, FontStyle.Bold);
                        SizeF infoText = e.Graphics.MeasureString(cResourceManager.LoadString("IDS_BC_SAFARI_INFO"), boldnodeFont);
                        iWidth += Convert.ToInt32(infoText.Width);
                        bInfo = true;
                    }
                }
                int iRemovedW = 0;
                int iMaliciousW = 0;
                int iReccomendedW = 0;
                int iCompatible = 0;
                // All four suffix strings are built on every paint. The malicious one embeds the
                // path taken from the matching entry, or stays with an empty path when none was
                // found.
                string strCompalible = "(" + cResourceManager.LoadString("IDS_BC_INCOMPATIBLE") + ")";
                string strRemoved = "(" + cResourceManager.LoadString("IDS_BC_REMOVED") + ")";
                string strMalicious = "(" + cResourceManager.LoadString("IDS_SM_INFECTED") + " : " + strStatus + ")";
                string strReccomended = "(" + cResourceManager.LoadString("IDS_PB_RECOMMENDED") + ")";
                SizeF statusSize;

                // When flagged, the incompatible suffix's width is measured and the node is also
                // passed to cTreeViewDrawing.
                if (bCompatibility)
                {
                    SizeF sCompatibility = e.Graphics.MeasureString(strCompalible, nodeFont);
                    iCompatible = (int)sCompatibility.Width;
                    cTreeViewDrawing(e.Node.TreeView, e.Node);
                }
                if (bRemoved)
                {
                    SizeF removedW = e.Graphics.MeasureString(strRemoved, nodeFont);
                    iRemovedW = (int)removedW.Width;
                }

                // Only one of the malicious and recommended suffixes is measured and later drawn,
                // and malicious takes precedence.
                if (bEnabled)
                {
                    statusSize = e.Graphics.MeasureString(strMalicious, nodeFont);
                    iMaliciousW = (int)statusSize.Width;

                }
                else if (bWarning)
                {
                    statusSize = e.Graphics.MeasureString(strReccomended, nodeFont);
                    iReccomendedW = (int)statusSize.Width;
                }
                // cTreeViewDrawing is also called for empty level-1 groups and for root nodes; the
                // two conditions never hold for the same node.
                if (e.Node.Level == 1 && e.Node.Nodes.Count == 0)
                {
                    cTreeViewDrawing(e.Node.TreeView, e.Node);
                }

                if (e.Node.Level == 0)
                {
                    cTreeViewDrawing(e.Node.TreeView, e.Node);
                }
                // iWidth sums the icon, text, counter, info and status widths. For example, a
                // 16-pixel icon, 80-pixel text and a 40-pixel removed suffix give 136.
                iWidth += iReccomendedW + iMaliciousW + iCompatible + iRemovedW;
                // A selected node gets a focus rectangle and a filled highlight exactly iWidth
                // wide from its left edge. Every text color, including both status colors, becomes
                // white.
                if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(e.Node.Bounds.Left + 1, e.Node.Bounds.Top, iWidth, e.Node.TreeView.ItemHeight - 1));
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(51, 153, 255)), new Rectangle(e.Node.Bounds.Left + 2, e.Node.Bounds.Top + 1, iWidth - 2, e.Node.Bounds.Height - 2));
                    displayColor = Color.White;
                    enableColor = Color.White;
                    disabledColor = Color.White;
                }
                if (bNodeImage)
                {
                    e.Graphics.DrawImage(imageNode, new Point(e.Node.Bounds.Left + 2, e.Node.Bounds.Top + iSpace + 4));
                }
                // The text is drawn extend pixels from the left and iSpace + 3 pixels from the
                // top; all suffixes share this baseline.
                e.Graphics.DrawString(Convert.ToString(itemText), nodeFont, new SolidBrush(displayColor), new Point(e.Node.Bounds.Left + extend, e.Node.Bounds.Top + iSpace + 3));
                if (e.Node.Level == 1 && e.Node.Nodes.Count > 0)
                {
                    // The counter starts right after the main text and is drawn in subFont. The
                    // info text follows at the counter's width, which was measured with nodeFont.
                    e.Graphics.DrawString(strMaliciousFilesCount, subFont, new SolidBrush(displayColor), new Point(e.Node.Bounds.Left + extend + Convert.ToInt32(s.Width), e.Node.Bounds.Top + iSpace + 3));
                    if (bInfo)
                    {
                        e.Graphics.DrawString(cResourceManager.LoadString("IDS_BC_SAFARI_INFO"), boldnodeFont, new SolidBrush(displayColor), new Point(e.Node.Bounds.Left + extend + Convert.ToInt32(s.Width) + Convert.ToInt32(maliciousFilesCount.Width), e.Node.Bounds.Top + iSpace + 3));
                    }
                }
                // Suffix x positions accumulate: the incompatible label goes right after the text,
                // the removed label after that plus iCompatible, and the status label after both.
                if (bCompatibility)
                {
                    e.Graphics.DrawString(strCompalible, nodeFont, new SolidBrush(displayColor), new Point(e.Node.Bounds.Left + extend + Convert.ToInt32(s.Width), e.Node.Bounds.Top + iSpace + 3));
                }
                if (bRemoved)
                {
                    e.Graphics.DrawString(strRemoved, nodeFont, new SolidBrush(displayColor), new Point(e.Node.Bounds.Left + extend + Convert.ToInt32(s.Width + iCompatible), e.Node.Bounds.Top + iSpace + 3));
                }
                if (bEnabled)
                {
                    // The malicious suffix always uses disabledColor and the recommended suffix
                    // enableColor, independent of the main text color except when the node is
                    // selected.
                    e.Graphics.DrawString(strMalicious, nodeFont, new SolidBrush(disabledColor), new Point(e.Node.Bounds.Left + extend + Convert.ToInt32(s.Width + iCompatible + iRemovedW), e.Node.Bounds.Top + iSpace + 3));
                }
                else if (bWarning)
                {
                    e.Graphics.DrawString(strReccomended, nodeFont, new SolidBrush(enableColor), new Point(e.Node.Bounds.Left + extend + Convert.ToInt32(s.Width + iCompatible + iRemovedW), e.Node.Bounds.Top + iSpace + 3));
                }

                // The total width is written to the node's GTagInfo via SetWidth on every paint,
                // so it reflects the latest text and suffixes.
                if (e.Node.Tag != null)
                {
                    GTagInfo tagInfo = (GTagInfo)e.Node.Tag;
                    tagInfo.SetWidth(iWidth);
                }
            }
        }
        catch (Exception exception)
        {
            // An exception here skips the rest of this node's drawing, including the SetWidth
            // update.
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "tvList_DrawNode", exception.Message);
        }
    }

    private void frmAddonsNewUI_MouseDown(object sender, MouseEventArgs e)
    {
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        try
        {
            Close();
        }
        catch (Exception exception)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "btnClose_Click", exception.Message);
        }
    }

    private void btnMinimize_Click(object sender, EventArgs e)
    {
        try
        {
            WindowState = FormWindowState.Minimized;
        }
        catch (Exception exception)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "btnMinimize_Click", exception.Message);
        }
    }

    private void btnMaximize_Click(object sender, EventArgs e)
    {
        try
        {
            // A minimized window matches neither branch, so the click has no effect then.
            if (WindowState == FormWindowState.Normal)
            {
                // MaximizedBounds is set to the primary screen's working area before maximizing,
                // so the maximized form fills that area rather than the full screen.
                MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                WindowState = FormWindowState.Maximized;
                // While maximized, the button shows the restore picture, and it switches back to
                // the maximize picture when the window is restored.
                btnMaximize.MiddleImage = _FormImage("restore_btn.BMP", "BMP");

            }
            else if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                btnMaximize.MiddleImage = _FormImage("maximize_btn.BMP", "BMP");
            }
        }
        catch (Exception ex)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "btnMaximize_Click", ex.Message);
        }
    }

    private void frmAddonsNewUI_SizeChanged(object sender, EventArgs e)
    {
        try
        {
            // Keeps the button image in step with the window state on every size change, including
            // changes not made through btnMaximize. Any state other than Maximized shows the
            // maximize picture.
            if (WindowState == FormWindowState.Maximized)
            {
                btnMaximize.MiddleImage = _FormImage("restore_btn.BMP", "BMP");
            }
            else
            {
                btnMaximize.MiddleImage = _FormImage("maximize_btn.BMP", "BMP");

            }
        }
        catch (Exception ex)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "frmAddonsNewUI_SizeChanged", ex.Message);
        }
    }

    private void pContainer_Paint(object sender, PaintEventArgs e)
    {
        try
        {
            // Draws a one-pixel frame along the left, top, right and bottom edges of pContainer,
            // each edge in its own color. A vertical divider follows, 7 pixels right of
            // picHomePage, from y 2 to the height minus 3.
            e.Graphics.DrawLine((new Pen(new SolidBrush(Color.FromArgb(226, 227, 234)))), 0, 0, 0, pContainer.Height);
            e.Graphics.DrawLine((new Pen(new SolidBrush(Color.FromArgb(171, 173, 179)))), 0, 0, pContainer.Width, 0);
            e.Graphics.DrawLine((new Pen(new SolidBrush(Color.FromArgb(219, 223, 230)))), pContainer.Width - 1, 0, pContainer.Width - 1, pContainer.Height);
            e.Graphics.DrawLine((new Pen(new SolidBrush(Color.FromArgb(227, 233, 239)))), 0, pContainer.Height - 1, pContainer.Width, pContainer.Height - 1);
            e.Graphics.DrawLine((new Pen(new SolidBrush(Color.FromArgb(171, 173, 179)))), picHomePage.Left + picHomePage.Width + 7, 2, picHomePage.Left + picHomePage.Width + 7, pContainer.Height - 3);
        }
        catch (Exception ex)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "pContainer_Paint", ex.Message);
        }
    }

    private void cmbSearchEngines_DrawItem(object sender, DrawItemEventArgs e)
    {
        try
        {
            // The background is always painted; index -1 means there is no item, and drawing stops
            // there.
            e.DrawBackground();
            Brush brush = Brushes.Black;
            if (e.Index != -1)
            {
                // Items must be KeyValuePair<string, SearchEngine> values. Any other item type
                // makes the cast throw, and the error is only logged.
                KeyValuePair<string, SearchEngine> cObject = (KeyValuePair<string, SearchEngine>)cmbSearchEngines.Items[e.Index];
                Image img = cObject.Value.GetImage();
                int xIndex = 8;
                if (img == null)
                {
                    // Engines without an image get the default picture loaded through _FormImage.
                    img = _FormImage("defaultSearchEngine.PNG", "PNG");
                }
                // The icon is scaled from its full source size into a 16x16 box 8 pixels in from
                // the item's left edge.
                e.Graphics.DrawImage(img, new Rectangle(e.Bounds.X + xIndex, e.Bounds.Y, 16, 16), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                // A divider is drawn at x + 28, just past the icon, from y 0 down to the item's
                // bottom.
                e.Graphics.DrawLine((new Pen(new SolidBrush(Color.FromArgb(171, 173, 179)))), e.Bounds.X + xIndex + 20, 0, e.Bounds.X + xIndex + 20, e.Bounds.Top + e.Bounds.Height);
                // The name's rectangle starts at a fixed x of 38 and is 30 pixels narrower than
                // the item.
                e.Graphics.DrawString(cObject.Value.DisplayName, e.Font, brush, new Rectangle(new Point(30 + xIndex, e.Bounds.Top), new Size(e.Bounds.Width - 30, e.Bounds.Height)), StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }
        catch (Exception exception)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "cmbSearchEngines_DrawItem", exception.Message);
        }
    }

    /// <summary>
    /// Checks the tree for two warning cases, then collects the running browsers and turns the
    /// IEHomePageMonitor shield off on Windows. It passes the browser list to cTrusteer and shows a
    /// result message only when that call returns true.
    /// </summary>
    private void btnApply_Click(object sender, EventArgs e)
    {
        try
        {
            // The tree is walked two levels deep, roots named by numeric eAddonCategory and groups
            // by numeric eAddonType; leaf checkbox states are read inside the groups.
            foreach (object rootNode in tvList.Nodes)
            {
                TreeNode rootTreeNode = (TreeNode)rootNode;
                foreach (TreeNode childNode in rootTreeNode.Nodes)
                {
                    // Groups with an empty Name are skipped rather than parsed.
                    if (!string.IsNullOrEmpty(childNode.Name))
                    {
                        eAddonType eTeamIndex = (eAddonType)Convert.ToInt32(childNode.Name);
                        eAddonCategory eTeamName = (eAddonCategory)Convert.ToInt32(rootTreeNode.Name);
                        // For the PLUGIN group under PROGRAMS_OPERA, when
                        // gclass26_0.IsOperaAvailable() returns true,
                        // IDS_BC_OPERAALLPLUGINDISABLED is shown once if at least one leaf is
                        // checked. The scan stops at the first checked leaf.
                        if ((eTeamName == eAddonCategory.PROGRAMS_OPERA) && (eTeamIndex == eAddonType.PLUGIN) && gclass26_0.IsOperaAvailable())
                        {
                            bool bNotselected = false;
                            foreach (TreeNode item in childNode.Nodes)
                            {
                                if (item.Checked)
                                {
                                    bNotselected = true;
                                    break;
                                }
                            }
                            if (bNotselected)
                            {
                                MessageBoxEx.Show(this, cResourceManager.LoadString("IDS_BC_OPERAALLPLUGINDISABLED"), cGlobals.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        // The same rule applies to the EXTENSION group under PROGRAMS_SAFARI, with
                        // IDS_BC_SAFARIALLEXTENSIONSDISABLED.
                        if ((eTeamName == eAddonCategory.PROGRAMS_SAFARI) && (eTeamIndex == eAddonType.EXTENSION) && gclass26_0.IsSafariAvailable())
                        {
                            bool bNotSelected = false;
                            foreach (TreeNode item in childNode.Nodes)
                            {
                                if (item.Checked)
                                {
                                    bNotSelected = true;
                                    break;
                                }
                            }
                            if (bNotSelected)
                            {
                                MessageBoxEx.Show(this, cResourceManager.LoadString("IDS_BC_SAFARIALLEXTENSIONSDISABLED"), cGlobals.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
            // Each running browser process adds one display line to strClosedBrowsers and its
            // category to names, in a fixed order; names stays empty when none is running.
            string strClosedBrowsers = string.Empty;
            List<eAddonCategory> names = new List<eAddonCategory>();
            if (cScanCommon.IsProcessRunning("iexplore"))
            {
                strClosedBrowsers = strClosedBrowsers + "Internet Explorer" + Environment.NewLine;
                names.Add(eAddonCategory.PROGRAMS_INTERNETEXPLORER);
            }
            if (cScanCommon.IsProcessRunning("firefox"))
            {
                strClosedBrowsers = strClosedBrowsers + "Firefox" + Environment.NewLine;
                names.Add(eAddonCategory.PROGRAMS_MOZILLAFIREFOX);
            }
            if (cScanCommon.IsProcessRunning("chrome"))
            {
                strClosedBrowsers = strClosedBrowsers + "Google Chrome" + Environment.NewLine;
                names.Add(eAddonCategory.PROGRAMS_GOOGLECHROME);

            }
            if (cScanCommon.IsProcessRunning("opera"))
            {
                strClosedBrowsers = strClosedBrowsers + "Opera" + Environment.NewLine;
                names.Add(eAddonCategory.PROGRAMS_OPERA);
            }
            if (cScanCommon.IsProcessRunning("safari"))
            {
                strClosedBrowsers = strClosedBrowsers + "Safari" + Environment.NewLine;
                names.Add(eAddonCategory.PROGRAMS_SAFARI);
            }
            // On Windows, and not on macOS, the IEHomePageMonitor shield is switched off before
            // cTrusteer runs. The finally block switches it back on under the same test.
            if (cGlobals.cPlatform.isPlatformWin() && !cGlobals.cPlatform.isMACOSX())
            {
                cGlobals.ScanSettings.SetShieldSettings(ScanEngine.Core.cEnums.eShieldType.IEHomePageMonitor, false);
            }
            // The message appears only when cTrusteer returns true. With running browsers it is
            // IDS_BC_AFTER_MSG formatted with their names, one per line; otherwise it is
            // IDS_BC_APPLYMESSAGE.
            if (cTrusteer(names))
            {
                string strMessage = string.Empty;
                if (names.Count > 0)
                {
                    strMessage = string.Format(cResourceManager.LoadString("IDS_BC_AFTER_MSG"), strClosedBrowsers);
                }
                else
                {
                    strMessage = cResourceManager.LoadString("IDS_BC_APPLYMESSAGE");
                }
                MessageBoxEx.Show(this, strMessage, cGlobals.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // WriteText is given an empty string after the apply step, whether or not a message
            // was shown.
            WriteText(string.Empty);
        }
        catch (Exception exception)
        {
            cScanCommon.ScanLog.WriteToFile("frmAddonsNewUI", "btnApply_Click", exception.Message);
        }
        finally
        {

            // Runs after success and after a logged exception alike, so the shield does not stay
            // off. On other platforms it was never changed and is left alone.
            if (cGlobals.cPlatform.isPlatformWin() && !cGlobals.cPlatform.isMACOSX())
            {
                cGlobals.ScanSettings.SetShieldSettings(ScanEngine.Core.cEnums.eShieldType.IEHomePageMonitor, true);
            }
        }
    }

}
