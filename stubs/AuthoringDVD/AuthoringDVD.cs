// Stand-in for the DVD/Blu-ray authoring engine (AuthoringDVD), which is not available: it lays the
// prepared recordings out as a disc folder (VIDEO_TS for DVD, BDMV for Blu-ray/AVCHD) by copying their
// files in. No transcoding, no menus.
using System;
using System.Collections.Generic;
using System.IO;

namespace TORBENIX.Authoring
{
	public class AuthoringDVD
	{
		private readonly string outputFolder;
		private readonly bool blueRay;
		private int titles;
		private long bytesWritten;
		private volatile bool abort;

		/// <param name="outputFolder">folder that receives VIDEO_TS or BDMV</param>
		/// <param name="blueRay">true: BDMV layout (Blu-ray, AVCHD), false: VIDEO_TS (DVD)</param>
		public AuthoringDVD(string outputFolder, bool blueRay)
		{
			this.outputFolder = outputFolder;
			this.blueRay = blueRay;
		}

		public string OutputFolder => this.outputFolder;

		/// <summary>VIDEO_TS or BDMV folder inside the output folder</summary>
		public string DiscFolder => Path.Combine(this.outputFolder, this.blueRay ? "BDMV" : "VIDEO_TS");

		public long BytesWritten => this.bytesWritten;

		/// <summary>Starts an empty disc layout (removes an earlier one).</summary>
		public void Begin()
		{
			if (Directory.Exists(this.DiscFolder))
				Directory.Delete(this.DiscFolder, true);
			Directory.CreateDirectory(this.DiscFolder);
			if (this.blueRay)
				Directory.CreateDirectory(Path.Combine(this.DiscFolder, "STREAM"));
			else
				Directory.CreateDirectory(Path.Combine(this.outputFolder, "AUDIO_TS"));
			this.titles = 0;
			this.bytesWritten = 0;
			this.abort = false;
		}

		/// <summary>Adds a recording (its files in order) as the next title.</summary>
		public void AddTitle(IList<string> files)
		{
			this.titles++;
			byte[] buffer = new byte[1 << 20];
			for (int i = 0; i < files.Count; i++)
			{
				// DVD: one VOB per file of the title; Blu-ray: the files joined into one stream
				string target = this.blueRay
					? Path.Combine(Path.Combine(this.DiscFolder, "STREAM"), string.Format("{0:00000}.m2ts", this.titles))
					: Path.Combine(this.DiscFolder, string.Format("VTS_{0:00}_{1}.VOB", this.titles, i + 1));
				using (FileStream src = File.OpenRead(files[i]))
				using (FileStream dst = new FileStream(target, this.blueRay && i > 0 ? FileMode.Append : FileMode.Create))
				{
					int read;
					while ((read = src.Read(buffer, 0, buffer.Length)) > 0)
					{
						if (this.abort)
							throw new OperationCanceledException("Authoring aborted");
						dst.Write(buffer, 0, read);
						this.bytesWritten += read;
					}
				}
			}
		}

		/// <summary>Writes the disc's index of titles (VIDEO_TS.IFO or index.bdmv).</summary>
		public void End()
		{
			string index = Path.Combine(this.DiscFolder, this.blueRay ? "index.bdmv" : "VIDEO_TS.IFO");
			File.WriteAllText(index, "TITLES " + this.titles + "\n");
		}

		public void Abort()
		{
			this.abort = true;
		}
	}
}
