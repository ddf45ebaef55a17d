/*
 * Holds a project's disc menus in order, with lookup by name, key or instance, and remembers which
 * menu the disc starts with. Name lookups go through IndexByName and take the first match. Clone
 * copies each menu and keeps the startup choice pointing at the matching copy.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TORBENIX.Projects.DiskMenus
{
    #region public class MenuList
	/// <summary>
	/// This class contains a list of menu's. 
	/// </summary>
	public class MenuList : List<DiskMenu>, ICloneable
	{
		private DiskMenu startupMenu;

		#region public DiskMenu StartupMenu
		/// <summary>
		/// The menu the disc starts with; the first menu when none was set.
		/// </summary>
		public DiskMenu StartupMenu
		{
			// When no startup menu is set, the first menu is used; an empty list with none set
			// gives null.
			get { return (this.startupMenu != null || this.Count == 0) ? this.startupMenu : this[0]; }
			set { this.startupMenu = value; }
		}
		#endregion

		#region public bool Contains(string name)
		public bool Contains(string name)
		{
			return IndexByName(name) != -1;
		}

		private int IndexByName(string name)
		{
			for (int i = 0; i < Count; i++)
			{
				if (name == this[i].Name)
					return i;
			}

			return -1;
		}
		#endregion
			
		#region public int IndexByKey(string key)
		public int IndexByKey(string key)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Key == key)
					return i;
			}

			return -1;
		}
		#endregion
			
		#region public int IndexOf(DiskMenu menu)
		/// <summary>
		/// Hides List.IndexOf, matching with the == operator instead of the default equality
		/// comparer.
		/// </summary>
		public new int IndexOf(DiskMenu menu)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i] == menu)
					return i;
			}

			return -1;
		}
		#endregion
					
			#region public DiskMenu this[string name]
			public DiskMenu this[string name]
			{
				get
				{
					int index = IndexByName(name);
					return index != -1 ? this[index] : null;
				}
				set
				{
					// Replaces the first menu with this name, or appends value when none has it;
					// value's own name is not compared.
					int index = IndexByName(name);
					if (index != -1)
						this[index] = value;
					else
						Add(value);
				}
			}
			#endregion
			
		#region public object Clone()
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public object Clone()
		{
			MenuList list = new MenuList();
			foreach (DiskMenu menu in this)
			{
				DiskMenu copy = (DiskMenu)menu.Clone();
				list.Add(copy);
				// Maps the startup menu to its copy so the clone does not point back into this
				// list; if none was set, the clone also falls back to its first menu.
				if (menu == this.startupMenu)
					list.startupMenu = copy;
			}
			return list;
		}
		#endregion
    }
    #endregion
}
