/*
 * Builds a fixed, centred dialog of 320x40 client pixels that one marquee progress bar fills. In
 * marquee style the bar animates continuously, so the given maximum never shows as a fill level.
 */
using System.Windows.Forms;

namespace DrvBasics
{
    /// <summary>
    /// Small window with a progress bar shown while a long job runs.
    /// </summary>
    public class ProgressForm : Form
    {
        private ProgressBar progressBar;

        public ProgressForm(string title, int maximum, bool topMost)
        {
            progressBar = new ProgressBar();
            progressBar.Maximum = maximum;
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.Dock = DockStyle.Fill;
            Controls.Add(progressBar);
            Text = title;
            TopMost = topMost;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 40);
        }
    }
}
