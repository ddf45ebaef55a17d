/*
 * Shared enumerations: numeric codes for warnings and errors, output formats and containers, split
 * points, aspect ratios, frame rates, identifiers for input handling, and a three-level handling
 * status.
 */
namespace TORBENIX.Basics
{
    public enum WarningToken
    {
        /// <summary>
        /// Warnings count up from 20000, so VIDEO_FORMAT_CHANGE is 20001 and CANCELLED is 20002.
        /// This keeps them apart from ErrorToken codes, which start at 10000.
        /// </summary>
        WARNING = 20000,
        VIDEO_FORMAT_CHANGE,
        CANCELLED
    }

    public enum ErrorToken
    {
        ERROR = 10000,
        OUT_OF_DISKSPACE
    }

    public enum OutputDefFormat
    {
        MPEG2,
        H264,
        MPEG2_H264
    }

    public enum Container
    {
        TS,
        M2TS,
        PS,
        Demux
    }

    public enum SplitSettings
    {
        ANYWHERE,
        TP,
        GOP
    };

    public enum AspectRatio
    {
        AR_NA,
        AR_Square,
        AR_4_3,
        AR_16_9,
        AR_221_1,
    }

    public enum FramesPerSecond
    {
        /// <summary>
        /// Each rate is stored as its whole-number part times 100, so 29.97 becomes 2900. The
        /// explicit values make declaration order irrelevant.
        /// </summary>
        FPS_NA = -100,
        FPS_23_97 = 2300,
        FPS_25 = 2500,
        FPS_24 = 2400,
        FPS_29_97 = 2900,
        FPS_30 = 3000,
        FPS_50 = 5000,
        FPS_59_94 = 5900,
        FPS_60 = 6000,
    }

    public enum HandlingId
    {
        None,
        Vantage,
        ICord,
        Dreambox,
        EdisionArgus,
        KathreinUfs912,
        Lyngbox,
        Fuba,
        PS3_FAT,
        KathreinUfs912_FW2_01,
        KathreinUfs922_Dreambox,
        Comag,
        Topfield7700PVR,
        Topfield7700HSCI,
        ExtentedTs,
        FortecStarPassionPlus,
        TechnisatV1 = 15,
        TechnisatV2,
        TechnisatV3,
        HomecastMagicPro,
        SmartMX92,
        VantageVT1,
        /// <summary>
        /// BluRay is set explicitly to 5000, well apart from the small consecutive values above.
        /// </summary>
        BluRay = 5000,
    }

    public enum HandlingStatus
    {
        none = 0,
        half = 1,
        full = 2
    }
}
