/*
 * offers the final steps of a project: authoring and writing it to disc, authoring it into an
 * image, giving all menus a style background, exporting a web page, sending the recording list by
 * e-mail, and removing recordings whose files are missing. When first shown, it creates the writer
 * interface named by the preferences and picks a burner, which it saves on close. Authoring runs
 * on a background thread through a DiskProject made in StartSteps. A 250 ms timer polls that
 * thread, shows the project's status text, and when the thread ends re-enables the buttons and
 * reports the image, the written disc, an abort or a failure with this run's log text. Abort or
 * Escape stops a running job.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.CommandManagement;
using DrvBasics;
using TORBENIX.Authoring.DiskMenus;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;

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
        /// <summary>
        /// command names are run through it by ButtonWriteToDisk_Click.
        /// </summary>
        public CommandManager Handler;
        private System.Windows.Forms.Timer finalizeFormTimer;
        /// <summary>
        /// created on the first showing and kept; until then StartSteps does nothing.
        /// </summary>
        private WriterInterfaceGeneric _writerIf;
        /// <summary>
        /// the job of the current or last run, read by the timer.
        /// </summary>
        private DiskProject diskProject;
        private Thread workThread;
        /// <summary>
        /// written by the worker thread and read by the timer only after that thread has ended.
        /// </summary>
        private bool succeeded;
        /// <summary>
        /// exception message from the worker; null when Run returned normally.
        /// </summary>
        private string errorText;
        /// <summary>
        /// length of the log file before the run, so that only this run's lines are shown after a
        /// failure.
        /// </summary>
        private long logStart;
        /// <summary>
        /// decided when the run starts, from the steps and the checkbox at that moment.
        /// </summary>
        private bool ejectAfterWrite;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// builds the fixed layout, wires each button's Click, and sets the timer's tick to 250 ms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxWriteDisc = new GroupBox();
            this.labelWriteDisc = new Label();
            this.buttonWriteDisc = new GlassButton();
            this.checkBoxPreview1st = new CheckBox();
            this.checkBoxConvert1st = new CheckBox();
            this.checkBoxAutoEject = new CheckBox();
            this.labelBurnerInfo = new Label();
            this.groupBoxWriteIso = new GroupBox();
            this.labelIso = new Label();
            this.buttonCreateImage = new GlassButton();
            this.groupBoxApplyStyle = new GroupBox();
            this.labelStyle = new Label();
            this.buttonApplyStyle = new GlassButton();
            this.groupBoxExportWww = new GroupBox();
            this.labelExportWww = new Label();
            this.buttonExportWww = new GlassButton();
            this.groupBoxSendEmail = new GroupBox();
            this.labelSend = new Label();
            this.buttonSendEmail = new GlassButton();
            this.groupBoxCorrectMyProject = new GroupBox();
            this.labelCorrect = new Label();
            this.buttonFixProject = new GlassButton();
            this.buttonAdvancedMenu = new GlassButton();
            this.groupBoxStatus = new GroupBox();
            this.statusLabel = new Label();
            this.statusText = new Label();
            this.labelErrorLog = new Label();
            this.buttonAbort = new Button();
            this.checkBoxUserStudy = new CheckBox();
            this.labelUserStudy = new Label();
            this.linkLabelUserStudy = new LinkLabel();
            this.pictureBox1 = new PictureBox();
            this.finalizeFormTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBoxWriteDisc.SuspendLayout();
            this.groupBoxWriteIso.SuspendLayout();
            this.groupBoxApplyStyle.SuspendLayout();
            this.groupBoxExportWww.SuspendLayout();
            this.groupBoxSendEmail.SuspendLayout();
            this.groupBoxCorrectMyProject.SuspendLayout();
            this.groupBoxStatus.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // groupBoxWriteDisc
            this.groupBoxWriteDisc.Controls.Add(this.labelWriteDisc);
            this.groupBoxWriteDisc.Controls.Add(this.buttonWriteDisc);
            this.groupBoxWriteDisc.Controls.Add(this.checkBoxPreview1st);
            this.groupBoxWriteDisc.Controls.Add(this.checkBoxConvert1st);
            this.groupBoxWriteDisc.Controls.Add(this.checkBoxAutoEject);
            this.groupBoxWriteDisc.Controls.Add(this.labelBurnerInfo);
            this.groupBoxWriteDisc.Location = new System.Drawing.Point(12, 12);
            this.groupBoxWriteDisc.Size = new System.Drawing.Size(560, 120);
            this.groupBoxWriteDisc.Text = "Write disc";
            this.labelWriteDisc.Location = new System.Drawing.Point(10, 20);
            this.labelWriteDisc.Size = new System.Drawing.Size(380, 20);
            this.labelWriteDisc.Text = "Author the project and write it to the disc in the burner.";
            this.buttonWriteDisc.Location = new System.Drawing.Point(420, 18);
            this.buttonWriteDisc.Size = new System.Drawing.Size(130, 30);
            this.buttonWriteDisc.Text = "Write disc";
            this.buttonWriteDisc.Click += new EventHandler(this.ButtonWriteToDisk_Click);
            this.checkBoxPreview1st.Location = new System.Drawing.Point(10, 44);
            this.checkBoxPreview1st.Size = new System.Drawing.Size(180, 22);
            this.checkBoxPreview1st.Text = "Preview the menu first";
            this.checkBoxConvert1st.Location = new System.Drawing.Point(200, 44);
            this.checkBoxConvert1st.Size = new System.Drawing.Size(200, 22);
            this.checkBoxConvert1st.Text = "Convert the recordings first";
            this.checkBoxAutoEject.Location = new System.Drawing.Point(10, 68);
            this.checkBoxAutoEject.Size = new System.Drawing.Size(250, 22);
            this.checkBoxAutoEject.Text = "Eject the disc when it is written";
            this.labelBurnerInfo.Location = new System.Drawing.Point(10, 94);
            this.labelBurnerInfo.Size = new System.Drawing.Size(540, 20);
            // groupBoxWriteIso
            this.groupBoxWriteIso.Controls.Add(this.labelIso);
            this.groupBoxWriteIso.Controls.Add(this.buttonCreateImage);
            this.groupBoxWriteIso.Location = new System.Drawing.Point(12, 138);
            this.groupBoxWriteIso.Size = new System.Drawing.Size(560, 56);
            this.groupBoxWriteIso.Text = "Image";
            this.labelIso.Location = new System.Drawing.Point(10, 22);
            this.labelIso.Size = new System.Drawing.Size(400, 20);
            this.labelIso.Text = "Author the project into an ISO image file in the output folder.";
            this.buttonCreateImage.Location = new System.Drawing.Point(420, 16);
            this.buttonCreateImage.Size = new System.Drawing.Size(130, 30);
            this.buttonCreateImage.Text = "Create image";
            this.buttonCreateImage.Click += new EventHandler(this.buttonWriteIso_Click);
            // groupBoxApplyStyle
            this.groupBoxApplyStyle.Controls.Add(this.labelStyle);
            this.groupBoxApplyStyle.Controls.Add(this.buttonApplyStyle);
            this.groupBoxApplyStyle.Location = new System.Drawing.Point(12, 200);
            this.groupBoxApplyStyle.Size = new System.Drawing.Size(560, 56);
            this.groupBoxApplyStyle.Text = "Style";
            this.labelStyle.Location = new System.Drawing.Point(10, 22);
            this.labelStyle.Size = new System.Drawing.Size(400, 20);
            this.labelStyle.Text = "Give the menus the background of the selected style.";
            this.buttonApplyStyle.Location = new System.Drawing.Point(420, 16);
            this.buttonApplyStyle.Size = new System.Drawing.Size(130, 30);
            this.buttonApplyStyle.Text = "Apply style";
            this.buttonApplyStyle.Click += new EventHandler(this.buttonApplyStyle_Click);
            // groupBoxExportWww
            this.groupBoxExportWww.Controls.Add(this.labelExportWww);
            this.groupBoxExportWww.Controls.Add(this.buttonExportWww);
            this.groupBoxExportWww.Location = new System.Drawing.Point(12, 262);
            this.groupBoxExportWww.Size = new System.Drawing.Size(560, 56);
            this.groupBoxExportWww.Text = "Web";
            this.labelExportWww.Location = new System.Drawing.Point(10, 22);
            this.labelExportWww.Size = new System.Drawing.Size(400, 20);
            this.labelExportWww.Text = "Export the recordings and menus as a web page.";
            this.buttonExportWww.Location = new System.Drawing.Point(420, 16);
            this.buttonExportWww.Size = new System.Drawing.Size(130, 30);
            this.buttonExportWww.Text = "Export www";
            this.buttonExportWww.Click += new EventHandler(this.buttonExportWWW_Click);
            // groupBoxSendEmail
            this.groupBoxSendEmail.Controls.Add(this.labelSend);
            this.groupBoxSendEmail.Controls.Add(this.buttonSendEmail);
            this.groupBoxSendEmail.Location = new System.Drawing.Point(12, 324);
            this.groupBoxSendEmail.Size = new System.Drawing.Size(560, 56);
            this.groupBoxSendEmail.Text = "E-mail";
            this.labelSend.Location = new System.Drawing.Point(10, 22);
            this.labelSend.Size = new System.Drawing.Size(400, 20);
            this.labelSend.Text = "Send the list of recordings by e-mail.";
            this.buttonSendEmail.Location = new System.Drawing.Point(420, 16);
            this.buttonSendEmail.Size = new System.Drawing.Size(130, 30);
            this.buttonSendEmail.Text = "Send e-mail";
            this.buttonSendEmail.Click += new EventHandler(this.buttonSendEmail_Click);
            // groupBoxCorrectMyProject
            this.groupBoxCorrectMyProject.Controls.Add(this.labelCorrect);
            this.groupBoxCorrectMyProject.Controls.Add(this.buttonFixProject);
            this.groupBoxCorrectMyProject.Location = new System.Drawing.Point(12, 386);
            this.groupBoxCorrectMyProject.Size = new System.Drawing.Size(560, 56);
            this.groupBoxCorrectMyProject.Text = "Correct my project";
            this.labelCorrect.Location = new System.Drawing.Point(10, 22);
            this.labelCorrect.Size = new System.Drawing.Size(400, 20);
            this.labelCorrect.Text = "Remove the recordings whose files are missing.";
            this.buttonFixProject.Location = new System.Drawing.Point(420, 16);
            this.buttonFixProject.Size = new System.Drawing.Size(130, 30);
            this.buttonFixProject.Text = "Correct";
            this.buttonFixProject.Click += new EventHandler(this.buttonFixProject_Click);
            // buttonAdvancedMenu
            this.buttonAdvancedMenu.Location = new System.Drawing.Point(432, 450);
            this.buttonAdvancedMenu.Size = new System.Drawing.Size(140, 30);
            this.buttonAdvancedMenu.Text = "Advanced menu...";
            this.buttonAdvancedMenu.Click += new EventHandler(this.buttonAdvancedMenu_Click);
            // groupBoxStatus
            this.groupBoxStatus.Controls.Add(this.statusLabel);
            this.groupBoxStatus.Controls.Add(this.statusText);
            this.groupBoxStatus.Controls.Add(this.labelErrorLog);
            this.groupBoxStatus.Controls.Add(this.buttonAbort);
            this.groupBoxStatus.Location = new System.Drawing.Point(12, 486);
            this.groupBoxStatus.Size = new System.Drawing.Size(560, 76);
            this.groupBoxStatus.Text = "Status";
            this.statusLabel.Location = new System.Drawing.Point(10, 22);
            this.statusLabel.Size = new System.Drawing.Size(50, 20);
            this.statusLabel.Text = "Status:";
            this.statusText.Location = new System.Drawing.Point(60, 22);
            this.statusText.Size = new System.Drawing.Size(400, 20);
            this.statusText.Text = "Ready";
            this.labelErrorLog.ForeColor = System.Drawing.Color.DarkRed;
            this.labelErrorLog.Location = new System.Drawing.Point(10, 46);
            this.labelErrorLog.Size = new System.Drawing.Size(450, 24);
            this.buttonAbort.Enabled = false;
            this.buttonAbort.Location = new System.Drawing.Point(470, 18);
            this.buttonAbort.Size = new System.Drawing.Size(80, 28);
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.Click += new EventHandler(this.buttonAbort_Click);
            // user study
            this.checkBoxUserStudy.Location = new System.Drawing.Point(12, 572);
            this.checkBoxUserStudy.Size = new System.Drawing.Size(20, 20);
            this.labelUserStudy.Location = new System.Drawing.Point(34, 574);
            this.labelUserStudy.Size = new System.Drawing.Size(240, 20);
            this.labelUserStudy.Text = "I take part in the user study:";
            this.linkLabelUserStudy.Location = new System.Drawing.Point(274, 574);
            this.linkLabelUserStudy.Size = new System.Drawing.Size(298, 20);
            this.linkLabelUserStudy.Text = "http://services.example/prog/userstudy/";
            this.linkLabelUserStudy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelUserStudy_LinkClicked);
            // pictureBox1
            this.pictureBox1.Location = new System.Drawing.Point(12, 450);
            this.pictureBox1.Size = new System.Drawing.Size(48, 30);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // finalizeFormTimer
            this.finalizeFormTimer.Interval = 250;
            this.finalizeFormTimer.Tick += new EventHandler(this.finalizeFormTimer_Tick);
            // FinalizeForm
            this.ClientSize = new System.Drawing.Size(584, 600);
            this.Controls.Add(this.groupBoxWriteDisc);
            this.Controls.Add(this.groupBoxWriteIso);
            this.Controls.Add(this.groupBoxApplyStyle);
            this.Controls.Add(this.groupBoxExportWww);
            this.Controls.Add(this.groupBoxSendEmail);
            this.Controls.Add(this.groupBoxCorrectMyProject);
            this.Controls.Add(this.buttonAdvancedMenu);
            this.Controls.Add(this.groupBoxStatus);
            this.Controls.Add(this.checkBoxUserStudy);
            this.Controls.Add(this.labelUserStudy);
            this.Controls.Add(this.linkLabelUserStudy);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FinalizeForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Finalize";
            this.Activated += new EventHandler(this.FinalizeForm_Activated);
            this.Closed += new EventHandler(this.FinalizeForm_Closed);
            this.groupBoxWriteDisc.ResumeLayout(false);
            this.groupBoxWriteIso.ResumeLayout(false);
            this.groupBoxApplyStyle.ResumeLayout(false);
            this.groupBoxExportWww.ResumeLayout(false);
            this.groupBoxSendEmail.ResumeLayout(false);
            this.groupBoxCorrectMyProject.ResumeLayout(false);
            this.groupBoxStatus.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FinalizeForm()
        {
            this.InitializeComponent();
            this.Handler = new CommandManager();
            // each disc type maps to one command, and each command to a format in StartSteps.
            this.Handler.Add(new Command("InternalAuthorDVD", new Command.ExecuteHandler(this.InternalAuthorDVD_Execute)));
            this.Handler.Add(new Command("InternalAuthorHD", new Command.ExecuteHandler(this.InternalAuthorHD_Execute)));
            this.Handler.Add(new Command("InternalAuthorAVCHD32", new Command.ExecuteHandler(this.InternalAuthorAVCHD32_Execute)));
            this.Handler.Add(new Command("InternalAuthorExpress", new Command.ExecuteHandler(this.InternalAuthorExpress_Execute)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // the setup runs once: it is skipped when the form is hidden and once a writer exists.
            if (!this.Visible || this._writerIf != null)
                return;
            AuthoringPreferences preferences = new AuthoringPreferences();
            // preference value 1 selects the other writer class; every other value selects
            // WriterInterfacePoint.
            if (preferences.WriterInterface == 1)
                this._writerIf = new WriterInterfaceImgBurnIntern();
            else
                this._writerIf = new WriterInterfacePoint();
            Project project = ProjectManager.Current;
            if (project != null && project.DiskMenus != null && project.DiskMenus.StartupMenu != null)
                this.pictureBox1.Image = project.DiskMenus.StartupMenu.PreviewImage;
            try
            {
                // a failed Setup or an empty device list leaves no device selected.
                List<string> devices = this._writerIf.Setup() ? this._writerIf.Devices : null;
                if (devices == null || devices.Count == 0)
                {
                    this.labelBurnerInfo.Text = "No burner found.";
                    return;
                }
                // the saved burner is kept if it is still present, otherwise the first one found
                // is used.
                this._writerIf.SelectedDevice = devices.Contains(preferences.WriterDevice) ? preferences.WriterDevice : devices[0];
                this.labelBurnerInfo.Text = "Burner: " + this._writerIf.SelectedDevice;
            }
            catch (Exception ex)
            {
                // errors from the writer are shown in the burner label.
                this.labelBurnerInfo.Text = ex.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinalizeForm_Closed(object sender, EventArgs e)
        {
            this.finalizeFormTimer.Stop();
            // a running job is aborted; the worker is a background thread, so it does not keep the
            // process alive.
            if (this.workThread != null && this.workThread.IsAlive)
                this.diskProject.Abort();
            // the burner is saved only when one was selected.
            if (this._writerIf != null && !string.IsNullOrEmpty(this._writerIf.SelectedDevice))
            {
                AuthoringPreferences preferences = new AuthoringPreferences();
                preferences.WriterDevice = this._writerIf.SelectedDevice;
                preferences.Save();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonWriteToDisk_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            if (project == null)
                return;
            if (this.checkBoxPreview1st.Checked && project.DiskMenus.StartupMenu != null)
            {
                DiskMenu menu = project.DiskMenus.StartupMenu;
                // the preview is modal, and any answer to the question other than Yes cancels
                // writing.
                using (PreviewMenu preview = new PreviewMenu(menu.XmlPath, menu.AspectRatio == AspectRatio.AR_16_9))
                    preview.ShowDialog(this);
                if (this.PreviewModeWarning() != DialogResult.Yes)
                    return;
            }
            // BD uses the HD command, AVCHD the AVCHD32 one, and any other type the DVD one.
            switch (project.DiscFromat)
            {
                case Project.DiscType.BD:
                    this.Handler.Execute("InternalAuthorHD");
                    break;
                case Project.DiscType.AVCHD:
                    this.Handler.Execute("InternalAuthorAVCHD32");
                    break;
                default:
                    this.Handler.Execute("InternalAuthorDVD");
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorExpress_Execute(HS.Gui.CommandManagement.Command cmd)
        {
            // express: the recordings as they are, no conversion and no shrinking
            this.StartSteps(DiskProject.Type.format2, Steps.Author | Steps.Write, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorHD_Execute(HS.Gui.CommandManagement.Command cmd)
        {
            // options true lets the convert checkbox add a Prepare step.
            this.StartSteps(DiskProject.Type.format4, Steps.Author | Steps.Write, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonWriteIso_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            if (project == null)
                return;
            // the same disc-type mapping as writing to disc, but with Image instead of Write, so
            // nothing is burned or ejected.
            DiskProject.Type format = project.DiscFromat == Project.DiscType.BD ? DiskProject.Type.format4
                : project.DiscFromat == Project.DiscType.AVCHD ? DiskProject.Type.format3 : DiskProject.Type.format2;
            this.StartSteps(format, Steps.Author | Steps.Image, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorAVCHD32_Execute(HS.Gui.CommandManagement.Command cmd)
        {
            this.StartSteps(DiskProject.Type.format3, Steps.Author | Steps.Write, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InternalAuthorDVD_Execute(HS.Gui.CommandManagement.Command cmd)
        {
            this.StartSteps(DiskProject.Type.format2, Steps.Author | Steps.Write, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonAdvancedMenu_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            // the project's own Menu is preferred, then the startup menu.
            DiskMenu menu = project == null ? null : project.Menu ?? project.DiskMenus.StartupMenu;
            if (menu == null)
                return;
            using (MenuView view = new MenuView(menu))
                view.ShowDialog(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult PreviewModeWarning()
        {
            return MessageBox.Show(this, "This was a preview of the menu. Write the disc now?", this.Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // nothing is running, so there is nothing to stop.
            if (this.diskProject == null || this.workThread == null || !this.workThread.IsAlive)
                return;
            // the button stays disabled until the next run.
            this.buttonAbort.Enabled = false;
            this.statusText.Text = "Aborting...";
            this.diskProject.Abort();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonApplyStyle_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            AuthoringPreferences preferences = new AuthoringPreferences();
            // missing preferences become empty strings, so Directory.Exists decides.
            string styleFolder = Path.Combine(preferences.StylesFolder ?? "", preferences.SelectedLayout ?? "");
            if (project == null || !Directory.Exists(styleFolder))
            {
                this.statusText.Text = "No style selected.";
                return;
            }
            // PNG files are preferred over JPG; the first file found is used.
            string[] images = Directory.GetFiles(styleFolder, "*.png");
            if (images.Length == 0)
                images = Directory.GetFiles(styleFolder, "*.jpg");
            if (images.Length == 0)
            {
                this.statusText.Text = "The style " + Path.GetFileName(styleFolder) + " has no background.";
                return;
            }
            foreach (DiskMenu menu in project.DiskMenus)
                menu.BackgroundImageFile = images[0];
            ProjectManager.Save();
            this.statusText.Text = "Style " + Path.GetFileName(styleFolder) + " applied.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonExportWWW_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            if (project == null)
                return;
            // the folder is named after the project and created if missing.
            string folder = Path.Combine(new AuthoringPreferences().OutputFolder, project.ValidName + "_www");
            Directory.CreateDirectory(folder);
            StringBuilder html = new StringBuilder();
            // all project text goes through Escape, so it is HTML-encoded.
            html.Append("<html><head><meta charset=\"utf-8\"><title>").Append(Escape(project.Name)).Append("</title></head><body>\n");
            html.Append("<h1>").Append(Escape(project.Name)).Append("</h1>\n");
            foreach (DiskMenu menu in project.DiskMenus)
            {
                html.Append("<h2>").Append(Escape(menu.Name)).Append("</h2>\n");
                if (!string.IsNullOrEmpty(menu.BackgroundImageFile) && File.Exists(menu.BackgroundImageFile))
                {
                    string image = menu.ValidName + Path.GetExtension(menu.BackgroundImageFile);
                    // each background is copied under its menu's name, overwriting an older copy.
                    File.Copy(menu.BackgroundImageFile, Path.Combine(folder, image), true);
                    html.Append("<img src=\"").Append(Uri.EscapeDataString(image)).Append("\">\n");
                }
            }
            html.Append("<ul>\n");
            foreach (VideoTrack track in project.VideoTracks)
                html.Append("<li><b>").Append(Escape(track.Title ?? track.Name)).Append("</b> ")
                    .Append(TimeSpan.FromMilliseconds(track.Duration).ToString(@"hh\:mm\:ss")).Append("<br>")
                    .Append(Escape(track.Description)).Append("</li>\n");
            html.Append("</ul>\n</body></html>\n");
            // an existing index.html is overwritten.
            File.WriteAllText(Path.Combine(folder, "index.html"), html.ToString());
            this.statusText.Text = "Exported to " + folder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonFixProject_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            if (project == null)
                return;
            List<VideoTrack> missing = new List<VideoTrack>();
            foreach (VideoTrack track in project.VideoTracks)
            {
                track.UpdateFileSize();
                // a track counts as missing when it is already flagged or any of its segment files
                // does not exist.
                foreach (string segment in track.FileSegments)
                    if (!File.Exists(segment))
                        track.IsSourceMissing = true;
                if (track.IsSourceMissing)
                    missing.Add(track);
            }
            // deletion waits until the walk over the tracks is done, so that list is not changed
            // while it is enumerated.
            foreach (VideoTrack track in missing)
                ProjectManager.DeleteVideoTrack(track);
            ProjectManager.Save();
            this.statusText.Text = missing.Count == 0 ? "The project is correct."
                : missing.Count + " recording(s) without their file removed.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSendEmail_Click(object sender, EventArgs e)
        {
            Project project = ProjectManager.Current;
            if (project == null)
                return;
            StringBuilder body = new StringBuilder();
            foreach (VideoTrack track in project.VideoTracks)
                body.Append(track.Title ?? track.Name).Append("\r\n");
            // subject and body are URI-escaped into a mailto link, which the system's mail handler
            // opens.
            string mailto = "mailto:?subject=" + Uri.EscapeDataString(project.Name) + "&body=" + Uri.EscapeDataString(body.ToString());
            try
            {
                Process.Start(mailto);
            }
            catch (Exception ex)
            {
                this.labelErrorLog.Text = ex.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessKeyPreview(ref Message m)
        {
            const int WM_KEYDOWN = 0x100;
            // Escape while a job runs acts as Abort and is consumed; all other keys pass on.
            if (m.Msg == WM_KEYDOWN && (Keys)(int)m.WParam == Keys.Escape && this.workThread != null && this.workThread.IsAlive)
            {
                this.buttonAbort_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabelUserStudy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // following the link also ticks the study checkbox.
            this.checkBoxUserStudy.Checked = true;
            try
            {
                Process.Start(this.linkLabelUserStudy.Text);
                this.linkLabelUserStudy.LinkVisited = true;
            }
            catch (Exception ex)
            {
                this.labelErrorLog.Text = ex.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinalizeForm_Activated(object sender, EventArgs e)
        {
            // the disc may have changed while the window was in the background
            if (this._writerIf == null || string.IsNullOrEmpty(this._writerIf.SelectedDevice) || (this.workThread != null && this.workThread.IsAlive))
                return;
            try
            {
                // the media state is appended to the burner name; no query is made while a job
                // runs.
                MediaInfo media = this._writerIf.GetMediaInfo();
                this.labelBurnerInfo.Text = "Burner: " + this._writerIf.SelectedDevice + (media == null ? "" : "  " + media);
            }
            catch (Exception ex)
            {
                this.labelBurnerInfo.Text = ex.Message;
            }
        }

        /// <summary>
        /// Authors the current project through DiskProject's steps in the background; the timer shows the progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartSteps(DiskProject.Type format, Steps steps, bool options)
        {
            Project project = ProjectManager.Current;
            // one run at a time, and only once a writer exists.
            if (project == null || this._writerIf == null || (this.workThread != null && this.workThread.IsAlive))
                return;
            // options gates the convert checkbox and shrinking, so the express command never adds
            // them.
            if (options && this.checkBoxConvert1st.Checked)
                steps |= Steps.Prepare;
            // shrinking applies only to format2.
            if (options && project.UseCompress && format == DiskProject.Type.format2)
                steps |= Steps.Shrink;
            // when the project asks for it, writing goes through an image as well.
            if ((steps & Steps.Write) != 0 && project.WriteImage)
                steps |= Steps.Image;
            AuthoringPreferences preferences = new AuthoringPreferences();
            this.diskProject = new DiskProject(project, preferences.OutputFolder, preferences.TemporaryFolder, format);
            this._writerIf.DiskProject = this.diskProject;
            this.ejectAfterWrite = (steps & Steps.Write) != 0 && this.checkBoxAutoEject.Checked;
            this.labelErrorLog.Text = "";
            this.errorText = null;
            // the log length is taken before the run starts.
            this.logStart = File.Exists(LogWriter.LogFile) ? new FileInfo(LogWriter.LogFile).Length : 0;
            this.SetRunning(true);
            // the window handle is read here on the UI thread, and the worker receives only its
            // value.
            IntPtr progressHandle = this.Handle;
            // the worker keeps its own reference, even if the field is replaced later.
            DiskProject running = this.diskProject;
            this.workThread = new Thread(delegate ()
            {
                try
                {
                    this.succeeded = running.Run(steps, this._writerIf, progressHandle);
                }
                catch (Exception ex)
                {
                    this.succeeded = false;
                    this.errorText = ex.Message;
                }
            });
            // a background thread does not keep the process alive.
            this.workThread.IsBackground = true;
            this.workThread.Start();
            this.finalizeFormTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void finalizeFormTimer_Tick(object sender, EventArgs e)
        {
            // while running, only the status text is updated.
            if (this.workThread.IsAlive)
            {
                this.statusText.Text = this.diskProject.StatusText;
                return;
            }
            this.finalizeFormTimer.Stop();
            this.SetRunning(false);
            // an exception message takes precedence; otherwise a failed run shows the log bytes
            // added since logStart. For example, a log of 1,000 bytes at the start and 1,240 now
            // shows the last 240 bytes as UTF-8.
            if (this.errorText != null)
                this.labelErrorLog.Text = this.errorText;
            else if (!this.succeeded && File.Exists(LogWriter.LogFile))
            {
                // the writer's own messages of this run, from its log
                byte[] log = File.ReadAllBytes(LogWriter.LogFile);
                this.labelErrorLog.Text = log.Length > this.logStart ? Encoding.UTF8.GetString(log, (int)this.logStart, log.Length - (int)this.logStart).Trim() : "";
            }
            // ejecting happens only after a successful write with the checkbox ticked and
            // WriterInterfacePoint in use; Eject reports whether the tray opened.
            bool ejected = this.succeeded && this.ejectAfterWrite && this._writerIf is WriterInterfacePoint
                && ((WriterInterfacePoint)this._writerIf).Eject();
            // a run that ended in the Image step reports the image name; any other successful run
            // reports the burner.
            if (this.succeeded && this.diskProject.CurrentStep == Steps.Image)
                this.statusText.Text = "Done: image " + this.diskProject.isoName;
            else if (this.succeeded)
                this.statusText.Text = "Done: written to " + this._writerIf.SelectedDevice + (ejected ? ", disc ejected." : "");
            else if (this.diskProject.Aborted)
                this.statusText.Text = "Aborted.";
            else
                this.statusText.Text = this.diskProject.CurrentStep + " failed.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetRunning(bool running)
        {
            // Abort is enabled only while running, and the buttons that start work only while
            // idle.
            this.buttonAbort.Enabled = running;
            this.buttonWriteDisc.Enabled = !running;
            this.buttonCreateImage.Enabled = !running;
            this.buttonApplyStyle.Enabled = !running;
            this.buttonExportWww.Enabled = !running;
            this.buttonFixProject.Enabled = !running;
            this.buttonAdvancedMenu.Enabled = !running;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Escape(string text)
        {
            // null becomes an empty string.
            return System.Net.WebUtility.HtmlEncode(text ?? "");
        }
    }
}
