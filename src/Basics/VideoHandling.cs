using System.Drawing;

namespace TORBENIX.Basics
{
    /// <summary>
    /// Sizes of the disc menus: a menu is 576 lines high, its width in square pixels follows its aspect ratio.
    /// </summary>
    public static class VideoHandling
    {
        public const int MenuHeight = 576;

        /// <summary>
        /// The width of a menu of the given aspect ratio (4:3 unless 16:9).
        /// </summary>
        public static int GetMenuWidth(AspectRatio ratio)
        {
            if (ratio == AspectRatio.AR_16_9)
                return MenuHeight * 16 / 9;
            // 576 * 4 / 3 = 768.
            return MenuHeight * 4 / 3;
        }

        /// <summary>
        /// The aspect ratio of a menu of the given size: 16:9 when it is nearer to 16:9 than to 4:3.
        /// </summary>
        public static AspectRatio GetMenuRatio(Size size)
        {
            int height = size.Height > 0 ? size.Height : MenuHeight;
            // The threshold 14/9 lies between 12/9 (4:3) and 16/9. At height 576, a width of 896
            // gives 8064 >= 8064, so the result is 16:9.
            if (size.Width * 9 >= height * 14)
                return AspectRatio.AR_16_9;
            return AspectRatio.AR_4_3;
        }
    }
}
