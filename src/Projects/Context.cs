using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Windows.Forms;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    #region public class Context
	/// <summary>
	/// A context object keeps track of all things in the system that
	/// are selected, like the current track, the current recording, 
	/// part of a recording, the current disk menu, etc.
	/// </summary>
    public class Context
    {
    	/// <summary>
    	/// All state is static, so the whole process has one selection.
    	/// </summary>
    	private static VideoTrackList selectedRecordings;
    	private static Timestamp position;
    	private static long filePosition;
    	
    	#region public static VideoTrackList SelectedRecordings
    	/// <summary>
    	/// Keeps track of the selected recordings.
    	/// </summary>
    	public static VideoTrackList SelectedRecordings
    	{
    		get
    		{
    			return selectedRecordings;
    		}
    		set
    		{
    			selectedRecordings = value;
    		}
    	}
    	#endregion
    	
		#region public static VideoTrack Recording
		/// <summary>
		/// Returns the first selected recording.
		/// </summary>
		public static VideoTrack Recording
		{
			get
			{
				// A null or empty selection gives null.
				if (selectedRecordings == null || selectedRecordings.Count == 0)
					return null;
				return selectedRecordings[0];
			}
		}
		#endregion
		
		#region public static Timestamp Position
		public static Timestamp Position
		{
			get
			{
				// Position and FilePosition are set separately. Nothing here keeps them in step.
				return position;
			}
			set
			{
				position = value;
			}
		}
		#endregion
		
		#region public static long FilePosition
		public static long FilePosition
		{
			get
			{
				return filePosition;
			}
			set
			{
				filePosition = value;
			}
		}
		#endregion
    	
    	#region public static DiskMenu Menu
    	public static DiskMenu Menu
    	{
    		get
    		{
    			// With no open project there is no menu.
    			if (Current == null)
    				return null;
    			return Current.Menu;
    		}
    	}
    	#endregion

        #region public static Project Current
        public static Project Current
        {
            get
            {
                // Read from ProjectManager every time, never cached here.
                return ProjectManager.Current;
            }
        }
        #endregion
    }
    #endregion
}
