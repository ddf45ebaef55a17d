/*
 * Exposes the authoring settings as typed properties by wrapping a configuration section that is
 * fetched once, at construction. AuthoringPreferences forwards almost every getter and setter
 * straight to AuthoringSection. AuthoringSection reads and writes named attributes through the
 * ConfigurationSection indexer. A few paths are not stored anywhere: they are computed on each
 * read by joining a stored folder with a fixed or selected subfolder name. The selected layout is
 * kept only in this object, not in the section.
 */
using System.Configuration;

namespace TORBENIX.Basics
{
    public class AuthoringPreferences : Preferences
    {
        /// <summary>
        /// Set once by the constructor and never replaced. Every forwarding property goes through
        /// this reference, so a set writes into the section object itself rather than into a field
        /// of this class.
        /// </summary>
        private AuthoringSection Section;

        public AuthoringPreferences()
        {
            // Fetched through the inherited GetSection under the name Authoring. Every forwarding
            // property below depends on this call having produced a section, because none of them
            // checks Section for null.
            Section = GetSection<AuthoringSection>("Authoring");
        }

        public string OutputFolder
        {
            get { return Section.OutputFolder; }
            set
            {
                Section.OutputFolder = value;
            }
        }

        public string TemporaryFolder
        {
            get { return Section.TemporaryFolder; }
            set
            {
                Section.TemporaryFolder = value;
            }
        }

        public string LayoutsFolder
        {
            get { return Section.LayoutsFolder; }
            set
            {
                Section.LayoutsFolder = value;
            }
        }

        public string GalleriesFolder
        {
            get { return Section.GalleriesFolder; }
            set
            {
                Section.GalleriesFolder = value;
            }
        }
        /// <summary>
        /// Has no setter of its own and is rebuilt on each read from GalleriesFolder, so changing
        /// GalleriesFolder moves this path too. For a galleries folder G, the result is what
        /// CombinePaths gives for G and Buttons.
        /// </summary>
        public string ButtonGalleryFolder
        {
            get { return FileHandling.CombinePaths(GalleriesFolder, "Buttons"); }
        }
        /// <summary>
        /// Derived like ButtonGalleryFolder, from the same GalleriesFolder, but with the fixed
        /// subfolder name Backgrounds.
        /// </summary>
        public string BackgroundGalleryFolder
        {
            get { return FileHandling.CombinePaths(GalleriesFolder, "Backgrounds"); }
        }

        public string StylesFolder
        {
            get { return Section.StylesFolder; }
            set
            {
                Section.StylesFolder = value;
            }
        }
        /// <summary>
        /// Kept in a plain field rather than in Section, so the chosen layout is held only by this
        /// instance. As a string field, it starts out null for each new object.
        /// </summary>
        private string _selectedLayout;
        public string SelectedLayout
        {
            get { return _selectedLayout; }
            set
            {
                _selectedLayout = value;
            }
        }
        /// <summary>
        /// Joins LayoutsFolder and SelectedLayout on every read, so the result follows changes to
        /// either. Until SelectedLayout is assigned, null is what gets passed to CombinePaths.
        /// </summary>
        public string SelectedLayoutFolder
        {
            get { return FileHandling.CombinePaths(LayoutsFolder, SelectedLayout); }
        }

        public string WriterDevice
        {
            get { return Section.WriterDevice; }
            set
            {
                Section.WriterDevice = value;
            }
        }
        public bool ErrorWriterDevice
        {
            get { return Section.ErrorWriterDevice; }
            set
            {
                Section.ErrorWriterDevice = value;
            }
        }
        /// <summary>
        /// An integer forwarded as is, with no range check here. When the attribute is absent, the
        /// section supplies its declared default of 3.
        /// </summary>
        public int WriterInterface
        {
            get { return Section.WriterInterface; }
            set
            {
                Section.WriterInterface = value;
            }
        }
        public bool ReduceWriteSpeed
        {
            get { return Section.ReduceWriteSpeed; }
            set
            {
                Section.ReduceWriteSpeed = value;
            }
        }
        public bool RemoveH264Filler
        {
            get { return Section.RemoveH264Filler; }
            set
            {
                Section.RemoveH264Filler = value;
            }
        }
        public bool M2tsNewAudioPacketize
        {
            get { return Section.M2tsNewAudioPacketize; }
            set
            {
                Section.M2tsNewAudioPacketize = value;
            }
        }
        public bool KeepSubtitle
        {
            get { return Section.KeepSubtitle; }
            set
            {
                Section.KeepSubtitle = value;
            }
        }
        public bool ConsistentAr
        {
            get { return Section.ConsistentAr; }
            set
            {
                Section.ConsistentAr = value;
            }
        }
        public bool PatchAc3
        {
            get { return Section.PatchAc3; }
            set
            {
                Section.PatchAc3 = value;
            }
        }
        /// <summary>
        /// Like BdAuthorModeIndex below, this is a plain integer with no bounds check in either
        /// class; when the attribute is absent, the section supplies 0.
        /// </summary>
        public int AutoChapterIndex
        {
            get { return Section.AutoChapterIndex; }
            set
            {
                Section.AutoChapterIndex = value;
            }
        }
        public int BdAuthorModeIndex
        {
            get { return Section.BdAuthorModeIndex; }
            set
            {
                Section.BdAuthorModeIndex = value;
            }
        }
    }

    /// <summary>
    /// Backs each property with an attribute of the same name through the ConfigurationSection
    /// indexer. The key must be spelled identically in the attribute and in both indexer calls of a
    /// property, because nothing else ties them together.
    /// </summary>
    internal class AuthoringSection : ConfigurationSection
    {
        /// <summary>
        /// The string attributes in this class declare no DefaultValue, unlike the bool and int
        /// attributes further down.
        /// </summary>
        [ConfigurationProperty("OutputFolder")]
        public string OutputFolder
        {
            get { return (string)this["OutputFolder"]; }
            set
            {
                this["OutputFolder"] = value;
            }
        }

        [ConfigurationProperty("TemporaryFolder")]
        public string TemporaryFolder
        {
            get { return (string)this["TemporaryFolder"]; }
            set
            {
                this["TemporaryFolder"] = value;
            }
        }

        [ConfigurationProperty("LayoutsFolder")]
        public string LayoutsFolder
        {
            get { return (string)this["LayoutsFolder"]; }
            set
            {
                this["LayoutsFolder"] = value;
            }
        }

        [ConfigurationProperty("StylesFolder")]
        public string StylesFolder
        {
            get { return (string)this["StylesFolder"]; }
            set
            {
                this["StylesFolder"] = value;
            }
        }

        [ConfigurationProperty("GalleriesFolder")]
        public string GalleriesFolder
        {
            get { return (string)this["GalleriesFolder"]; }
            set
            {
                this["GalleriesFolder"] = value;
            }
        }

        [ConfigurationProperty("WriterDevice")]
        public string WriterDevice
        {
            get { return (string)this["WriterDevice"]; }
            set
            {
                this["WriterDevice"] = value;
            }
        }
        /// <summary>
        /// The bool and int attributes carry a DefaultValue. When the attribute is missing from the
        /// configuration, the indexer returns that default, so the unboxing casts in the getters
        /// receive a value of the declared type.
        /// </summary>
        [ConfigurationProperty("ErrorWriterDevice", DefaultValue=false)]
        public bool ErrorWriterDevice
        {
            get { return (bool)this["ErrorWriterDevice"]; }
            set
            {
                this["ErrorWriterDevice"] = value;
            }
        }

        /// <summary>
        /// The default of 3 applies only when the attribute is absent. Any stored integer is
        /// returned unchanged, because neither class validates it.
        /// </summary>
        [ConfigurationProperty("WriterInterface", DefaultValue = 3)]
        public int WriterInterface
        {
            get { return (int)this["WriterInterface"]; }
            set
            {
                this["WriterInterface"] = value;
            }
        }
        [ConfigurationProperty("ReduceWriteSpeed", DefaultValue = false)]
        public bool ReduceWriteSpeed
        {
            get { return (bool)this["ReduceWriteSpeed"]; }
            set
            {
                this["ReduceWriteSpeed"] = value;
            }
        }
        [ConfigurationProperty("RemoveH264Filler", DefaultValue = false)]
        public bool RemoveH264Filler
        {
            get { return (bool)this["RemoveH264Filler"]; }
            set
            {
                this["RemoveH264Filler"] = value;
            }
        }
        /// <summary>
        /// Defaults to true, as do ConsistentAr and PatchAc3. ErrorWriterDevice, ReduceWriteSpeed,
        /// RemoveH264Filler and KeepSubtitle default to false.
        /// </summary>
        [ConfigurationProperty("M2tsNewAudioPacketize", DefaultValue = true)]
        public bool M2tsNewAudioPacketize
        {
            get { return (bool)this["M2tsNewAudioPacketize"]; }
            set
            {
                this["M2tsNewAudioPacketize"] = value;
            }
        }
        [ConfigurationProperty("KeepSubtitle", DefaultValue = false)]
        public bool KeepSubtitle
        {
            get { return (bool)this["KeepSubtitle"]; }
            set
            {
                this["KeepSubtitle"] = value;
            }
        }
        [ConfigurationProperty("ConsistentAr", DefaultValue = true)]
        public bool ConsistentAr
        {
            get { return (bool)this["ConsistentAr"]; }
            set
            {
                this["ConsistentAr"] = value;
            }
        }
        [ConfigurationProperty("PatchAc3", DefaultValue = true)]
        public bool PatchAc3
        {
            get { return (bool)this["PatchAc3"]; }
            set
            {
                this["PatchAc3"] = value;
            }
        }
        /// <summary>
        /// Both index settings, this one and BdAuthorModeIndex, default to 0 when absent from the
        /// configuration.
        /// </summary>
        [ConfigurationProperty("AutoChapterIndex", DefaultValue = 0)]
        public int AutoChapterIndex
        {
            get { return (int)this["AutoChapterIndex"]; }
            set
            {
                this["AutoChapterIndex"] = value;
            }
        }
        [ConfigurationProperty("BdAuthorModeIndex", DefaultValue = 0)]
        public int BdAuthorModeIndex
        {
            get { return (int)this["BdAuthorModeIndex"]; }
            set
            {
                this["BdAuthorModeIndex"] = value;
            }
        }
    }
}
