using System;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    #region public class Chapter
    /// <summary>
    /// A chapter is a position and a name in a track.
    /// Basically so you can jump directly to a position without
    /// scanning th file from the beginning, or jump to scene.
    /// </summary>
    public class Chapter : BaseArea, ICloneable, IComparable
    {
    	string name;
    	string imageFilename;
    	
    	#region public Chapter()
    	public Chapter()
    	{
    	}
    	#endregion
    	
		#region public Chapter(long position, Timestamp time)
		public Chapter(long position, Timestamp time)
		{
		}
		#endregion
    	
    	#region Name
    	/// <summary>
    	/// The name of the chapter.
    	/// </summary>
    	[XmlAttribute]
    	public string Name
    	{
    		get
    		{
    			return this.name;
    		}
    		set
    		{
    		}
    	}
		#endregion
    	
    	#region ImageFilename
    	/// <summary>
    	/// The image for the chapter (extracted from the video).
    	/// </summary>
    	[XmlAttribute]
    	public string ImageFilename
    	{
    		get
    		{
    			return this.imageFilename;
    		}
    		set
    		{
    		}
    	}
    	#endregion
    	
    	#region public override string ToString()
    	/// <summary>
    	/// Returns a string that represents the current object.
    	/// </summary>
    	public override string ToString()
    	{
    		return null;
    	}
    	#endregion

    	#region public override string ToString(string format)
    	/// <summary>
    	/// Returns a string that represents the current object according to the specified format.
    	/// </summary>
    	public override string ToString(string format)
    	{
    		return null;
    	}
    	#endregion
    	
    	#region public override object Clone()
    	/// <summary>
    	/// Creates a new object that is a copy of the current instance.
    	/// </summary>
    	public override object Clone()
    	{
    		return null;
    	}
    	#endregion
    	
    	#region public int CompareTo(object obj)
    	/// <summary>
    	/// Compares two chapters to decide wether one is "greater" than the other.
    	/// </summary>
    	public int CompareTo(object obj)
    	{
    		return 0;
    	}
    	#endregion
    }
    #endregion

}
