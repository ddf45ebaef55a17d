using System.Xml.XPath;
using System.Windows.Forms;
using DrvBasics;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using TORBENIX.Authoring.Jobs;
using TORBENIX.Projects;

namespace TORBENIX.Authoring
{
    /// <summary>
    /// These are bit flags, combined with |. Run fixes the order they execute in, not these values.
    /// </summary>
    public enum Steps
    {
        Prepare = 0x1,
        Author = 0x2,
        Write = 0x4,
        FAT32 = 0x8,
        Shrink = 0x10,
        Image = 0x20
    }

    /// <summary>
    /// A project on its way to the disc: the steps that author it into the output folder and write it.
    /// </summary>
    public class DiskProject
    {
        public enum Type { format2, format3, format4 }

        private Project project;
        private string outputFolder;
        private string temporaryFolder;
        private Type formatType;
        private Steps currentStep;
        private AuthoringDVD authDVD;
        private AuthoringJob job;
        private WriterInterfaceGeneric writer;
        /// <summary>
        /// This is set on the UI thread by Abort and read on the worker thread between and inside
        /// steps.
        /// </summary>
        private volatile bool aborted;
        /// <summary>
        /// The image file lies in the output folder beside the project folder, so clearing that
        /// folder leaves it.
        /// </summary>
        public string isoName;

        /// <param name="format">format2: DVD, format3: AVCHD, format4: Blu-ray</param>
        public DiskProject(Project project, string outputFolder, string temporaryFolder, Type format)
        {
            this.project = project;
            this.outputFolder = outputFolder;
            // A null or empty temporary folder falls back to the system temp path.
            this.temporaryFolder = string.IsNullOrEmpty(temporaryFolder) ? Path.GetTempPath() : temporaryFolder;
            this.formatType = format;
            this.isoName = Path.Combine(outputFolder, project.ValidName + ".iso");
        }

        public Type FormatType
        {
            get { return this.formatType; }
        }

        /// <summary>folder the project is authored into (holds VIDEO_TS or BDMV)</summary>
        public string CombinedProjectFolder
        {
            get { return Path.Combine(this.outputFolder, this.project.ValidName); }
        }

        // Blu-ray written as images (isoBd.iso, isoMeta.iso) for factory players
        public bool BlueRayIsFactoryCompatibel { get; set; }

        /// <summary>makes sure the folder the image is made from exists; emptied first when clear is set</summary>
        public bool PrepareImageFolder(bool clear)
        {
            // Clearing also deletes a VIDEO_TS from an earlier run that Shrink could otherwise
            // work on.
            if (clear && Directory.Exists(this.CombinedProjectFolder))
                Directory.Delete(this.CombinedProjectFolder, true);
            return Directory.CreateDirectory(this.CombinedProjectFolder).Exists;
        }

        /// <summary>true when the folder holds an authored disc to make the image of</summary>
        public bool BurnImageIsAvalible()
        {
            // An existing but empty folder counts as no image available.
            return Directory.Exists(this.CombinedProjectFolder) && Directory.GetFileSystemEntries(this.CombinedProjectFolder).Length > 0;
        }

        public Steps CurrentStep
        {
            get { return this.currentStep; }
        }

        public bool Aborted
        {
            get { return this.aborted; }
        }

        /// <summary>what the current step is working on, for the status line</summary>
        public string StatusText
        {
            get
            {
                if (this.currentStep == Steps.Author && this.job != null)
                    return "Authoring " + this.job;
                WriterInterfacePoint point = this.writer as WriterInterfacePoint;
                // A percentage is shown only for WriterInterfacePoint. The cast truncates, so 57.9
                // shows as 57%.
                if ((this.currentStep == Steps.Write || this.currentStep == Steps.Image) && point != null)
                    return this.currentStep + " (" + (int)point.GetProgress().Progress + "%)";
                return this.currentStep.ToString();
            }
        }

        /// <summary>
        /// Runs the given steps in their order: Prepare, Author, Shrink, Image, Write.
        /// Returns false when a step fails or the run is aborted.
        /// </summary>
        public bool Run(Steps steps, WriterInterfaceGeneric writer, IntPtr progressHandle)
        {
            this.writer = writer;
            // The segment lists are copied so that Prepare can replace each recording's entry
            // without touching the project's tracks.
            List<List<string>> files = new List<List<string>>();
            foreach (VideoTrack track in this.project.VideoTracks)
            {
                List<string> segments = new List<string>();
                foreach (string segment in track.FileSegments)
                    segments.Add(segment);
                files.Add(segments);
            }
            // Prepare must come before Author, because Author takes the files Prepare puts in
            // place.
            if ((steps & Steps.Prepare) != 0 && !this.Step(Steps.Prepare, () => this.Prepare(files)))
                return false;
            if ((steps & Steps.Author) != 0 && !this.Step(Steps.Author, () => this.Author(files)))
                return false;
            if ((steps & Steps.Shrink) != 0 && !this.Step(Steps.Shrink, () => this.Shrink()))
                return false;
            if ((steps & Steps.Image) != 0 && !this.Step(Steps.Image, () => this.CreateImage(progressHandle)))
                return false;
            // With Image in the run, the ISO file made by the step before is burned; otherwise the
            // folder is written directly.
            if ((steps & Steps.Write) != 0 && !this.Step(Steps.Write, () => (steps & Steps.Image) != 0
                    ? writer.WriteImage(this.isoName, progressHandle)
                    : writer.Write(this.CombinedProjectFolder, progressHandle)))
                return false;
            return true;
        }

        private bool Step(Steps step, Func<bool> work)
        {
            // An abort between steps stops the run before the next step begins, and CurrentStep
            // keeps the last step run.
            if (this.aborted)
                return false;
            this.currentStep = step;
            // A step that returns true after an abort still counts as failed.
            return work() && !this.aborted;
        }

        /// <summary>converts each recording (its files joined) into the temporary folder, the files authoring takes</summary>
        private bool Prepare(List<List<string>> files)
        {
            Directory.CreateDirectory(this.temporaryFolder);
            // An abort ends the loop early. The true result is still turned into false by Step.
            for (int i = 0; i < files.Count && !this.aborted; i++)
            {
                // numbered: recordings from different folders may share a file name
                string prepared = Path.Combine(this.temporaryFolder, (i + 1) + "_" + Path.GetFileName(files[i][0]));
                // Segments are joined byte by byte in list order, and a file of the same name is
                // overwritten. For example, the first recording of clip.mts becomes 1_clip.mts.
                using (FileStream target = File.Create(prepared))
                    foreach (string segment in files[i])
                        using (FileStream source = File.OpenRead(segment))
                            source.CopyTo(target);
                // From here on every recording is a single file.
                files[i] = new List<string> { prepared };
            }
            return true;
        }

        /// <summary>lays the recordings out as the titles of the disc</summary>
        private bool Author(List<List<string>> files)
        {
            // The second argument is true for AVCHD and Blu-ray.
            this.authDVD = new AuthoringDVD(this.CombinedProjectFolder, this.formatType != Type.format2);
            this.authDVD.Begin();
            foreach (List<string> recording in files)
            {
                // The job is kept in a field so StatusText can name the recording in progress.
                this.job = new AuthoringJob(recording, this.authDVD);
                this.job.Run();
            }
            this.authDVD.End();
            return true;
        }

        /// <summary>shrinks the authored DVD with the DVD shrink add-on to fit a single-layer disc</summary>
        private bool Shrink()
        {
            Compress compress = new Compress();
            if (!compress.IsInstalled)
                throw new InvalidOperationException("The DVD shrink add-on is not installed.");
            if (!compress.IsFullversion)
            {
                compress.ShowDemoScreen();
                throw new InvalidOperationException("The DVD shrink add-on is not a full version.");
            }
            string shrunk = this.CombinedProjectFolder + "_shrink";
            // the authored DVD, of this run or of an earlier one
            string disc = Path.Combine(this.CombinedProjectFolder, "VIDEO_TS");
            compress.CompressDisk(disc, Path.Combine(shrunk, "VIDEO_TS"), 4480);
            // The original is deleted only after CompressDisk has returned, and the shrunk copy
            // takes its path, so Image and Write find it where they expect it.
            Directory.Delete(disc, true);
            Directory.Move(Path.Combine(shrunk, "VIDEO_TS"), disc);
            Directory.Delete(shrunk, true);
            return true;
        }

        private bool CreateImage(IntPtr progressHandle)
        {
            if (this.formatType == Type.format2)
                return this.writer.CreateDvdImage(this.CombinedProjectFolder, this.isoName, progressHandle);
            WriterInterfacePoint point = this.writer as WriterInterfacePoint;
            if (point != null)
                return point.CreateBdImage(this.CombinedProjectFolder, this.isoName, progressHandle);
            // A writer of any other type throws InvalidCastException here.
            return ((WriterInterfaceImgBurnIntern)this.writer).CreateBdImage(this.CombinedProjectFolder, this.isoName, progressHandle);
        }

        public void Abort()
        {
            // The flag is set before the callbacks, so Step reports failure even if the current
            // work returns true.
            this.aborted = true;
            if (this.authDVD != null)
                this.authDVD.Abort();
            if (this.writer != null)
                this.writer.Abort();
        }
    }
} // eof namespace
