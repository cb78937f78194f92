/*
 * Paints the add-on manager form's controls and handles its window buttons and Apply action. The
 * tree view owner-draw handler lays out each node's icon, name, checked-children counter and
 * status labels. It colours add-on nodes by the scan result found in ODsPOIcUAj's per-browser
 * lists, then writes the total painted width back into the node's cNodeProperties. The tree has
 * three levels: browser nodes whose Name holds an enumBrowser value, add-on type nodes whose Name
 * holds an enumAddonType value, and the add-on nodes themselves. Apply warns about checked items
 * under a top-level disable, lists running browsers, pauses the IE home page shield while Save
 * runs, then reports and reloads the list.
 */
namespace BrowserCleaner
{
    using cGlobal = ScanEngine.cGlobal;
    using ScanEngine;
    using ScanEngine.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

    public partial class frmAddonsNewUI : Form
    {
        private void tvList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                // Only nodes with a non-zero height are measured and painted; a zero-height node
                // is skipped entirely, and its TextWidth is left unchanged.
                if (e.Bounds.Height > 0)
                {
                    int num = 0;
                    Font font = e.Node.NodeFont;
                    if (font == null)
                    {
                        font = e.Node.TreeView.Font;
                    }
                    // This copy keeps the family and size but reads the size as pixels, so a
                    // 9-point font becomes 9 pixels. It is used only to draw the "checked/total"
                    // counter.
                    Font font2 = new Font(font.FontFamily, font.Size, GraphicsUnit.Pixel);
                    Color color = e.Node.ForeColor;
                    if (color.IsEmpty)
                    {
                        color = e.Node.TreeView.ForeColor;
                    }
                    Color green = Color.FromArgb(0, 120, 0);
                    Color red = Color.FromArgb(0xe4, 0, 0);
                    // flag means a detail was found infected and flag2 means one was found clean.
                    // flag3 marks a Firefox detail that reports app-disabled, and flag4 means the
                    // add-on key is missing from its browser's list.
                    bool flag = false;
                    bool flag2 = false;
                    string str = string.Empty;
                    bool flag3 = false;
                    bool flag4 = false;
                    // This is the vertical offset that centres a 16-pixel icon in the row. A
                    // 22-pixel row gives (22 - 16) / 2 = 3. On OS major version 6 or later the
                    // offset is forced to 0.
                    int num2 = (e.Node.Bounds.Height - 0x10) / 2;
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        num2 = 0;
                    }
                    // Clears the row from the node's left edge across the whole tree width, so
                    // text left by an earlier, wider paint does not show through.
                    e.Graphics.FillRectangle(new SolidBrush(e.Node.TreeView.BackColor), new Rectangle(e.Node.Bounds.Left, e.Node.Bounds.Top, e.Node.TreeView.Width, e.Node.Bounds.Height));
                    Image oImg = null;
                    bool flag5 = false;
                    // An icon is drawn only when the image list holds the node's ImageKey. Its
                    // width starts the running total num.
                    if (this.imageList.Images.ContainsKey(e.Node.ImageKey))
                    {
                        oImg = this.imageList.Images[e.Node.ImageKey];
                        flag5 = true;
                        num += oImg.Width;
                    }
                    string s = string.Empty;
                    // The Tag is cast directly to cNodeProperties. A tag of any other type throws,
                    // and the catch below logs it.
                    if (e.Node.Tag != null)
                    {
                        s = ((cNodeProperties) e.Node.Tag).DisplayName;
                    }
                    if (e.Node.Level == 2)
                    {
                        // For an add-on node, the parent's Name is parsed as the add-on type and
                        // the grandparent's Name as the browser. A non-numeric name throws
                        // FormatException, which is logged.
                        enumAddonType addonType = (enumAddonType) Convert.ToInt32(e.Node.Parent.Name);
                        enumBrowser browser = (enumBrowser) Convert.ToInt32(e.Node.Parent.Parent.Name);
                        // The display name and add-on type are turned into the key used by all
                        // five per-browser dictionaries.
                        string key = this.ODsPOIcUAj.GetKeyFromNameAndType(s, addonType);
                        switch (browser)
                        {
                            case enumBrowser.InternetExplorer:
                                if (this.ODsPOIcUAj.IEAddonList.ContainsKey(key))
                                {
                                    // Details are scanned in order, and the first one whose status
                                    // is Infected or Clean decides the result and stops the loop.
                                    // Details with any other status are passed over, so at most
                                    // one of flag and flag2 is ever set.
                                    foreach (cAddonDetailIE detailIE in this.ODsPOIcUAj.IEAddonList[key])
                                    {
                                        if (detailIE.Infected == eScanStatus.Infected)
                                        {
                                            str = detailIE.MalwareName;
                                            flag = true;
                                            break;
                                        }
                                        if (detailIE.Infected == eScanStatus.Clean)
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    flag4 = true;
                                }
                                break;

                            case enumBrowser.Firefox:
                                if (this.ODsPOIcUAj.FFAddonList.ContainsKey(key))
                                {
                                    foreach (cAddonDetailFF detailFF in this.ODsPOIcUAj.FFAddonList[key])
                                    {
                                        // flag3 can be set by any detail visited before the loop
                                        // breaks, including the deciding detail itself.
                                        if (detailFF.AppDisabled == "<app-disabled>")
                                        {
                                            flag3 = true;
                                        }
                                        if (detailFF.Infected == eScanStatus.Infected)
                                        {
                                            str = detailFF.MalwareName;
                                            flag = true;
                                            break;
                                        }
                                        if (detailFF.Infected == eScanStatus.Clean)
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    flag4 = true;
                                }
                                break;

                            case enumBrowser.GoogleChrome:
                                if (this.ODsPOIcUAj.GoogleChromeAddonList.ContainsKey(key))
                                {
                                    foreach (cAddonDetailGoogleChrome detailChrome in this.ODsPOIcUAj.GoogleChromeAddonList[key])
                                    {
                                        if (detailChrome.Infected == eScanStatus.Infected)
                                        {
                                            str = detailChrome.MalwareName;
                                            flag = true;
                                            break;
                                        }
                                        if (detailChrome.Infected == eScanStatus.Clean)
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    flag4 = true;
                                }
                                break;

                            case enumBrowser.Opera:
                                if (this.ODsPOIcUAj.OperaAddonList.ContainsKey(key))
                                {
                                    foreach (cAddonDetailOpera detailOpera in this.ODsPOIcUAj.OperaAddonList[key])
                                    {
                                        if (detailOpera.Infected == eScanStatus.Infected)
                                        {
                                            str = detailOpera.MalwareName;
                                            flag = true;
                                            break;
                                        }
                                        if (detailOpera.Infected == eScanStatus.Clean)
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    flag4 = true;
                                }
                                break;

                            case enumBrowser.Safari:
                                if (this.ODsPOIcUAj.SafariAddonList.ContainsKey(key))
                                {
                                    foreach (cAddonDetailSafari detailSafari in this.ODsPOIcUAj.SafariAddonList[key])
                                    {
                                        if (detailSafari.Infected == eScanStatus.Infected)
                                        {
                                            str = detailSafari.MalwareName;
                                            flag = true;
                                            break;
                                        }
                                        if (detailSafari.Infected == eScanStatus.Clean)
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    flag4 = true;
                                }
                                break;
                        }
                    }
                    // The text starts 19 pixels right of the node edge to leave room for the icon.
                    // Type nodes with no children get an offset of 0.
                    int num3 = 0x13;
                    if ((e.Node.Level == 1) && (e.Node.Nodes.Count == 0))
                    {
                        num3 = 0;
                    }
                    SizeF ef = e.Graphics.MeasureString(Convert.ToString(s), font);
                    // Infected nodes turn red and clean nodes green. Selection later overrides
                    // both colours with white.
                    if (flag)
                    {
                        color = red;
                    }
                    if (flag2)
                    {
                        color = green;
                    }
                    num += Convert.ToInt32(ef.Width);
                    string str3 = string.Empty;
                    SizeF ef2 = new SizeF();
                    bool flag6 = false;
                    Font font3 = null;
                    // A type node with children shows how many of its children are checked. For
                    // example, 3 checked out of 5 gives "    3/5", where the four leading spaces
                    // separate it from the name.
                    if ((e.Node.Level == 1) && (e.Node.Nodes.Count > 0))
                    {
                        int num4 = 0;
                        foreach (TreeNode node in e.Node.Nodes)
                        {
                            if (node.Checked)
                            {
                                num4++;
                            }
                        }
                        str3 = $"    {num4}/{e.Node.Nodes.Count}";
                        ef2 = e.Graphics.MeasureString(str3, font);
                        num += Convert.ToInt32(ef2.Width);
                        enumAddonType type = (enumAddonType) Convert.ToInt32(e.Node.Name);
                        // Under Safari, the plugin type node also gets the bold STR_PLUGINSTATUS
                        // text after the counter, and that text's width is added to num.
                        if ((Convert.ToInt32(e.Node.Parent.Name) == (int) enumBrowser.Safari) && (type == enumAddonType.AddonTypePlugin))
                        {
                            font3 = new Font(font, FontStyle.Bold);
                            SizeF ef3 = e.Graphics.MeasureString(cResourceManager.LoadString("STR_PLUGINSTATUS"), font3);
                            num += Convert.ToInt32(ef3.Width);
                            flag6 = true;
                        }
                    }
                    int num5 = 0;
                    int num6 = 0;
                    int num7 = 0;
                    int num8 = 0;
                    // All four labels are built on every paint. str7 embeds the malware name found
                    // above, which stays empty unless a detail was infected.
                    string str5 = "(" + cResourceManager.LoadString("STR_DISABLED") + ")";
                    string str6 = "(" + cResourceManager.LoadString("STR_NOTFOUND") + ")";
                    string str7 = "(" + cResourceManager.LoadString("STR_WARNINGSIGNATURED") + " - " + str + ")";
                    string str8 = "(" + cResourceManager.LoadString("STR_HELPNOSUPPORT") + ")";
                    // Each label's width is measured only when that label will be drawn and stays
                    // 0 otherwise. This lets the widths be summed and used as x offsets without
                    // further checks.
                    if (flag3)
                    {
                        num5 = (int) e.Graphics.MeasureString(str5, font).Width;
                        // A node with an app-disabled label, a childless type node and a browser
                        // node are each handed to ShowTreeViewCheckNodeStyle with the tree.
                        this.ShowTreeViewCheckNodeStyle(e.Node.TreeView, e.Node);
                    }
                    if (flag4)
                    {
                        num6 = (int) e.Graphics.MeasureString(str6, font).Width;
                    }
                    if (flag)
                    {
                        num7 = (int) e.Graphics.MeasureString(str7, font).Width;
                    }
                    else if (flag2)
                    {
                        num8 = (int) e.Graphics.MeasureString(str8, font).Width;
                    }
                    if ((e.Node.Level == 1) && (e.Node.Nodes.Count == 0))
                    {
                        this.ShowTreeViewCheckNodeStyle(e.Node.TreeView, e.Node);
                    }
                    if (e.Node.Level == 0)
                    {
                        this.ShowTreeViewCheckNodeStyle(e.Node.TreeView, e.Node);
                    }
                    // num now holds the full painted width. For example, a 16-pixel icon, 80
                    // pixels of name and a 60-pixel not-found label give 156.
                    num += ((num8 + num7) + num6) + num5;
                    // The focus rectangle and the blue selection fill are sized to num rather than
                    // to the whole row, so the highlight covers only the drawn content. Every text
                    // colour then becomes white so it stays readable on the blue.
                    if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected)
                    {
                        ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(e.Node.Bounds.Left + 1, e.Node.Bounds.Top, num, e.Node.TreeView.ItemHeight - 1));
                        e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0x33, 0x99, 0xff)), new Rectangle(e.Node.Bounds.Left + 2, e.Node.Bounds.Top + 1, num - 2, e.Node.Bounds.Height - 2));
                        color = Color.White;
                        green = Color.White;
                        red = Color.White;
                    }
                    if (flag5)
                    {
                        // The icon is drawn 2 pixels in from the node edge and 4 pixels below the
                        // top, plus the centring offset.
                        e.Graphics.DrawImage(oImg, new Point(e.Node.Bounds.Left + 2, (e.Node.Bounds.Top + num2) + 4));
                    }
                    e.Graphics.DrawString(Convert.ToString(s), font, new SolidBrush(color), new Point(e.Node.Bounds.Left + num3, (e.Node.Bounds.Top + num2) + 3));
                    if ((e.Node.Level == 1) && (e.Node.Nodes.Count > 0))
                    {
                        // The counter is placed right after the name's measured width. The plugin
                        // status text follows after the counter's width.
                        e.Graphics.DrawString(str3, font2, new SolidBrush(color), new Point(e.Node.Bounds.Left + num3 + Convert.ToInt32(ef.Width), (e.Node.Bounds.Top + num2) + 3));
                        if (flag6)
                        {
                            e.Graphics.DrawString(cResourceManager.LoadString("STR_PLUGINSTATUS"), font3, new SolidBrush(color), new Point((e.Node.Bounds.Left + num3) + Convert.ToInt32(ef.Width) + Convert.ToInt32(ef2.Width), (e.Node.Bounds.Top + num2) + 3));
                        }
                    }
                    if (flag3)
                    {
                        // Status labels are chained left to right. Disabled comes right after the
                        // name, not-found after the disabled width, and the warning or help label
                        // after both. A label that is absent adds 0 to the offset.
                        e.Graphics.DrawString(str5, font, new SolidBrush(color), new Point(e.Node.Bounds.Left + num3 + Convert.ToInt32(ef.Width), (e.Node.Bounds.Top + num2) + 3));
                    }
                    if (flag4)
                    {
                        e.Graphics.DrawString(str6, font, new SolidBrush(color), new Point((e.Node.Bounds.Left + num3) + Convert.ToInt32(ef.Width + num5), (e.Node.Bounds.Top + num2) + 3));
                    }
                    if (flag)
                    {
                        // The warning label uses red, and the help label below uses green. Both
                        // are white when the node is selected.
                        e.Graphics.DrawString(str7, font, new SolidBrush(red), new Point((e.Node.Bounds.Left + num3) + Convert.ToInt32(ef.Width + num5 + num6), (e.Node.Bounds.Top + num2) + 3));
                    }
                    else if (flag2)
                    {
                        e.Graphics.DrawString(str8, font, new SolidBrush(green), new Point((e.Node.Bounds.Left + num3) + Convert.ToInt32(ef.Width + num5 + num6), (e.Node.Bounds.Top + num2) + 3));
                    }
                    // The measured width is stored on the node's cNodeProperties, and only when
                    // the node has a Tag.
                    if (e.Node.Tag != null)
                    {
                        ((cNodeProperties) e.Node.Tag).TextWidth = num;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while drawing is logged and the node is left partly painted rather
                // than breaking the tree's paint.
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_tvAddonsView_DrawNode", "Step_", exception.Message);
            }
        }

        private void frmAddonsNewUI_MouseDown(object d, MouseEventArgs e)
        {
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception raised while closing is logged instead of propagating out of the
                // click handler.
                this.Close();
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_btnClose_Click", "", exception.Message);
            }
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_btnMinimize_Click", "", exception.Message);
            }
        }

        private void btnMaximize_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    // The maximized bounds are set to the primary screen's working area, so the
                    // maximized form stops at the taskbar rather than covering it.
                    this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                    this.WindowState = FormWindowState.Maximized;
                    // The button image is swapped to match the state just entered, using a bitmap
                    // loaded from the form's resources.
                    this.btnMaximize.MiddleImage = this.GetBMPFromResource("0190", "normalstate.bmp");
                }
                else if (this.WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                    this.btnMaximize.MiddleImage = this.GetBMPFromResource("0190", "maximizestate.bmp");
                }
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_btnMaximize_Click", "", exception.Message);
            }
        }

        private void frmAddonsNewUI_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the maximize button image in step with the window state, whatever caused
                // the size change.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    this.btnMaximize.MiddleImage = this.GetBMPFromResource("0190", "normalstate.bmp");
                }
                else
                {
                    this.btnMaximize.MiddleImage = this.GetBMPFromResource("0190", "maximizestate.bmp");
                }
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_tvAddonsView_DrawNode", "", exception.Message);
            }
        }

        private void pContainer_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Draws a one-pixel border around the panel in four slightly different greys for
                // the left, top, right and bottom edges. The right and bottom lines sit at Width -
                // 1 and Height - 1 because pixel coordinates start at 0.
                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(0xe2, 0xe3, 0xea))), 0, 0, 0, this.pContainer.Height);
                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(0xab, 0xad, 0xb3))), 0, 0, this.pContainer.Width, 0);
                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(0xdb, 0xdf, 230))), this.pContainer.Width - 1, 0, this.pContainer.Width - 1, this.pContainer.Height);
                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(0xe3, 0xe9, 0xef))), 0, this.pContainer.Height - 1, this.pContainer.Width, this.pContainer.Height - 1);
                // A vertical separator is drawn 7 pixels right of the home page icon, inset 2
                // pixels from the panel's top and 3 from its bottom.
                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(0xab, 0xad, 0xb3))), (this.picHomePageIcon.Left + this.picHomePageIcon.Width) + 7, 2, (this.picHomePageIcon.Left + this.picHomePageIcon.Width) + 7, this.pContainer.Height - 3);
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_pContainer_Paint", "Step_", exception.Message);
            }
        }

        private void cmbSearchEngines_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Paints the item's normal or selected background before the icon and text are
                // drawn over it.
                e.DrawBackground();
                Brush black = Brushes.Black;
                // Index is -1 when there is no item to draw, and then only the background is
                // painted.
                if (e.Index != -1)
                {
                    // Each combo item is a key/value pair, and the value supplies the icon and
                    // display name.
                    KeyValuePair<string, cSearchengineDetail> pair = (KeyValuePair<string, cSearchengineDetail>) this.cmbSearchEngines.Items[e.Index];
                    Image favIconImage = pair.Value.FavIconImage;
                    int num = 8;
                    if (favIconImage == null)
                    {
                        // Engines without a favicon fall back to a bitmap loaded from the form's
                        // resources.
                        favIconImage = this.GetBMPFromResource("0011", "empty.bmp");
                    }
                    // The whole favicon is scaled into a 16 by 16 box, 8 pixels in from the item's
                    // left edge.
                    e.Graphics.DrawImage(favIconImage, new Rectangle(e.Bounds.X + num, e.Bounds.Y, 0x10, 0x10), new Rectangle(0, 0, favIconImage.Width, favIconImage.Height), GraphicsUnit.Pixel);
                    // The separator line sits 28 pixels into the item, that is 8 plus 20.
                    e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(0xab, 0xad, 0xb3))), ((e.Bounds.X + num) + 20), 0, ((e.Bounds.X + num) + 20), e.Bounds.Top + e.Bounds.Height);
                    // The text box starts at x = 38 and is 30 pixels narrower than the item.
                    e.Graphics.DrawString(pair.Value.DisplayName, e.Font, black, new Rectangle(new Point(30 + num, e.Bounds.Top), new Size(e.Bounds.Width - 30, e.Bounds.Height)), StringFormat.GenericDefault);
                    e.DrawFocusRectangle();
                }
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_cmbSearchEngines_DrawItem", "", exception.Message);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // Walks the browser nodes and their type nodes, skipping type nodes with an empty
                // Name so the numeric parse is not attempted on them.
                foreach (TreeNode node in this.GB7P9YpiT2.Nodes)
                {
                    foreach (TreeNode node2 in node.Nodes)
                    {
                        if (!string.IsNullOrEmpty(node2.Name))
                        {
                            enumAddonType type = (enumAddonType) Convert.ToInt32(node2.Name);
                            enumBrowser browser = (enumBrowser) Convert.ToInt32(node.Name);
                            // If all Opera plugins are disabled from the top level and any plugin
                            // node is still checked, the user is told those plugins cannot be
                            // enabled. The message is informational only, and saving still goes
                            // ahead.
                            if (((browser == enumBrowser.Opera) && (type == enumAddonType.AddonTypePlugin)) && this.ODsPOIcUAj.AllPluginsDisabledFromTopOpera)
                            {
                                bool flag = false;
                                foreach (TreeNode node3 in node2.Nodes)
                                {
                                    if (node3.Checked)
                                    {
                                        flag = true;
                                        break;
                                    }
                                }
                                if (flag)
                                {
                                    MessageBoxEx.Show(this, cResourceManager.LoadString("STR_CANNOT_ENABLE_PLUGINS_OPERA_TOP_DISABLE"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            // The same check applies to Safari extensions when all of them are
                            // disabled from the top level.
                            if (((browser == enumBrowser.Safari) && (type == enumAddonType.AddonTypeExtension)) && this.ODsPOIcUAj.AllExtensionsDisabledFromTopSafari)
                            {
                                bool flag2 = false;
                                foreach (TreeNode node4 in node2.Nodes)
                                {
                                    if (node4.Checked)
                                    {
                                        flag2 = true;
                                        break;
                                    }
                                }
                                if (flag2)
                                {
                                    MessageBoxEx.Show(this, cResourceManager.LoadString("STR_CANNOT_ENABLE_EXTENSIONS_SAFARI_TOP_DISABLE"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                }
                string oBrowsers = string.Empty;
                List<enumBrowser> bwoer = new List<enumBrowser>();
                // The list of running browsers and their display names is collected, and the names
                // are shown in the restart message.
                if (cBrowserCleanerGlobal.IsProcessRunning("iexplore.exe"))
                {
                    oBrowsers = oBrowsers + "Internet Explore(64-bit)" + Environment.NewLine;
                    bwoer.Add(enumBrowser.InternetExplorer);
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("firefox.exe"))
                {
                    oBrowsers = oBrowsers + "Firefox" + Environment.NewLine;
                    bwoer.Add(enumBrowser.Firefox);
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("chrome.exe"))
                {
                    oBrowsers = oBrowsers + "Google Chrome" + Environment.NewLine;
                    bwoer.Add(enumBrowser.GoogleChrome);
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("opera.exe"))
                {
                    oBrowsers = oBrowsers + "Opera" + Environment.NewLine;
                    bwoer.Add(enumBrowser.Opera);
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("safari.exe"))
                {
                    oBrowsers = oBrowsers + "Apple Safari" + Environment.NewLine;
                    bwoer.Add(enumBrowser.Safari);
                }
                // For a registered, unexpired copy, the IE home page monitor shield is turned off
                // while Save runs. The finally block turns it back on under the same condition,
                // even when an exception occurs.
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    cGlobal.oScanSettings.SetShieldSettings(ScanEngine.Core.cEnums.eShieldType.IEHomePageMonitor, false);
                }
                // Save receives the running browsers, and the result message is shown only when
                // Save returns true. The message asks for a restart if any browser was running and
                // otherwise reports success.
                if (this.Save(bwoer))
                {
                    string str2 = string.Empty;
                    if (bwoer.Count > 0)
                    {
                        str2 = string.Format(cResourceManager.LoadString("BROWSER_RESTART_MSG"), oBrowsers);
                    }
                    else
                    {
                        str2 = cResourceManager.LoadString("STR_ADDONS_REMOVED_SUCCESSFULLY");
                    }
                    MessageBoxEx.Show(this, str2, cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The tree is reloaded whether or not Save succeeded. The reload is skipped only
                // when an exception is thrown earlier in the block.
                this.LoadList(string.Empty);
            }
            catch (Exception exception)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI_btnApply_Click", "", exception.Message);
            }
            finally
            {
                if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
                {
                    cGlobal.oScanSettings.SetShieldSettings(ScanEngine.Core.cEnums.eShieldType.IEHomePageMonitor, true);
                }
            }
        }
    }
}
