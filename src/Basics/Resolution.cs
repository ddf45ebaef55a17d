/*
 * Width and height of a picture, serialized as two XML attributes and printed as width x height.
 */
using System.Xml.Serialization;

namespace TORBENIX.Basics
{
    /// <summary>
    /// The picture size of a video stream in pixels.
    /// </summary>
    public struct Resolution
    {
        private int width;
        private int height;

        public Resolution(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        [XmlAttribute]
        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        [XmlAttribute]
        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public override string ToString()
        {
            // e.g. 720 and 576 give "720x576".
            return this.width + "x" + this.height;
        }
    }
}
