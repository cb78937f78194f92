using System.Drawing;

namespace ASP.Nags
{
    /// <summary>
    /// Threat reminder toaster at the lower right of the screen (frmMain.ShowThreatReminderNormal):
    /// the threats the last scan found. Show results sets ShowResults. Its Name is the one frmMain
    /// looks for among the open forms.
    /// </summary>
    public class frmResultToasterNormal : frmResultRoaster
    {
        public frmResultToasterNormal()
            : base(1)
        {
            // No "do not show this again" box here; the message takes its room.
            this.Controls.Remove(chkNeverShow);
            lblMessage.Size = new Size(320, 80);
            this.Name = "frmThreatToasterNormal";
        }
    }
}
