// Stand-in for compress.exe, the DVD shrink add-on's program. "-check" tells whether this is the purchased full
// version: exit code 1 would be the full version; the stand-in always answers 0 (not a full version), so the
// purchase check stays in force. "-demo" shows the notice of the demo version.
using System;
using System.Windows.Forms;

static class Compress
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "-check") return 0;
        if (args.Length > 0 && args[0] == "-demo")
            MessageBox.Show("This is the demo version of the DVD shrink add-on. Purchase the full version to shrink DVDs.", "DVD shrink");
        return 0;
    }
}
