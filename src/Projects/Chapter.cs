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
			// A chapter is a single point, so start and end are the same.
			this.Start = this.End = position;
			this.StartTime = this.EndTime = time;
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
    			this.name = value;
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
    			this.imageFilename = value;
    		}
    	}
    	#endregion
    	
    	#region public override string ToString()
    	/// <summary>
    	/// Returns a string that represents the current object.
    	/// </summary>
    	public override string ToString()
    	{
    		// For example, "Intro (00:01:00.000)".
    		return this.name + " (" + this.StartTime + ")";
    	}
    	#endregion

    	#region public override string ToString(string format)
    	/// <summary>
    	/// Returns a string that represents the current object according to the specified format.
    	/// </summary>
    	public override string ToString(string format)
    	{
    		// The base adds start, end and duration.
    		return this.name + ": " + base.ToString(format);
    	}
    	#endregion
    	
    	#region public override object Clone()
    	/// <summary>
    	/// Creates a new object that is a copy of the current instance.
    	/// </summary>
    	public override object Clone()
    	{
    		// The constructor sets both ends to the start, so End and EndTime are copied
    		// afterwards.
    		Chapter chapter = new Chapter(this.Start, this.StartTime);
    		chapter.End = this.End;
    		chapter.EndTime = this.EndTime;
    		chapter.name = this.name;
    		chapter.imageFilename = this.imageFilename;
    		return chapter;
    	}
    	#endregion
    	
    	#region public int CompareTo(object obj)
    	/// <summary>
    	/// Compares two chapters to decide wether one is "greater" than the other.
    	/// </summary>
    	public int CompareTo(object obj)
    	{
    		// Chapters order by StartTime, not by byte Start as BaseArea does. Because Chapter
    		// re-declares IComparable, sorting uses this method. A non-Chapter makes the cast
    		// throw.
    		Chapter chapter = (Chapter)obj;
    		return this.StartTime.CompareTo(chapter.StartTime);
    	}
    	#endregion
    }
    #endregion

}
