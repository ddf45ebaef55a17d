using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Basics;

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
				return null;
			}
			set
			{
			}
		}
		#endregion
		
		#region public static void Close()
		/// <summary>
		/// Closes the current project.
		/// </summary>
		public static void Close()
		{
		}
		#endregion
    	
    	#region public static Project New()
    	/// <summary>
		/// Creates a new empty project.
		/// </summary>
    	public static Project New()
    	{
    		return null;
    	}
    	#endregion
    	
		#region public static Project New(string name)
		/// <summary>
		/// Creates a new empty project with the given name.
		/// </summary>
		public static Project New(string name)
		{
			return null;
		}
		#endregion
		
		#region public static void Save()
		/// <summary>
		/// Saves the current project.
		/// </summary>
		public static void Save()
		{
		}
		#endregion
    	
		#region public static void Save(string name)
		/// <summary>
		/// Saves the current project under the given name.
		/// </summary>
		public static void Save(string name)
		{
		}
		#endregion
		
		#region public static void SaveAuto()
		/// <summary>
		/// Saves the current project under the current name.
		/// </summary>
		public static void SaveAuto()
		{
		}
		#endregion
    	
    	#region public static void Save(string name, bool changeName)
		/// <summary>
		/// Saves the current project under the given name, but does not change the name.
		/// This is used for autosave.
		/// </summary>
		public static void Save(string name, bool changeName)
		{
		}
		#endregion
		
		#region public static bool CheckProjectExists(string name)
		/// <summary>
		/// Returnes true when a project with the given name exists.
		/// </summary>
		public static bool CheckProjectExists(string name)
		{
			return false;
		}
		#endregion
		
		#region public static Project Load(string name)
		/// <summary>
		/// Loads the project with the given name.
		/// </summary>
		public static Project Load(string name)
		{
			return null;
		}
		#endregion
		
		#region public static Project Load(string name, bool keepName)
		/// <summary>
		/// Loads the project with the given name. If keepName is false, the current project name is changed.
		/// This is used for autosave.
		/// </summary>
		public static Project Load(string name, bool keepName)
		{
			return null;
		}
		#endregion
    	
    	#region public static VideoTrackList AddVideoTracks()
    	/// <summary>
		/// Asks the user to select files, and adds them to the current project.
		/// </summary>
		public static VideoTrackList AddVideoTracks()
		{
			return null;
		}
		#endregion

		#region public static VideoTrackList AddVideoTracks(string[] fileNames)
		/// <summary>
		/// Adds the given files to the current project.
		/// </summary>
		public static VideoTrackList AddVideoTracks(string[] fileNames)
		{
			return null;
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
			return null;
		}
		#endregion
		
    	#region public static VideoTrack AddVideoTrack(string filename)
    	/// <summary>
    	/// Adds the given video file to the current project.
    	/// </summary>
    	public static VideoTrack AddVideoTrack(string filename)
    	{
    		return null;
    	}
		#endregion

        #region public static void DeleteVideoTrack(VideoTrack track)
        /// <summary>
        /// Removes the given track from the current project.
        /// </summary>
        /// <param name="track"></param>
        public static void DeleteVideoTrack(VideoTrack track)
        {
        }
        #endregion


        #region public static void ReorderTracks(VideoTrack track1, VideoTrack track2)
        /// <summary>
		/// Swaps the given tracks.
		/// </summary>
		public static void ReorderTracks(VideoTrack track1, VideoTrack track2)
		{
		}
		#endregion
    	
    	#region public static void SortRecordings(VideoTrackList tracks)
    	/// <summary>
    	/// Sorts the recordings in the given tracklist by timestamp.
    	/// </summary>
    	public static void SortRecordings(VideoTrackList tracks)
    	{
    	}
    	#endregion
    	
    	#region public static void FilterRecordings(VideoTrackList tracks)
    	/// <summary>
    	/// Gives the user the oppertunity to filter the recordings.
    	/// </summary>
    	public static void FilterRecordings(VideoTrackList tracks)
    	{
    	}
		#endregion
		
		#region public static event EventHandler<GenericEventArgs<Project>> ProjectLoaded;
		/// <summary>
		/// Raises a staticEvent
		/// </summary>
		public static event EventHandler<GenericEventArgs<Project>> ProjectLoaded
		{
		    [MethodImpl(MethodImplOptions.Synchronized)]
		    add
		    {
		    }
		    [MethodImpl(MethodImplOptions.Synchronized)]
		    remove
		    {
		    }
		} // end of event ProjectLoaded
		/// <summary>
		/// Raises the ProjectLoaded event,
		/// </summary>
		public static void RaiseProjectLoaded(Project project)
		{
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
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
            }
        } // end of event ProjectChanged
        /// <summary>
        /// Raises the ProjectChanged event,
        /// </summary>
        public static void RaiseProjectChanged(Project project)
        {
        }
        #endregion
    
    
    public static event EventHandler<GenericEventArgs<Project>> ProjectClosed
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
        }
    }
    public static void RaiseProjectClosed(Project project)
    {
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
	    }
	    [MethodImpl(MethodImplOptions.Synchronized)]
	    remove
	    {
	    }
	} // end of event AskMergeTracks
	/// <summary>
	/// Raises the AskMergeTracks event,
	/// </summary>
	public static bool RaiseAskMergeTracks(VideoTrackList tracks)
	{
		return false;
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
                return null;
            }
        }
        #endregion
    }
    #endregion
}
