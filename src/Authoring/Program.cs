/*
 * Entry point. The first argument names a project, which is loaded if it exists or otherwise
 * created. The optional verb chooses the action: no verb opens FinalizeForm, add imports files as
 * video tracks and saves, menu opens the editor on the startup menu, info edits one recording,
 * preview shows the startup menu, and devices prints the device list. Returns 0 on success and 1
 * for missing arguments, an unknown verb, an unknown recording or no device list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TORBENIX.Authoring.DiskMenus;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Services;

namespace TORBENIX.Authoring
{
    /// <summary>
    /// The start: TORBENIX.exe &lt;project&gt; [add &lt;file&gt;... | menu | info &lt;recording&gt; | preview | devices]
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("TORBENIX.exe <project> [add <file>... | menu | info <recording> | preview | devices]");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Help and ProjectsPath are set before any ProjectManager call. CreateDirectory does
            // nothing when the folder already exists.
            string dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORBENIX");
            TORBENIX.Basics.Help.Helper = new TORBENIX.Basics.Help(Application.StartupPath, dataDirectory);
            Project.ProjectsPath = Path.Combine(dataDirectory, "Projects");
            Directory.CreateDirectory(Project.ProjectsPath);

            Project project = ProjectManager.CheckProjectExists(args[0]) ? ProjectManager.Load(args[0]) : ProjectManager.New(args[0]);
            // Without a verb, the empty string selects the finalize window.
            string verb = args.Length > 1 ? args[1] : "";
            switch (verb)
            {
                case "":
                    Application.Run(new FinalizeForm());
                    break;
                case "add":
                    // Everything after "add" is a file. With no files the array is empty.
                    string[] files = new string[args.Length - 2];
                    Array.Copy(args, 2, files, 0, files.Length);
                    ProjectManager.AddVideoTracks(files);
                    ProjectManager.Save();
                    break;
                case "menu":
                    Application.Run(new MenuView(ProjectMenu(project)));
                    break;
                case "info":
                    RecordingInfoForm form = new RecordingInfoForm();
                    // Matched by exact Name. Only a dialog closed with OK saves the project.
                    form.VideoTrack = project.VideoTracks.Find(t => t.Name == args[2]);
                    if (form.VideoTrack == null)
                    {
                        Console.Error.WriteLine("No recording " + args[2] + " in " + project.Name);
                        return 1;
                    }
                    if (form.ShowDialog() == DialogResult.OK)
                        ProjectManager.Save();
                    break;
                case "preview":
                    DiskMenu menu = ProjectMenu(project);
                    // The preview reads the menu's XML file and is told whether the menu is 16:9.
                    Application.Run(new PreviewMenu(menu.XmlPath, menu.AspectRatio == AspectRatio.AR_16_9));
                    break;
                case "devices":
                    Dictionary<int, DeviceInfoService.Device> devices;
                    // An exception and a null list both end with exit code 1, each with its own
                    // message.
                    try
                    {
                        devices = DeviceInfoService.Devices;
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("No device list: " + e.Message);
                        return 1;
                    }
                    if (devices == null)
                    {
                        Console.Error.WriteLine("No device list: the service refused it");
                        return 1;
                    }
                    foreach (DeviceInfoService.Device device in devices.Values)
                        Console.WriteLine(device.ID + "\t" + device.Name + "\t" + device.Category + "\t" + device.Resolution);
                    break;
                default:
                    Console.Error.WriteLine("Unknown verb " + verb);
                    return 1;
            }
            return 0;
        }

        // the project's startup menu; a project without one gets a new, saved menu
        private static DiskMenu ProjectMenu(Project project)
        {
            // When the project has no startup menu, a new menu named after the project is added
            // and the project saved. Whatever StartupMenu holds after that is returned.
            if (project.DiskMenus.StartupMenu == null)
            {
                DiskMenu menu = new DiskMenu();
                menu.Name = project.Name;
                project.DiskMenus.Add(menu);
                ProjectManager.Save();
            }
            return project.DiskMenus.StartupMenu;
        }
    }
}
