using DataTransport;
using DataTransport.Code;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>Restarts the stand-ins of stubs/ with fresh sample data, and reads what they hold.</summary>
    public static class Stubs
    {
        public static DataTable Query(string sql, params KeyValueModel[] parameters) =>
            new SqlExec().GetDbAccess().ExecuteDataTable(sql, parameters);

        /// <summary>One text value of the sample database.</summary>
        public static string Value(string sql, params KeyValueModel[] parameters) =>
            Query(sql, parameters).Rows[0][0].ToString();

        /// <summary>The bills a platform stand-in took.</summary>
        public static JArray Received(int port) =>
            JArray.Parse(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString($"http://127.0.0.1:{port}/received"));

        public static void Fresh()
        {
            using (Process start = Process.Start(new ProcessStartInfo("bash", Path.Combine(Ui.Root, "stubs", "start")) { UseShellExecute = false }))
            {
                start.WaitForExit();
                Assert.Equal(0, start.ExitCode);
            }
        }
    }
}
