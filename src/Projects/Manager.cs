using System;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Basics;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Projects
{
    #region public static class ProjectManager
	/// <summary>
	/// Contains functions to maintain the drekorder projects.
	/// </summary>
    public static class ProjectManager
    {
    	
    	#region variable declarations
        static EventHandler<GenericEventArgs<Project>> evProjectLoaded;
        static EventHandler<GenericEventArgs<Project>> evProjectChanged;
        static EventHandler<GenericEventArgs<Project>> evProjectClosed;
		static EventHandler<GenericEventArgs<VideoTrackList>> evAskMergeTracks;
		static Project current;
        
        #endregion
    	
    	#region Current
    	/// <summary>
		/// The current project.
		/// </summary>
		public static Project Current
		{
			get
			{
				return current;
			}
			set
			{
				// Assigning here raises no event and keeps the undo state; New, Load and Close do
				// both.
				current = value;
			}
		}
		#endregion
		
		#region public static void Close()
		/// <summary>
		/// Closes the current project.
		/// </summary>
		public static void Close()
		{
			// Current is cleared before ProjectClosed is raised, so handlers see no current
			// project and get the closed one as the argument.
			Project project = current;
			current = null;
			Context.SelectedRecordings = null;
			UndoController.Clear();
			UndoController.Dirty = false;
			// ProjectClosed is raised only when a project was open.
			if (project != null)
				RaiseProjectClosed(project);
		}
		#endregion
    	
    	#region public static Project New()
    	/// <summary>
		/// Creates a new empty project.
		/// </summary>
    	public static Project New()
    	{
    		return New("New Project");
    	}
    	#endregion
    	
		#region public static Project New(string name)
		/// <summary>
		/// Creates a new empty project with the given name.
		/// </summary>
		public static Project New(string name)
		{
			// The previous project is closed first, so ProjectClosed comes before ProjectLoaded.
			Close();
			Project project = new Project();
			project.Name = name;
			project.VideoTracks = new VideoTrackList();
			project.DiskMenus = new MenuList();
			current = project;
			RaiseProjectLoaded(project);
			return project;
		}
		#endregion
		
		#region public static void Save()
		/// <summary>
		/// Saves the current project.
		/// </summary>
		public static void Save()
		{
			// Needs an open project; current is dereferenced here.
			Save(current.Name);
		}
		#endregion
    	
		#region public static void Save(string name)
		/// <summary>
		/// Saves the current project under the given name.
		/// </summary>
		public static void Save(string name)
		{
			Save(name, true);
		}
		#endregion
		
		#region public static void SaveAuto()
		/// <summary>
		/// Saves the current project under the current name.
		/// </summary>
		public static void SaveAuto()
		{
			Save(current.Name, false);
		}
		#endregion
    	
    	#region public static void Save(string name, bool changeName)
		/// <summary>
		/// Saves the current project under the given name, but does not change the name.
		/// This is used for autosave.
		/// </summary>
		public static void Save(string name, bool changeName)
		{
			// the menus save into the folder of the current project: a copy saved under another name is current meanwhile
			Project previous = current;
			// Autosave works on a clone, so the renaming and rewritten track paths below leave the
			// open project untouched.
			Project project = changeName ? current : (Project)current.Clone();
			current = project;
			try
			{
				project.Name = name;
				string folder = ProjectFolder(name);
				Directory.CreateDirectory(folder);

				// the recordings and menus beside the project file
				foreach (VideoTrack track in project.VideoTracks)
				{
					// Track paths are moved into the target folder; with changeName set this
					// changes the open project's tracks.
					track.FilePath = Path.Combine(folder, track.FileName + ".xml");
					track.Save();
				}
				foreach (DiskMenu menu in project.DiskMenus)
					menu.Save();

				XmlSerializer ser = new XmlSerializer(typeof(Project));
				// The project file lies beside its folder: folder "Projects\Holiday" gives
				// "Projects\Holiday.xml".
				using (StreamWriter writer = new StreamWriter(folder + ".xml", false, Encoding.UTF8))
					ser.Serialize(writer, project);
			}
			finally
			{
				// also when saving failed: the project itself stays current, not its copy
				current = previous;
			}

			// Only a real save marks the undo state as saved and raises ProjectChanged; autosave
			// leaves both as they were.
			if (changeName)
			{
				UndoController.Saved();
				RaiseProjectChanged(project);
			}
		}

		// the folder of the project's recordings and menus; the project file is this folder's name + ".xml"
		static string ProjectFolder(string name)
		{
			// A throwaway project only turns the name into ValidName, so Save, Load and
			// CheckProjectExists map one name to the same folder.
			Project project = new Project();
			project.Name = name;
			return Path.Combine(Project.ProjectsPath, project.ValidName);
		}
		#endregion
		
		#region public static bool CheckProjectExists(string name)
		/// <summary>
		/// Returnes true when a project with the given name exists.
		/// </summary>
		public static bool CheckProjectExists(string name)
		{
			return File.Exists(ProjectFolder(name) + ".xml");
		}
		#endregion
		
		#region public static Project Load(string name)
		/// <summary>
		/// Loads the project with the given name.
		/// </summary>
		public static Project Load(string name)
		{
			return Load(name, false);
		}
		#endregion
		
		#region public static Project Load(string name, bool keepName)
		/// <summary>
		/// Loads the project with the given name. If keepName is false, the current project name is changed.
		/// This is used for autosave.
		/// </summary>
		public static Project Load(string name, bool keepName)
		{
			string folder = ProjectFolder(name);
			Project project;
			XmlSerializer ser = new XmlSerializer(typeof(Project));
			using (StreamReader reader = new StreamReader(folder + ".xml", Encoding.UTF8))
				project = (Project)ser.Deserialize(reader);

			VideoTrackList tracks = new VideoTrackList();
			foreach (string file in project.VideoTrackFiles)
			{
				VideoTrack track = new VideoTrack();
				track.FilePath = Path.Combine(folder, file + ".xml");
				// A track whose file is missing stays a new track with only its FilePath set;
				// UpdateFileSize runs either way.
				if (File.Exists(track.FilePath))
					track = VideoTrack.Load(track.FilePath);
				track.UpdateFileSize();
				tracks.Add(track);
			}
			MenuList menus = new MenuList();
			foreach (string file in project.MenuFiles)
				menus.Add(DiskMenu.Load(project.ValidName, file));
			project.VideoTracks = tracks;
			project.DiskMenus = menus;

			// Autosave loads keep the current project's name; with none open the given name is
			// used.
			if (keepName && current != null)
				project.Name = current.Name;
			else
				project.Name = name;

			// The old project is closed only after everything was read, so a failed read leaves it
			// open.
			Close();
			current = project;
			RaiseProjectLoaded(project);
			return project;
		}
		#endregion
    	
    	#region public static VideoTrackList AddVideoTracks()
    	/// <summary>
		/// Asks the user to select files, and adds them to the current project.
		/// </summary>
		public static VideoTrackList AddVideoTracks()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = true;
				dialog.Filter = "Recordings (*.ts;*.m2ts;*.mpg)|*.ts;*.m2ts;*.mpg|All files (*.*)|*.*";
				if (dialog.ShowDialog() != DialogResult.OK)
					return new VideoTrackList();
				return AddVideoTracks(dialog.FileNames);
			}
		}
		#endregion

		#region public static VideoTrackList AddVideoTracks(string[] fileNames)
		/// <summary>
		/// Adds the given files to the current project.
		/// </summary>
		public static VideoTrackList AddVideoTracks(string[] fileNames)
		{
			VideoTrackList tracks = new VideoTrackList();
			if (fileNames.Length == 0)
				return tracks;
			// One snapshot for the whole batch, so a single undo removes all added files; an empty
			// list returns before any snapshot.
			UndoController.Snapshot();
			foreach (string fileName in fileNames)
			{
				VideoTrack track = CreateVideoTrack(fileName);
				current.VideoTracks.Add(track);
				tracks.Add(track);
			}
			// The merge question is raised only for two or more new tracks.
			if (tracks.Count > 1)
				RaiseAskMergeTracks(tracks);
			RaiseProjectChanged(current);
			return tracks;
		}
		#endregion

		#region public static VideoTrack CreateVideoTrack(string filename)
		/// <summary>
		/// Creates a new VideoFormatTrack for the given filename, does Not set any
		/// metadata or filterprofile or cut-in's, just does a GetMediaInfo.
		/// </summary>
		/// <param name="filename">The filename of the videofile.</param>
		public static VideoTrack CreateVideoTrack(string filename)
		{
			VideoTrack track = new VideoTrack();
			track.Name = Path.GetFileNameWithoutExtension(filename);
			// a recording of the same name from another folder is numbered: its file beside the project is its own
			for (int n = 2; current.VideoTracks.IndexByName(track.ValidName) >= 0; n++)
				track.Name = Path.GetFileNameWithoutExtension(filename) + " (" + n + ")";
			track.FilePath = Path.Combine(ProjectFolder(current.Name), track.ValidName + ".xml");
			track.FileSegments = new StringCollection();
			track.FileSegments.Add(filename);
			// Only .m2ts, in any case, gets 192-byte packets; .ts, .mpg and all others get 188.
			track.PacketSize = filename.EndsWith(".m2ts", StringComparison.OrdinalIgnoreCase) ? PacketSize.M2TS : PacketSize.TS;
			track.FPS = FramesPerSecond.FPS_NA;
			track.CutList = new CutList();
			track.ErrorList = new ErrorList();
			track.FormatList = new VideoFormatList();
			track.AudioTracks = new AudioTrackList();
			track.OtherTracks = new OtherTrackList();
			track.ChapterList = new ChapterList();

			// the media info: is the source there, and how big is it
			FileInfo info = new FileInfo(filename);
			// A missing source is still added, marked missing, with its Size left unset.
			track.Scanned = info.Exists;
			track.IsSourceMissing = !info.Exists;
			if (info.Exists)
				track.Size = info.Length;
			return track;
		}
		#endregion
		
    	#region public static VideoTrack AddVideoTrack(string filename)
    	/// <summary>
    	/// Adds the given video file to the current project.
    	/// </summary>
    	public static VideoTrack AddVideoTrack(string filename)
    	{
    		UndoController.Snapshot();
    		VideoTrack track = CreateVideoTrack(filename);
    		current.VideoTracks.Add(track);
    		RaiseProjectChanged(current);
    		return track;
    	}
		#endregion

        #region public static void DeleteVideoTrack(VideoTrack track)
        /// <summary>
        /// Removes the given track from the current project.
        /// </summary>
        /// <param name="track"></param>
        public static void DeleteVideoTrack(VideoTrack track)
        {
            UndoController.Snapshot();
            current.VideoTracks.Remove(track);
            // A removed track that was the project's Recording is cleared there as well.
            if (current.Recording == track)
                current.Recording = null;
            RaiseProjectChanged(current);
        }
        #endregion


        #region public static void ReorderTracks(VideoTrack track1, VideoTrack track2)
        /// <summary>
		/// Swaps the given tracks.
		/// </summary>
		public static void ReorderTracks(VideoTrack track1, VideoTrack track2)
		{
			// Both tracks must be in the current project's list.
			int index1 = current.VideoTracks.IndexOf(track1);
			int index2 = current.VideoTracks.IndexOf(track2);
			UndoController.Snapshot();
			current.VideoTracks[index1] = track2;
			current.VideoTracks[index2] = track1;
			RaiseProjectChanged(current);
		}
		#endregion
    	
    	#region public static void SortRecordings(VideoTrackList tracks)
    	/// <summary>
    	/// Sorts the recordings in the given tracklist by timestamp.
    	/// </summary>
    	public static void SortRecordings(VideoTrackList tracks)
    	{
    		UndoController.Snapshot();
    		tracks.Sort();
    		RaiseProjectChanged(current);
    	}
    	#endregion
    	
    	#region public static void FilterRecordings(VideoTrackList tracks)
    	/// <summary>
    	/// Gives the user the oppertunity to filter the recordings.
    	/// </summary>
    	public static void FilterRecordings(VideoTrackList tracks)
    	{
    		using (Form form = new Form())
    		{
    			CheckedListBox list = new CheckedListBox();
    			list.Dock = DockStyle.Fill;
    			list.CheckOnClick = true;
    			list.DisplayMember = "Name";
    			foreach (VideoTrack track in tracks)
    				list.Items.Add(track, true);
    			Button ok = new Button();
    			ok.Text = "OK";
    			ok.Dock = DockStyle.Bottom;
    			ok.DialogResult = DialogResult.OK;
    			form.Text = "Recordings";
    			form.Controls.Add(list);
    			form.Controls.Add(ok);
    			form.AcceptButton = ok;
    			if (form.ShowDialog() != DialogResult.OK)
    				return;
    			// the recordings the user unchecked are taken out
    			for (int i = list.Items.Count - 1; i >= 0; i--)
    				if (!list.GetItemChecked(i))
    					tracks.RemoveAt(i);
    		}
    	}
		#endregion
		
		#region public static event EventHandler<GenericEventArgs<Project>> ProjectLoaded;
		/// <summary>
		/// Raises a staticEvent
		/// </summary>
		public static event EventHandler<GenericEventArgs<Project>> ProjectLoaded
		{
		    // Synchronized static accessors lock on the type, so concurrent subscriptions do not
		    // lose handlers.
		    [MethodImpl(MethodImplOptions.Synchronized)]
		    add
		    {
		    	evProjectLoaded += value;
		    }
		    [MethodImpl(MethodImplOptions.Synchronized)]
		    remove
		    {
		    	evProjectLoaded -= value;
		    }
		} // end of event ProjectLoaded
		/// <summary>
		/// Raises the ProjectLoaded event,
		/// </summary>
		public static void RaiseProjectLoaded(Project project)
		{
			// Static event, so the sender is always null.
			if (evProjectLoaded != null)
				evProjectLoaded(null, new GenericEventArgs<Project>(project));
		}
		#endregion

        #region public static event EventHandler<GenericEventArgs<Project>> ProjectChanged;
        /// <summary>
        /// Raises a staticEvent
        /// </summary>
        public static event EventHandler<GenericEventArgs<Project>> ProjectChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                evProjectChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                evProjectChanged -= value;
            }
        } // end of event ProjectChanged
        /// <summary>
        /// Raises the ProjectChanged event,
        /// </summary>
        public static void RaiseProjectChanged(Project project)
        {
            if (evProjectChanged != null)
                evProjectChanged(null, new GenericEventArgs<Project>(project));
        }
        #endregion
    
    
    public static event EventHandler<GenericEventArgs<Project>> ProjectClosed
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            evProjectClosed += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            evProjectClosed -= value;
        }
    }
    public static void RaiseProjectClosed(Project project)
    {
        if (evProjectClosed != null)
            evProjectClosed(null, new GenericEventArgs<Project>(project));
    }
			
	#region public static event EventHandler<GenericEventArgs<VideoTrackList>> AskMergeTracks;
	/// <summary>
	/// Raises a staticEvent
	/// </summary>
	public static event EventHandler<GenericEventArgs<VideoTrackList>> AskMergeTracks
	{
	    [MethodImpl(MethodImplOptions.Synchronized)]
	    add
	    {
	    	evAskMergeTracks += value;
	    }
	    [MethodImpl(MethodImplOptions.Synchronized)]
	    remove
	    {
	    	evAskMergeTracks -= value;
	    }
	} // end of event AskMergeTracks
	/// <summary>
	/// Raises the AskMergeTracks event,
	/// </summary>
	public static bool RaiseAskMergeTracks(VideoTrackList tracks)
	{
		// Tells the caller whether any handler was asked; false with no subscriber.
		if (evAskMergeTracks == null)
			return false;
		evAskMergeTracks(null, new GenericEventArgs<VideoTrackList>(tracks));
		return true;
	}
	#endregion

        #region public static string SupportRequestProjectName
		/// <summary>
		/// Returns the name of a project, which can be used for support requests.
		/// </summary>
        public static string SupportRequestProjectName
        {
            get
            {
                // Null when no project is open.
                if (current == null)
                    return null;
                return "SupportRequest_" + current.ValidName;
            }
        }
        #endregion
    }
    #endregion
}
