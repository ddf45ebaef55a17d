using System.Configuration;

namespace TORBENIX.Basics
{
    public class AuthoringPreferences : Preferences
    {
        private AuthoringSection Section;

        public AuthoringPreferences()
        {
        }

        public string OutputFolder
        {
            get { return null; }
            set
            {
            }
        }

        public string TemporaryFolder
        {
            get { return null; }
            set
            {
            }
        }

        public string LayoutsFolder
        {
            get { return null; }
            set
            {
            }
        }

        public string GalleriesFolder
        {
            get { return null; }
            set
            {
            }
        }
        public string ButtonGalleryFolder
        {
            get { return null; }
        }
        public string BackgroundGalleryFolder
        {
            get { return null; }
        }

        public string StylesFolder
        {
            get { return null; }
            set
            {
            }
        }
        private string _selectedLayout;
        public string SelectedLayout
        {
            get { return null; }
            set
            {
            }
        }
        public string SelectedLayoutFolder
        {
            get { return null; }
        }

        public string WriterDevice
        {
            get { return null; }
            set
            {
            }
        }
        public bool ErrorWriterDevice
        {
            get { return false; }
            set
            {
            }
        }
        public int WriterInterface
        {
            get { return 0; }
            set
            {
            }
        }
        public bool ReduceWriteSpeed
        {
            get { return false; }
            set
            {
            }
        }
        public bool RemoveH264Filler
        {
            get { return false; }
            set
            {
            }
        }
        public bool M2tsNewAudioPacketize
        {
            get { return false; }
            set
            {
            }
        }
        public bool KeepSubtitle
        {
            get { return false; }
            set
            {
            }
        }
        public bool ConsistentAr
        {
            get { return false; }
            set
            {
            }
        }
        public bool PatchAc3
        {
            get { return false; }
            set
            {
            }
        }
        public int AutoChapterIndex
        {
            get { return 0; }
            set
            {
            }
        }
        public int BdAuthorModeIndex
        {
            get { return 0; }
            set
            {
            }
        }
    }

    internal class AuthoringSection : ConfigurationSection
    {
        [ConfigurationProperty("OutputFolder")]
        public string OutputFolder
        {
            get { return null; }
            set
            {
            }
        }

        [ConfigurationProperty("TemporaryFolder")]
        public string TemporaryFolder
        {
            get { return null; }
            set
            {
            }
        }

        [ConfigurationProperty("LayoutsFolder")]
        public string LayoutsFolder
        {
            get { return null; }
            set
            {
            }
        }

        [ConfigurationProperty("StylesFolder")]
        public string StylesFolder
        {
            get { return null; }
            set
            {
            }
        }

        [ConfigurationProperty("GalleriesFolder")]
        public string GalleriesFolder
        {
            get { return null; }
            set
            {
            }
        }

        [ConfigurationProperty("WriterDevice")]
        public string WriterDevice
        {
            get { return null; }
            set
            {
            }
        }
        [ConfigurationProperty("ErrorWriterDevice", DefaultValue=false)]
        public bool ErrorWriterDevice
        {
            get { return false; }
            set
            {
            }
        }

        [ConfigurationProperty("WriterInterface", DefaultValue = 3)]
        public int WriterInterface
        {
            get { return 0; }
            set
            {
            }
        }
        [ConfigurationProperty("ReduceWriteSpeed", DefaultValue = false)]
        public bool ReduceWriteSpeed
        {
            get { return false; }
            set
            {
            }
        }
        [ConfigurationProperty("RemoveH264Filler", DefaultValue = false)]
        public bool RemoveH264Filler
        {
            get { return false; }
            set
            {
            }
        }
        [ConfigurationProperty("M2tsNewAudioPacketize", DefaultValue = true)]
        public bool M2tsNewAudioPacketize
        {
            get { return false; }
            set
            {
            }
        }
        [ConfigurationProperty("KeepSubtitle", DefaultValue = false)]
        public bool KeepSubtitle
        {
            get { return false; }
            set
            {
            }
        }
        [ConfigurationProperty("ConsistentAr", DefaultValue = true)]
        public bool ConsistentAr
        {
            get { return false; }
            set
            {
            }
        }
        [ConfigurationProperty("PatchAc3", DefaultValue = true)]
        public bool PatchAc3
        {
            get { return false; }
            set
            {
            }
        }
        [ConfigurationProperty("AutoChapterIndex", DefaultValue = 0)]
        public int AutoChapterIndex
        {
            get { return 0; }
            set
            {
            }
        }
        [ConfigurationProperty("BdAuthorModeIndex", DefaultValue = 0)]
        public int BdAuthorModeIndex
        {
            get { return 0; }
            set
            {
            }
        }
    }
}
