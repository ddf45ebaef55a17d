/*
 * a dialog for the title, subtitle, description and picture of a VideoTrack, which must be
 * assigned before the form is shown. OnShown fills the fields with control codes stripped and
 * takes the cover from the first cover element in the project's menus that links to this recording
 * and has an existing file. The picture box shows the cover when there is one, else the snapshot.
 * OK writes the texts and snapshot back to the track and gives every linking cover element the
 * current cover file (null after deleting it); Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Image = System.Drawing.Image;

namespace TORBENIX.Authoring
{
    public class RecordingInfoForm : Form
    {
        private IContainer components;
        private Button cancelButton;
        private Button okButton;
        private PictureBox coverPictureBox;
        private Label titleLabel;
        private Label subtitleLabel;
        private Label descriptionLabel;
        private TextBox titleTextBox;
        private TextBox subtitleTextBox;
        private TextBox descriptionTextBox;
        private Button snapshotButton;
        private Button coverButton;
        private Button deleteCoverButton;
        private VideoTrack _videoTrack;
        /// <summary>
        /// picture of the recording, written to the track's PreviewImage on OK.
        /// </summary>
        private Image _snapshot;
        /// <summary>
        /// cover shown in preference to the snapshot.
        /// </summary>
        private Image _cover;
        /// <summary>
        /// path written to the linking cover elements on OK; null after the cover is deleted.
        /// </summary>
        private string _coverFile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.titleLabel = new Label();
            this.subtitleLabel = new Label();
            this.descriptionLabel = new Label();
            this.titleTextBox = new TextBox();
            this.subtitleTextBox = new TextBox();
            this.descriptionTextBox = new TextBox();
            this.coverPictureBox = new PictureBox();
            this.snapshotButton = new Button();
            this.coverButton = new Button();
            this.deleteCoverButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((ISupportInitialize)this.coverPictureBox).BeginInit();
            this.SuspendLayout();

            this.titleLabel.Text = "Title:";
            this.titleLabel.SetBounds(12, 15, 90, 20);
            this.titleTextBox.SetBounds(105, 12, 300, 22);
            this.subtitleLabel.Text = "Subtitle:";
            this.subtitleLabel.SetBounds(12, 45, 90, 20);
            this.subtitleTextBox.SetBounds(105, 42, 300, 22);
            this.descriptionLabel.Text = "Description:";
            this.descriptionLabel.SetBounds(12, 75, 90, 20);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.ScrollBars = ScrollBars.Vertical;
            this.descriptionTextBox.SetBounds(105, 72, 300, 200);

            this.coverPictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.coverPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.coverPictureBox.SetBounds(420, 12, 200, 150);
            this.snapshotButton.Text = "Snapshot";
            this.snapshotButton.SetBounds(420, 170, 200, 27);
            this.snapshotButton.Click += new EventHandler(this.snapshotButton_Click);
            this.coverButton.Text = "Cover from file...";
            this.coverButton.SetBounds(420, 205, 200, 27);
            this.coverButton.Click += new EventHandler(this.coverButton_Click);
            this.deleteCoverButton.Text = "Delete cover";
            this.deleteCoverButton.SetBounds(420, 240, 200, 27);
            this.deleteCoverButton.Click += new EventHandler(this.deleteCoverButton_Click);

            this.okButton.Text = "OK";
            this.okButton.SetBounds(440, 285, 85, 27);
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.SetBounds(535, 285, 85, 27);
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(634, 324);
            this.Controls.AddRange(new Control[] { this.titleLabel, this.titleTextBox, this.subtitleLabel, this.subtitleTextBox,
                this.descriptionLabel, this.descriptionTextBox, this.coverPictureBox, this.snapshotButton, this.coverButton,
                this.deleteCoverButton, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Recording info";
            ((ISupportInitialize)this.coverPictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingInfoForm()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DecodeString(string source)
        {
            // text of a recording (EPG data): DVB line breaks (0x8A) and \n become lines of the text box,
            // emphasis and character table codes are dropped
            if (source == null)
                return string.Empty;
            StringBuilder result = new StringBuilder();
            // other characters below a space are dropped except tab, so "A\r\nB" gives "A", one
            // line break, then "B".
            foreach (char c in source)
            {
                if (c == '\u008A' || c == '\n')
                    result.Append(Environment.NewLine);
                else if (c >= ' ' && c != '\u0086' && c != '\u0087' || c == '\t')
                    result.Append(c);
            }
            return result.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectCover()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff";
                // a cancelled dialog keeps the current cover.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this.ApplyNewCover(dialog.FileName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteCover()
        {
            this._cover = null;
            this._coverFile = null;
            // with no cover left, the snapshot is shown again, and OK will clear the file of the
            // linking cover elements.
            this.coverPictureBox.Image = this._snapshot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // without a track there is nothing to fill in.
            if (this._videoTrack == null)
                return;
            this.titleTextBox.Text = this.DecodeString(this._videoTrack.Title);
            this.subtitleTextBox.Text = this.DecodeString(this._videoTrack.Subtitle);
            this.descriptionTextBox.Text = this.DecodeString(this._videoTrack.Description);
            this._snapshot = this._videoTrack.PreviewImage;
            // the cover is the one the project's cover elements show for this recording
            List<CoverElement> covers = this.GetCoverElements();
            // the first linking cover element with an existing file gives the cover.
            foreach (CoverElement cover in covers)
                if (!string.IsNullOrEmpty(cover.ImageFile) && File.Exists(cover.ImageFile))
                {
                    this.ApplyNewCover(cover.ImageFile);
                    break;
                }
            // without a linking cover element, a cover could not be saved anywhere, so both cover
            // buttons are disabled.
            this.coverButton.Enabled = this.deleteCoverButton.Enabled = covers.Count > 0;
            this.coverPictureBox.Image = this._cover ?? this._snapshot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void okButton_Click(object sender, EventArgs e)
        {
            this._videoTrack.Title = this.titleTextBox.Text;
            this._videoTrack.Subtitle = this.subtitleTextBox.Text;
            this._videoTrack.Description = this.descriptionTextBox.Text;
            this._videoTrack.PreviewImage = this._snapshot;
            // every linking element gets the same file.
            foreach (CoverElement cover in this.GetCoverElements())
                cover.ImageFile = this._coverFile;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public VideoTrack VideoTrack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._videoTrack;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._videoTrack = value;
            }
        }

        public Image CurrentSnapshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._snapshot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // goes through UpdateSnapshot so the picture box follows.
                this.UpdateSnapshot(value);
            }
        }

        public Image CurrentCover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._cover;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // only the shown image changes; _coverFile stays as it was.
                this._cover = value;
                this.coverPictureBox.Image = this._cover ?? this._snapshot;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void snapshotButton_Click(object sender, EventArgs e)
        {
            // the picture of the recording at the current position: the image of the chapter there
            string snapshotFile = null;
            Timestamp position = Context.Position;
            foreach (Chapter chapter in this._videoTrack.ChapterList)
            {
                if (string.IsNullOrEmpty(chapter.ImageFilename) || !File.Exists(chapter.ImageFilename))
                    continue;
                // walks the chapters in list order, keeping the last one with an existing image
                // until one starts after the position; the first usable image is always taken. For
                // example, with chapters starting at 0, 10 and 20 minutes and the position at 15,
                // the 10-minute chapter's image is used.
                if (snapshotFile != null && position != null && chapter.StartTime != null && chapter.StartTime > position)
                    break;
                snapshotFile = chapter.ImageFilename;
            }
            if (snapshotFile != null)
                using (Image snapshot = Image.FromFile(snapshotFile))
                    this.UpdateSnapshot(new Bitmap(snapshot));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void coverButton_Click(object sender, EventArgs e)
        {
            this.SelectCover();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void deleteCoverButton_Click(object sender, EventArgs e)
        {
            this.DeleteCover();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyNewCover(string filename)
        {
            // the file is copied into a Bitmap so it is not kept open.
            using (Image image = Image.FromFile(filename))
                this._cover = new Bitmap(image);
            this._coverFile = filename;
            this.coverPictureBox.Image = this._cover;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSnapshot(Image newSnapshot)
        {
            this._snapshot = newSnapshot;
            this.coverPictureBox.Image = this._cover ?? this._snapshot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // the cover elements of the project's menus that link to this recording's title
        private List<CoverElement> GetCoverElements()
        {
            List<CoverElement> result = new List<CoverElement>();
            Project project = ProjectManager.Current;
            if (project == null || project.DiskMenus == null || project.VideoTracks == null)
                return result;
            // the title number is the track's zero-based index in the project's VideoTracks.
            int title = project.VideoTracks.IndexOf(this._videoTrack);
            foreach (DiskMenu menu in project.DiskMenus)
                if (menu.Elements != null)
                    foreach (Element element in menu.Elements)
                        if (element is CoverElement && ((CoverElement)element).Link != null
                            && ((CoverElement)element).Link.Type == LinkType.Title && ((CoverElement)element).Link.Target == title)
                            result.Add((CoverElement)element);
            return result;
        }
    }
}
