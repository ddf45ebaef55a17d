using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	#region public class UndoController
	/// <summary>
	/// The UndoController is used to keep a list of undo- and redo-states.
	/// </summary>
	public class UndoController
	{
		/// <summary>
		/// At most five undo states are kept. Older ones are dropped from the front.
		/// </summary>
		const int MAX_UNDO = 5;
		
		/// <summary>
		/// All state is static, so there is one undo and redo history for the whole application.
		/// </summary>
		static string SaveToken;
		static bool dirty;
		static List<UndoState> undoHistory;
		static List<UndoState> redoHistory;
		static EventHandler<GenericEventArgs<Project>> update;
		
		#region internal class UndoState
		/// <summary>
		/// The token groups repeated snapshots of one ongoing change. project is the clone taken at
		/// that point.
		/// </summary>
		internal class UndoState
		{
			#region public UndoState(string token, Project project)
			public UndoState(string token, Project project)
			{
				this.token = token;
				this.project = project;
			}
			#endregion
			
			internal string token;
			internal Project project;
		}
		#endregion
		
		#region public static void Snapshot()
		/// <summary>
		/// Makes a snapshot of the current project, and saves it
		/// to the list.<br />
		/// Note: when Dirty was false, and the undo-list already
		/// existed, the undo-list is reset right before saving the
		/// snapshot. So after a call to Snapshot, at most there will 
		/// one undo-entry.
		/// </summary>
		public static void Snapshot()
		{
			Snapshot(null);
		}
		#endregion
		
		#region public static void Snapshot(string token)
		/// <summary>
		/// Makes a snapshot using the given token.
		/// </summary>
		/// <param name="token"></param>
		public static void Snapshot(string token)
		{
			// Does nothing when there is no current project.
			Project project = ProjectManager.Current;
			if (project == null)
				return;
			// While not dirty, for example after Saved, the earlier history is discarded. While
			// dirty, repeating the last non-null token keeps only the first state. For example,
			// several Snapshot("move") calls in a row leave one undo entry.
			if (!dirty)
				UndoHistory.Clear();
			else if (token != null && token == SaveToken && UndoHistory.Count > 0)
				return; // the same change goes on: the first state is kept
			// The stored clone is what Undo restores, so call Snapshot before changing the
			// project.
			UndoHistory.Add(new UndoState(token, (Project)project.Clone()));
			// With MAX_UNDO at 5, adding a sixth entry removes the oldest one.
			if (UndoHistory.Count > MAX_UNDO)
				UndoHistory.RemoveAt(0);
			// A new change makes the redo states invalid.
			RedoHistory.Clear();
			SaveToken = token;
			dirty = true;
			RaiseUpdate(project);
		}
		#endregion

		#region public static void Clear()
		/// <summary>
		/// Clears the undo- and redo-lists.
		/// </summary>
		public static void Clear()
		{
			UndoHistory.Clear();
			RedoHistory.Clear();
			SaveToken = null;
			RaiseUpdate(ProjectManager.Current);
		}
		#endregion
    	
    	#region public static void Saved()
    	/// <summary>
    	/// Should be called when a save operation sucessfuly
    	/// saved the project.
    	/// </summary>
    	public static void Saved()
    	{
    		dirty = false;
    		SaveToken = null;
    		RaiseUpdate(ProjectManager.Current);
    	}
    	#endregion
		
		#region public static void Undo()
		/// <summary>
		/// Performs an Undo.
		/// </summary>
		public static void Undo()
		{
			// The current project is cloned onto the redo list before it is replaced, so Redo can
			// return to it.
			if (!CanUndo)
				return;
			UndoState state = UndoHistory[UndoHistory.Count - 1];
			UndoHistory.RemoveAt(UndoHistory.Count - 1);
			RedoHistory.Add(new UndoState(state.token, (Project)ProjectManager.Current.Clone()));
			ProjectManager.Current = state.project;
			// With SaveToken reset, the next Snapshot starts a new entry even when it repeats the
			// previous token.
			SaveToken = null;
			// An undo counts as a change since the last save.
			dirty = true;
			RaiseUpdate(state.project);
		}
		#endregion
		
		#region public static void Redo()
		/// <summary>
		/// Performs a Redo.
		/// </summary>
		public static void Redo()
		{
			if (!CanRedo)
				return;
			UndoState state = RedoHistory[RedoHistory.Count - 1];
			RedoHistory.RemoveAt(RedoHistory.Count - 1);
			// Mirrors Undo: the current project moves onto the undo list.
			UndoHistory.Add(new UndoState(state.token, (Project)ProjectManager.Current.Clone()));
			ProjectManager.Current = state.project;
			SaveToken = null;
			dirty = true;
			RaiseUpdate(state.project);
    	}
		#endregion
		
		#region public static bool CanUndo
		/// <summary>
		/// Checks if there is an undo state.
		/// </summary>
		public static bool CanUndo
		{
			get
			{
				return UndoHistory.Count > 0;
			}
		}
		#endregion
		
		#region public static bool CanRedo
		/// <summary>
		/// Checks if there is a redo state.
		/// </summary>
		public static bool CanRedo
		{
			get
			{
				return RedoHistory.Count > 0;
			}
		}
		#endregion
				
		#region public static bool Dirty
		/// <summary>
		/// Returns true if the data has changed, or sets the dirty
		/// member manually.
		/// </summary>
		public static bool Dirty
		{
			get
			{
				return dirty;
			}
			// Lets callers mark a change without taking a snapshot.
			set
			{
				dirty = value;
			}
		}
		#endregion
		
		#region internal static List<UndoState> UndoHistory
		/// <summary>
		/// Created on first read. Setting null only makes the next read create a fresh list.
		/// </summary>
		internal static List<UndoState> UndoHistory
		{
			get
			{
				if (undoHistory == null)
					undoHistory = new List<UndoState>();
				return undoHistory;
			}
			set
			{
				undoHistory = value;
			}
		}
		#endregion
		
		#region internal static List<UndoState> RedoHistory
		internal static List<UndoState> RedoHistory
		{
			get
			{
				if (redoHistory == null)
					redoHistory = new List<UndoState>();
				return redoHistory;
			}
			set
			{
				redoHistory = value;
			}
		}
		#endregion
		
        #region public static event EventHandler<GenericEventArgs<Project>> Update;
        /// <summary>
        /// Raises a staticEvent
        /// </summary>
        public static event EventHandler<GenericEventArgs<Project>> Update
        {
            // Synchronized on a static accessor locks the type, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                update += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                update -= value;
            }
        }
        /// <summary>
        /// Raises the Update event,
        /// </summary>
        public static void RaiseUpdate(Project project)
        {
            // The sender is null because the controller is static. The project travels in the
            // event args.
            if (update != null)
                update(null, new GenericEventArgs<Project>(project));
        }
        #endregion

    }
    #endregion

}
