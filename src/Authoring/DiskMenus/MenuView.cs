/*
 * Window of the menu editor, with a MenuEditorControl filling the space, a property grid on the
 * right and a tool strip. The tool buttons switch the editor between selecting, placing a new
 * element and ordering buttons, and CheckTool marks the active one. The grid combo box feeds the
 * editor's Grid. The property grid follows the editor's selection through SelectedElementChanged,
 * and its edits repaint the editor. The editor is given this form and can call UpdateTools to show
 * select mode again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORBENIX.Basics;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Authoring.DiskMenus
{
    /// <summary>
    /// The window of the menu editor: the editor control and a property grid for the selected element.
    /// </summary>
    public class MenuView : Form
    {
        private DiskMenu menu;
        private MenuEditorControl editor;
        private PropertyGrid propertyGrid;
        private ToolStrip toolStrip;
        private ToolStripButton selectButton;
        private ToolStripButton textButton;
        private ToolStripButton imageButton;
        private ToolStripButton coverButton;
        private ToolStripButton orderButton;
        private ToolStripButton saveButton;
        private ToolStripComboBox gridComboBox;

        public MenuView(DiskMenu menu)
        {
            this.InitializeComponent();
            this.menu = menu;
            this.Text = "Menu - " + menu.Name;
            // A 16:9 menu gets an editing area 432 high, any other VideoHandling.MenuHeight. The
            // width is 768 in both cases. The property grid's width and the tool strip's height
            // are added so the editor keeps that area.
            int height = menu.AspectRatio == AspectRatio.AR_16_9 ? 432 : VideoHandling.MenuHeight;
            this.ClientSize = new Size(768 + this.propertyGrid.Width, height + this.toolStrip.Height);
            this.editor.Menu = menu;
            this.gridComboBox.Text = this.editor.Grid.ToString();
            // Opens in select mode.
            this.UpdateTools();
        }

        /// <summary>
        /// Docked controls lay out from the last added to the first, so the editor, added first
        /// with Fill, gets only the space left by the property grid and tool strip. Grid text that
        /// is not a number is ignored and leaves Grid unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.editor = new MenuEditorControl(this);
            this.propertyGrid = new PropertyGrid();
            this.toolStrip = new ToolStrip();
            this.selectButton = new ToolStripButton("Select");
            this.textButton = new ToolStripButton("Text");
            this.imageButton = new ToolStripButton("Image");
            this.coverButton = new ToolStripButton("Cover");
            this.orderButton = new ToolStripButton("Button order");
            this.saveButton = new ToolStripButton("Save");
            this.gridComboBox = new ToolStripComboBox();
            this.SuspendLayout();

            this.gridComboBox.Items.AddRange(new object[] { "1", "4", "8", "16", "32" });
            this.gridComboBox.ToolTipText = "Grid";
            this.gridComboBox.TextChanged += (s, e) => { int grid; if (int.TryParse(this.gridComboBox.Text, out grid)) this.editor.Grid = grid; };
            this.selectButton.Click += (s, e) => { this.editor.StopOrderElements(); this.editor.StopPlaceNewElement(); };
            this.textButton.Click += (s, e) => this.StartPlace(this.textButton, typeof(TextElement), false);
            this.imageButton.Click += (s, e) => this.StartPlace(this.imageButton, typeof(ImageElement), true);
            this.coverButton.Click += (s, e) => this.StartPlace(this.coverButton, typeof(CoverElement), true);
            this.orderButton.Click += (s, e) => { this.CheckTool(this.orderButton); this.editor.StartOrderElements(); };
            this.saveButton.Click += (s, e) => this.menu.Save();
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.selectButton, this.textButton, this.imageButton, this.coverButton,
                this.orderButton, new ToolStripSeparator(), new ToolStripLabel("Grid"), this.gridComboBox, new ToolStripSeparator(), this.saveButton });

            this.propertyGrid.Dock = DockStyle.Right;
            this.propertyGrid.Width = 300;
            this.propertyGrid.PropertyValueChanged += (s, e) => this.editor.Refresh();

            this.editor.Dock = DockStyle.Fill;
            this.editor.SelectedElementChanged += new EventHandler(this.editor_SelectedElementChanged);

            this.Controls.Add(this.editor);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.toolStrip);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MenuEditorControl Editor
        {
            get { return this.editor; }
        }

        // the property grid shows the selected element(s), or the menu itself when nothing is selected
        private void editor_SelectedElementChanged(object sender, EventArgs e)
        {
            object selected = this.editor.SelectedElement;
            // A multiple selection arrives as an object array and needs SelectedObjects.
            if (selected is object[])
                this.propertyGrid.SelectedObjects = (object[])selected;
            else
                this.propertyGrid.SelectedObject = selected ?? this.menu;
            this.propertyGrid.Refresh();
        }

        private void StartPlace(ToolStripButton button, Type elementType, bool askImage)
        {
            // Image and cover elements first ask for a file. Cancelling returns before any tool is
            // checked, so the editor's mode stays as it was.
            if (askImage)
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff";
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    // Stored before placing starts, for the element about to be placed.
                    this.editor.NewButtonImageFile = dialog.FileName;
                }
            this.CheckTool(button);
            this.editor.StartPlaceNewElement(elementType);
        }

        /// <summary>
        /// Shows the editor's mode on the tool buttons again after placing or ordering ended.
        /// </summary>
        internal void UpdateTools()
        {
            this.CheckTool(this.selectButton);
        }

        private void CheckTool(ToolStripButton tool)
        {
            // Only buttons change state, so exactly the given tool ends up checked.
            foreach (ToolStripItem item in this.toolStrip.Items)
                if (item is ToolStripButton)
                    ((ToolStripButton)item).Checked = item == tool;
        }
    }
}
