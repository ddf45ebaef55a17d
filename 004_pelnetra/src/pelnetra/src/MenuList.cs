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
		#region public bool Contains(string name)
		public bool Contains(string name)
		{
			return false;
		}
		#endregion
			
		#region public int IndexByKey(string key)
		public int IndexByKey(string key)
		{
			return 0;
		}
		#endregion
			
		#region public int IndexOf(DiskMenu menu)
		public int IndexOf(DiskMenu menu)
		{
			return 0;
		}
		#endregion
					
			#region public DiskMenu this[string name]
			public DiskMenu this[string name]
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
			
		#region public object Clone()
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public object Clone()
		{
			return null;
		}
		#endregion
    }
    #endregion
}
