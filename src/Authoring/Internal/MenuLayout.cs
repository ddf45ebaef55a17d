/*
 * renders a DiskMenu with GDI+: the background stretched over black at the layout size, then the
 * elements in list order, drawn as text, image and button highlights. The size and background are
 * taken from the menu whenever Menu is assigned, so callers reassign it to pick up changes. Render
 * produces a standalone bitmap of the menu size, while DrawBackground and DrawElement draw into a
 * caller's Graphics, which may be scaled. A per-element integer mode, kept here and not in the
 * menu, makes buttons draw highlighted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using TORBENIX.Basics;
using TORBENIX.Projects.DiskMenus;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace TORBENIX.Authoring.Internal
{
    internal class MenuLayout
    {
        private DiskMenu menu;
        private Image backgroundImage;
        private Size size;
        /// <summary>
        /// elements without an entry have mode 0; only nonzero modes are stored.
        /// </summary>
        private Dictionary<Element, int> modes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuLayout()
        {
            this.modes = new Dictionary<Element, int>();
            // default size until a menu with a positive size is assigned.
            this.size = new Size(720, VideoHandling.MenuHeight);
        }

        /// <summary>
        /// The menu to render; its size and background image are taken over.
        /// </summary>
        public DiskMenu Menu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.menu; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.menu = value;
                // the old background is dropped before the new menu's is looked up.
                this.backgroundImage = null;
                if (value == null)
                    return;
                // a menu without a positive size keeps whatever size the layout had before.
                if (value.Size.Width > 0 && value.Size.Height > 0)
                    this.size = value.Size;
                this.backgroundImage = value.BackgroundImage;
                // without an image on the menu, the file is loaded and copied into a new Bitmap,
                // so the file is not kept open by GDI+.
                if (this.backgroundImage == null && value.BackgroundImageFile != null && File.Exists(value.BackgroundImageFile))
                    using (Image file = Image.FromFile(value.BackgroundImageFile))
                        this.backgroundImage = new Bitmap(file);
            }
        }

        public Size Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.size; }
        }

        /// <summary>
        /// Mode of an element: 0 normal, 1 highlighted (focus colour, inverted text).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMode(Element element, int mode)
        {
            if (mode == 0)
                this.modes.Remove(element);
            else
                this.modes[element] = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMode(Element element)
        {
            int mode;
            return this.modes.TryGetValue(element, out mode) ? mode : 0;
        }

        /// <summary>
        /// Renders the whole menu (background and every element) into a new bitmap of the menu's size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image Render()
        {
            // the caller owns the returned bitmap.
            Bitmap result = new Bitmap(this.size.Width, this.size.Height);
            using (Graphics g = Graphics.FromImage(result))
            {
                this.DrawBackground(g);
                if (this.menu != null && this.menu.Elements != null)
                    foreach (Element element in this.menu.Elements)
                        this.DrawElement(g, element);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawBackground(Graphics g)
        {
            Rectangle all = new Rectangle(Point.Empty, this.size);
            // black shows wherever the background is missing or transparent; the image is
            // stretched to the full size whatever its aspect.
            g.FillRectangle(Brushes.Black, all);
            if (this.backgroundImage != null)
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(this.backgroundImage, all);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawElement(Graphics g, Element element)
        {
            bool highlight = this.GetMode(element) != 0;
            Rectangle bounds = element.Bounds;
            // text and image elements have their own drawing; other element types only get the
            // highlight frame.
            if (element is TextElement)
                this.DrawText(g, (TextElement)element, highlight);
            else if (element is ImageElement)
                this.DrawImage(g, (ImageElement)element);
            // a highlighted button gets a 3-pixel focus frame inset inside its bounds, unless it
            // is a text element that shows its highlight by inverting colours instead.
            if (highlight && element is ButtonElement && !(element is TextElement && ((TextElement)element).InvertHighlight))
                using (Pen pen = new Pen(this.FocusColor, 3))
                    g.DrawRectangle(pen, bounds.X + 1, bounds.Y + 1, bounds.Width - 3, bounds.Height - 3);
        }

        // the colour of the focused button's frame; yellow while the menu sets none
        private Color FocusColor
        {
            // a colour with alpha 0 counts as not set.
            get { return this.menu != null && this.menu.FocusColor.A != 0 ? this.menu.FocusColor : Color.Yellow; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawText(Graphics g, TextElement element, bool highlight)
        {
            Color textColor = element.TextColor;
            Color backColor = element.BackColor;
            if (highlight && element.InvertHighlight)
            {
                // inverting swaps the colours: the text takes the background colour (black if
                // transparent) and the background takes the text colour (the focus colour if
                // transparent).
                textColor = element.BackColor.A == 0 ? Color.Black : element.BackColor;
                backColor = element.TextColor.A == 0 ? this.FocusColor : element.TextColor;
            }
            RectangleF bounds = element.Bounds;
            // a transparent background is not filled.
            if (backColor.A != 0)
                using (Brush brush = new SolidBrush(backColor))
                    g.FillRectangle(brush, bounds);
            // without text or font, only the background is drawn.
            if (string.IsNullOrEmpty(element.Text) || element.Font == null)
                return;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = element.Alignment;
                format.LineAlignment = StringAlignment.Center;
                // the glow draws the text at every offset within a radius of 3 except the centre,
                // 28 positions in all, with alpha capped at 96; the shadow and then the real text
                // are drawn over it.
                if (element.Glow)
                    using (Brush glow = new SolidBrush(Color.FromArgb(Math.Min((int)element.GlowColor.A, 96), element.GlowColor)))
                        for (int dx = -3; dx <= 3; dx++)
                            for (int dy = -3; dy <= 3; dy++)
                                if (dx * dx + dy * dy <= 9 && (dx != 0 || dy != 0))
                                    g.DrawString(element.Text, element.Font, glow, new RectangleF(bounds.X + dx, bounds.Y + dy, bounds.Width, bounds.Height), format);
                if (element.Shadow)
                    using (Brush shadow = new SolidBrush(Color.FromArgb(160, Color.Black)))
                        g.DrawString(element.Text, element.Font, shadow, new RectangleF(bounds.X + 2, bounds.Y + 2, bounds.Width, bounds.Height), format);
                using (Brush brush = new SolidBrush(textColor))
                    g.DrawString(element.Text, element.Font, brush, bounds, format);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawImage(Graphics g, ImageElement element)
        {
            Image image = element.Image;
            Rectangle bounds = element.Bounds;
            if (image == null || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            Rectangle target = bounds;
            // Stretch fills the bounds; the other modes keep an aspect ratio taken from the
            // element's setting or from the image itself.
            if (element.StretchMode != ImageStretchMode.Stretch)
            {
                double ratio = element.AspectRatio == ImageAspectRatio.AR_4_3 ? 4.0 / 3.0
                    : element.AspectRatio == ImageAspectRatio.AR_16_9 ? 16.0 / 9.0
                    : (double)image.Width / image.Height;
                // fitWidth is chosen when the bounds are narrower than the ratio, and FillBounds
                // flips it to cover the bounds. For example, 200x200 bounds at 16:9 fit to 200x112
                // (112.5 rounded to even), centred 44 down; FillBounds gives 356x200, starting 78
                // to the left.
                bool fitWidth = (double)bounds.Width / bounds.Height < ratio;
                if (element.StretchMode == ImageStretchMode.FillBounds)
                    fitWidth = !fitWidth;
                Size s = fitWidth ? new Size(bounds.Width, (int)Math.Round(bounds.Width / ratio))
                    : new Size((int)Math.Round(bounds.Height * ratio), bounds.Height);
                target = new Rectangle(bounds.X + (bounds.Width - s.Width) / 2, bounds.Y + (bounds.Height - s.Height) / 2, s.Width, s.Height);
            }
            if (element is CoverElement && ((CoverElement)element).ShadowColor.A != 0)
            {
                // the shadow covers the visible part of the picture, offset by a fortieth of the
                // width but at least 2; for example, 200 wide gives 5.
                Rectangle shadow = Rectangle.Intersect(target, bounds);
                shadow.Offset(Math.Max(2, bounds.Width / 40), Math.Max(2, bounds.Width / 40));
                using (Brush brush = new SolidBrush(((CoverElement)element).ShadowColor))
                    g.FillRectangle(brush, shadow);
            }
            // the clip cuts off images larger than the bounds, and Save/Restore keeps the clip and
            // interpolation from affecting later elements.
            GraphicsState state = g.Save();
            g.SetClip(bounds, CombineMode.Intersect);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, target);
            g.Restore(state);
        }
    }
}
