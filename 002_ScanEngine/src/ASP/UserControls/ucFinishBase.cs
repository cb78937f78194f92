using System;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// What the finish screens ucFinish and ucFinishClean share: InitControl sets their texts and
    /// shows the details of the last scan log, which are read again whenever the screen becomes
    /// visible. Errors are logged.
    /// </summary>
    public abstract class ucFinishBase : UserControl
    {
        protected CUtils oUtils = new CUtils();

        public void InitControl()
        {
            try
            {
                SetTexts();
                LoadDetails();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::InitControl::{1}", this.Name, ex.Message));
            }
        }

        protected abstract void SetTexts();

        protected abstract void ShowDetails(cLastScanLogDetails oLastScan);

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                LoadDetails();
            }
        }

        private void LoadDetails()
        {
            try
            {
                ShowDetails(cGlobal.oScanSettings.ShowLastScanLogDetails());
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("{0}::LoadDetails::{1}", this.Name, ex.Message));
            }
        }
    }
}
