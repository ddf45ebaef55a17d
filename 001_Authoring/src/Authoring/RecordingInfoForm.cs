using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Projects;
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
        private Image _snapshot;
        private Image _cover;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingInfoForm()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DecodeString(string source)
        {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectCover()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteCover()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void okButton_Click(object sender, EventArgs e)
        {
        }

        public VideoTrack VideoTrack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(VideoTrack);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Image CurrentSnapshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Image);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Image CurrentCover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Image);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void snapshotButton_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void coverButton_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void deleteCoverButton_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyNewCover(string filename)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSnapshot(Image newSnapshot)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cancelButton_Click(object sender, EventArgs e)
        {
        }
    }
}
