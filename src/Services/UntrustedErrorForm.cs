/*
 * Shows a fixed dialog whose label holds ErrorText. Send log closes it as OK (also on Enter), and
 * Close closes it as Cancel (also on Esc). SendErrorFile is a separate step: it reads the debug
 * log and sends it to the support service together with the label's text, MetaDataService.Guid and
 * this PC's ID.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TORBENIX.Services {
    //Tells the user that an answer of the support service was not trusted and offers to send the debug log
    public class UntrustedErrorForm : Form {
        private Label labelText = new Label();
        private Button buttonSend = new Button();
        private Button buttonClose = new Button();

        public UntrustedErrorForm() {
            this.Text = "Support service";
            this.ClientSize = new System.Drawing.Size(400, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.labelText.SetBounds(12, 12, 376, 90);
            this.buttonSend.SetBounds(212, 112, 85, 26);
            this.buttonSend.Text = "Send log";
            this.buttonSend.DialogResult = DialogResult.OK;
            this.buttonClose.SetBounds(303, 112, 85, 26);
            this.buttonClose.Text = "Close";
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonSend;
            this.CancelButton = this.buttonClose;
            this.Controls.AddRange(new Control[] { this.labelText, this.buttonSend, this.buttonClose });
        }

        public string ErrorText {
            get { return this.labelText.Text; }
            set { this.labelText.Text = value; }
        }

        //Sends the debug log to the support
        public void SendErrorFile() {
            try {
                string text = "";
                // Without a debug log instance the report goes out with an empty log.
                if (TORBENIX.Basics.DebugLog.Instance != null) {
                    // Flushing first puts buffered log lines into the file before it is read.
                    TORBENIX.Basics.DebugLog.Instance.Flush();
                    // ReadWrite sharing allows the file to be opened while the log still has it
                    // open for writing.
                    using (FileStream f = new FileStream(TORBENIX.Basics.DebugLog.Instance.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader reader = new StreamReader(f)) text = reader.ReadToEnd();
                }
                SupportService s = ServicesHelper.GetService<SupportService>();
                SupportV04.StringResponse r = s.SendReport(TORBENIX.Basics.MetaDataService.Guid, this.ErrorText, text, SupportV04.ReportFormat.Text, SupportV04.ReportTo.Support, 1, OnlineSupportAccessHelper.PcID);
                ServicesHelper.CheckResponseInfo(r.Response);
            }
            catch (Exception e) {
                // Any failure in reading, sending or checking the answer is shown in an error box
                // rather than thrown to the caller.
                TORBENIX.Basics.UserMessages.ShowErrorMessage(e.Message);
            }
        }
    }
}
