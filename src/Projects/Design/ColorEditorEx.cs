/*
 * Gives a PropertyGrid a modal Color editor: EditValue opens the full colour dialog preset with
 * the current colour, and PaintValue draws a swatch of the value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace TORBENIX.Projects.Design
{
    /// <summary>
    /// Edits a Color property in a PropertyGrid with the full colour dialog; the alpha of the colour is kept.
    /// </summary>
    public class ColorEditorEx : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Color color = value is Color ? (Color)value : Color.Empty;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                dialog.AnyColor = true;
                dialog.Color = color;
                // Cancelling the dialog returns the old value unchanged.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;
                // The dialog returns opaque colours, so the old alpha is put back; an empty or
                // non-Color value gets 255. For example, red with alpha 128 becomes blue with
                // alpha 128 when blue is picked.
                return Color.FromArgb(color.IsEmpty ? 255 : color.A, dialog.Color);
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value is Color)
                using (SolidBrush brush = new SolidBrush((Color)e.Value))
                    e.Graphics.FillRectangle(brush, e.Bounds);
        }
    }
}
