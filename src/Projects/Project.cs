using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBENIX;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Saved through XmlSerializer. Properties marked XmlIgnore are not written to the project
    /// file.
    /// </summary>
    [XmlRootAttribute]
    public class Project : ICloneable
    {
        /// <summary>
        /// Static, so it is shared by all projects.
        /// </summary>
        private static string projectsPath ;
 
        private string name;
        private VideoTrack recording;
        
        private VideoTrackList videotracks;
        private string[] videotrackfiles;
        
        private string version = "1.0";
        private string label;
        private int totalSize;
       

        private bool useLocalRemux;
        private bool writeImage;
        private bool useCompress;
        private bool silent;

        private DiskMenu currentMenu ;  //Only for GUI purpose, not saved into the project file
        private string[] menufiles;
        private MenuList menus;

        /// <summary>
        /// The XmlEnum names are what the project file stores, so renaming them breaks reading
        /// files written with the old names.
        /// </summary>
        public enum DiscType
        {
            [XmlEnum("DVD")]
            DVD,
            [XmlEnum("AVCHD")]
            AVCHD,
            [XmlEnum("BD")]
            BD
        }

        private DiscType discFormat;


        /// <summary>
        /// Empty arrays rather than null, because Clone copies both arrays without a null check.
        /// </summary>
        public Project()
        {
            videotrackfiles = new string[0];
            menufiles = new string[0];
        }


        /// <summary>
        /// Not serialized. The file keeps only the track names, through VideoTrackFiles.
        /// </summary>
        [XmlIgnoreAttribute]
        public VideoTrackList VideoTracks
        {
            get { return videotracks; }
            internal set { videotracks = value; }
        }

        [XmlElementAttribute()]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Every space becomes an underscore, e.g. "My Project" gives "My_Project". Other
        /// characters are kept as they are.
        /// </summary>
        [XmlIgnoreAttribute]
        public string ValidName
        {
            get
            {
                string validname = name;
                int indexofchar = 0;

                // indexofchar moves past each replaced space so the next search starts after it.
                while (validname.IndexOf(' ', indexofchar) >= 0)
                {
                    int i = validname.IndexOf(' ', indexofchar);
                    validname = validname.Remove(i, 1).Insert(i, "_");
                    indexofchar = i + 1;
                }

                return validname;
            }
        }



        [XmlElementAttribute()]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        [XmlElementAttribute()]
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// The property name is also the XML element name, so its spelling is part of the file
        /// format.
        /// </summary>
        [XmlElementAttribute()]
        public DiscType DiscFromat
        {
            get { return discFormat; }
            set { discFormat = value; }
        }

        [XmlElementAttribute()]
        public bool WriteImage
        {
            get { return writeImage; }
            set { writeImage = value; }
        }

        [XmlElementAttribute()]
        public int TotalSize
        {
            get { return totalSize; }
            set { totalSize = value; }
        }

        /// <summary>
        /// No XmlIgnore here, so XmlSerializer writes these public flags to the project file as
        /// well.
        /// </summary>
        public bool UseLocalRemux
        {
            get { return useLocalRemux; }
            set { useLocalRemux = value; }
        }

        public bool UseCompress
        {
            get { return useCompress; }
            set { useCompress = value; }
        }

        public bool Silent
        {
            get { return silent; }
            set { silent = value; }
        }



        /// <summary>
        /// Used when serializing the project
        /// </summary>
        [XmlArrayAttribute("VideoTracks")]
        public string[] VideoTrackFiles
        {
            // While tracks are loaded, the names come from them. Otherwise the array read from the
            // file is returned as it is.
            get
            {
                if (videotracks == null)
                    return videotrackfiles;
                // Each entry is the track's FileName, which is its path without folder or
                // extension.
                string[] a = new string[videotracks.Count];
                for (int i = 0; i < videotracks.Count; i++)
                    a[i] = videotracks[i].FileName;
                return a;
            }
            // Setting this does not touch VideoTracks. While VideoTracks is set, the getter keeps
            // returning the live names.
            set { videotrackfiles = value; }
        }


        /// <summary>
        /// Not serialized. Clone and Clone2 share this reference instead of copying the track.
        /// </summary>
        [XmlIgnoreAttribute]
        public VideoTrack Recording
        {
            get { return recording; }
            set { recording = value; }
        }

        public static string ProjectsPath
        {
            get { return projectsPath ; }
            set { projectsPath = value; }
        }


        [XmlIgnoreAttribute()]
        public DiskMenu Menu
        {
            get { return currentMenu; }
            set { currentMenu = value; }
        }

        [XmlIgnoreAttribute]
        public MenuList DiskMenus
        {
            get { return menus; }
            internal set { menus = value; }
        }

        /// <summary>
        /// used for serialization only. The reason we don't use MenuList type since XmlSerializer requires a default constructor
        /// to be able to serialize that var
        /// </summary>
        [XmlArrayAttribute("DiskMenus")]
        public string[] MenuFiles
        {
            get
            {
                // Each menu is stored as its name plus ".menu", e.g. "Main" gives "Main.menu".
                if (menus == null)
                    return menufiles;
                string[] a = new string[menus.Count];
                for (int i = 0; i < menus.Count; i++)
                    a[i] = menus[i].Name + ".menu";
                return a;
            }
            set { menufiles = value; }
        }


        /// <summary>
        /// Returns a clone except for the recording reference, which is
        /// set to be the same item, and not a clone.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies every field, so currentMenu stays the same object. The
            // arrays, track list and menu list are then replaced by their own Clone results.
            // VideoTracks and DiskMenus must both be set.
            Project o = (Project)this.MemberwiseClone();

            // Copied arrays let the clone's file lists change without affecting this project.
            o.videotrackfiles = (string[])this.videotrackfiles.Clone();
            o.menufiles = (string[])this.menufiles.Clone();

            //clone all videotracks
            o.VideoTracks = (VideoTrackList)this.VideoTracks.Clone();

            //clone menus
            o.menus = (MenuList)this.menus.Clone();

            //link recording as a new track and add to the videotracklist
            o.Recording = this.Recording;

            return o;
        }

        /// <summary>
        /// Clone properly a project
        /// Use this version on any project we already have created from scratch
        /// </summary>
        public object Clone2()
        {
            // Unlike Clone, this keeps the string arrays shared with this project. It also copies
            // per-track values that the XML-based track clone drops. Afterwards it points
            // StartupMenu at the cloned menu of the same name, which requires a startup menu to be
            // set.
            Project o = (Project)this.MemberwiseClone();

            //clone all videotracks
            o.VideoTracks = (VideoTrackList)this.VideoTracks.Clone();

            //clone some videotrack vars manually, I've not yet spent the time to do it properly with reflection
            for (int i = 0; i < o.VideoTracks.Count; i++)
            {
                // These are XmlIgnore members that VideoTrack.Clone does not set. This relies on
                // the cloned list keeping the source order, so that index i matches.
                o.VideoTracks[i].MenuUsageCount = this.VideoTracks[i].MenuUsageCount;
                o.VideoTracks[i].RemuxSize = this.VideoTracks[i].RemuxSize;
                o.VideoTracks[i].IsOK = this.VideoTracks[i].IsOK;

            }

            //clone menus
            o.menus = (MenuList)this.menus.Clone();

            //link recording as a new track and add to the videotracklist
            o.Recording = this.Recording;

            //recreate StartupMenu reference
            o.DiskMenus.StartupMenu = o.DiskMenus[this.DiskMenus.StartupMenu.Name];
            

            return o;
        }

    




    }
}
