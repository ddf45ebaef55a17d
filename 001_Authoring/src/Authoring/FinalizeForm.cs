using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.CommandManagement;

namespace TORBENIX.Authoring
{
    public class FinalizeForm : Form
    {
        private IContainer components;
        private GroupBox groupBoxWriteDisc;
        private Label labelWriteDisc;
        private GlassButton buttonWriteDisc;
        private CheckBox checkBoxPreview1st;
        private Label labelErrorLog;
        private GroupBox groupBoxStatus;
        private Label statusLabel;
        private Label statusText;
        private CheckBox checkBoxUserStudy;
        private GroupBox groupBoxWriteIso;
        private Label labelIso;
        private GlassButton buttonCreateImage;
        private GroupBox groupBoxApplyStyle;
        private Label labelStyle;
        private GlassButton buttonApplyStyle;
        private GroupBox groupBoxExportWww;
        private Label labelExportWww;
        private GlassButton buttonExportWww;
        private GroupBox groupBoxSendEmail;
        private Label labelSend;
        private GlassButton buttonSendEmail;
        private GroupBox groupBoxCorrectMyProject;
        private Label labelCorrect;
        private GlassButton buttonFixProject;
        private Button buttonAbort;
        private CheckBox checkBoxConvert1st;
        private CheckBox checkBoxAutoEject;
        private Label labelBurnerInfo;
        private GlassButton buttonAdvancedMenu;
        private Label labelUserStudy;
        private LinkLabel linkLabelUserStudy;
        private PictureBox pictureBox1;
        public CommandManager Handler;
        private System.Windows.Forms.Timer finalizeFormTimer;
        private WriterInterfaceGeneric _writerIf;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FinalizeForm()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnVisibleChanged(EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinalizeForm_Closed(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonWriteToDisk_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorExpress_Execute(HS.Gui.CommandManagement.Command cmd)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorHD_Execute(HS.Gui.CommandManagement.Command cmd)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonWriteIso_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorAVCHD32_Execute(HS.Gui.CommandManagement.Command cmd)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorDVD_Execute(HS.Gui.CommandManagement.Command cmd)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonAdvancedMenu_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult PreviewModeWarning()
        {
            return default(DialogResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonAbort_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonApplyStyle_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonExportWWW_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonFixProject_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSendEmail_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessKeyPreview(ref Message m)
        {
            return default(bool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabelUserStudy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdvSettingsForm_Activated(object sender, EventArgs e)
        {
        }
    }
}
