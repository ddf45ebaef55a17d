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
		public ElementList()
		{
		}

		/// <summary>
		/// Creates a copy of the elements of source, which belong to the given menu.
		/// </summary>
		public ElementList(ElementList source, DiskMenu menu)
		{
			foreach (Element element in source)
			{
				Element copy = (Element)element.Clone();
				copy.Menu = menu;
				Add(copy);
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public object Clone()
		{
			// These copies keep the Menu of the source elements.
			ElementList list = new ElementList();
			foreach (Element element in this)
				list.Add((Element)element.Clone());
			return list;
		}
    }
    #endregion
}
