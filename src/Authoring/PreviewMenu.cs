/*
 * a window that shows a menu file rendered once through MenuLayout, stretched to a 4:3 or 16:9
 * width at menu height. A click on the picture or Escape closes it, and the rendered bitmap is
 * disposed with the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Authoring.Internal;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Authoring
{
    public class PreviewMenu : Form
    {
        private IContainer components;
        private string filename;
        private bool widescreen;
        private PictureBox pictureBox;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            if (disposing && this.pictureBox.Image != null)
                this.pictureBox.Image.Dispose();
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pictureBox = new PictureBox();
            ((ISupportInitialize)this.pictureBox).BeginInit();
            this.SuspendLayout();
            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox.BackColor = Color.Black;
            this.pictureBox.Click += (sender, e) => this.Instance_FinalExit();
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.KeyPreview = true;
            this.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Escape) this.Instance_FinalExit(); };
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Menu preview";
            ((ISupportInitialize)this.pictureBox).EndInit();
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreviewMenu(string filename, bool widescreen)
        {
            this.InitializeComponent();
            this.filename = filename;
            this.widescreen = widescreen;
            // the menu file as the disc shows it: 4:3 or 16:9 on the screen, whatever the menu's own size
            DiskMenu menu = DiskMenu.Load(Path.GetFileName(Path.GetDirectoryName(filename)), filename);
            MenuLayout layout = new MenuLayout();
            layout.Menu = menu;
            this.pictureBox.Image = layout.Render();
            // if MenuHeight were 576, this would give 1024x576 (16:9) or 768x576 (4:3), with the
            // picture stretched to fill.
            this.ClientSize = new Size(this.widescreen ? 1024 : 768, TORBENIX.Basics.VideoHandling.MenuHeight);
            this.Text = "Menu preview - " + menu.Name + (this.widescreen ? " (16:9)" : " (4:3)");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Instance_FinalExit()
        {
            this.Close();
        }
    }
}
