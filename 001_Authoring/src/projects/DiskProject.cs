using System.Xml.XPath;
using System.Windows.Forms;
using DrvBasics;
using DVDAuthorGUI;
using System.Drawing;

namespace TORBENIX.Authoring
{
    public enum Steps
    {
        Prepare = 0x1,
        Author = 0x2,
        Write = 0x4,
        FAT32 = 0x8,
        Shrink = 0x10,
        Image = 0x20
    }
} // eof namespace
