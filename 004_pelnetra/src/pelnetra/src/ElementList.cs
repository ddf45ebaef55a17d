using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TORBENIX.Projects.DiskMenus
{
    #region public class ElementList
	/// <summary>
	/// This class combines a list of elements, and it is itself
	/// an element too.
	/// </summary>
	public class ElementList : List<Element>, ICloneable
	{
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public object Clone()
		{
			return null;
		}
    }
    #endregion
}
