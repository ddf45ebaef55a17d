using System;
using System.Windows.Forms;

namespace DrvBasics
{
    /// <summary>
    /// Shows a burner job's progress in the progress bar whose window handle the caller gives (IntPtr.Zero: none).
    /// </summary>
    public class ContainerProgress
    {
        private readonly ProgressBar bar;
        private int progress;

        public ContainerProgress(IntPtr progressHandle, int key)
        {
            // Control.FromHandle gives null for an unknown handle, and "as" gives null for a
            // control that is not a ProgressBar. Then values are only stored.
            if (progressHandle != IntPtr.Zero) bar = Control.FromHandle(progressHandle) as ProgressBar;
            progress = key;
        }

        public int Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                if (bar == null || bar.IsDisposed) return;
                // Clamped because a ProgressBar throws when Value lies outside Minimum..Maximum.
                int v = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
                // BeginInvoke posts the update to the UI thread and does not wait for it.
                if (bar.InvokeRequired) bar.BeginInvoke((MethodInvoker)delegate { bar.Value = v; });
                else bar.Value = v;
            }
        }
    }
}
