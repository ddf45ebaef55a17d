/*
 * Defines disc-menu choices for link targets, image aspect ratios and image stretch modes.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace TORBENIX.Projects.DiskMenus
{
    [TypeConverter(typeof(EnumConverter))]
    public enum LinkType
    {
        Empty,
        Title,
        Menu
    }

    public enum ImageAspectRatio { AR_Square, AR_4_3, AR_16_9 };
    public enum ImageStretchMode { Stretch, FitAll, FillBounds };
    
}
