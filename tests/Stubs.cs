using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>Restarts the stand-ins of stubs/ with fresh sample data.</summary>
    public static class Stubs
    {
        public static void Fresh()
        {
            string dir = Ui.Dir;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            using (Process start = Process.Start(new ProcessStartInfo("bash", Path.Combine(dir, "stubs", "start")) { UseShellExecute = false }))
            {
                start.WaitForExit();
                Assert.Equal(0, start.ExitCode);
            }
        }
    }
}
