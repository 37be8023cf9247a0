/*
 * Drives the main window through its settings and housekeeping actions and checks the ini keys,
 * private fields and messages they leave behind. Each test opens the window and queues answers for
 * the dialogs an action will show. It then clicks the toolbar or menu item and reads the results
 * back through Ini and Ui.Get. Static state such as SqlExec.link is put back before the window is
 * hidden.
 */
using DataTransport;
using MsfxPrpgram;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WMS;
using WMS.Class;
using Xunit;

namespace Tests
{
    public class FrmMainTests
    {
        /// <summary>
        /// Reads a key from the test's ini file; a missing key gives an empty string.
        /// </summary>
        private static string Ini(string section, string key) => new Ini(Ui.IniPath).ReadValue(section, key);

        [Fact]
        public void StartMovesQueuedLinesIntoListAndDailyLogFile() => Ui.Run(() =>
        {
            FrmMain frm = Ui.Open();
            string line = "启动测试" + Guid.NewGuid();
            // Anything enqueued must show up in lstRunningInfo as an entry ending with the line,
            // and in today's Log/yyyyMMddlog.txt.
            WriteLogClass.Queue.Enqueue(line);
            ListBox list = Ui.Get<ListBox>(frm, "lstRunningInfo");
            Assert.True(Ui.Until(() => list.Items.Cast<string>().Any(i => i.EndsWith(line))));
            string file = Path.Combine(Ui.Dir, "Log", DateTime.Now.ToString("yyyyMMdd") + "log.txt");
            Assert.Contains(line, File.ReadAllText(file));

            // The list holds at most 100 entries: after 105 more lines the count is 100 and the
            // newest, 行104, is the last item.
            for (int i = 0; i < 105; i++)
            {
                frm.AddRunningInfo("行" + i);
            }
            Assert.Equal(100, list.Items.Count);
            Assert.EndsWith("行104", (string)list.Items[99]);
            frm.Hide();
        });

        [Fact]
        public void UnregisteredInstallWarnsOnEveryGatedActionAndRegisterSettingChecksAgain() => Ui.Run(() =>
        {
            FrmMain frm = Ui.Open(registered: false);
            // While unregistered the timer does not start, though tsbStart stays enabled and only
            // warns.
            Assert.False(Ui.Get<Timer>(frm, "timer1").Enabled);
            Assert.True(Ui.Get<ToolStripItem>(frm, "tsbStart").Enabled);
            string[] gated = { "tsbStart", "tsbUpdateTime", "tsbDownLoadTime", "tsmGetSomeoneEntId", "tsmGetBusinessEntid", "tsmGetHaSelf", "tsmGetHaCompany", "tsmStartOption" };
            foreach (string item in gated)
            {
                Ui.Click(frm, item);
            }
            Ui.Call(frm, "TsmUpdateCur_Click");
            // The eight gated items plus the current-company handler must give nine 请先注册！
            // messages.
            Assert.True(Ui.Until(() => Ui.Messages.Count == gated.Length + 1));
            Assert.All(Ui.Messages, m => Assert.Contains("请先注册！", m));
            Assert.False(Ui.Get<Timer>(frm, "timer1").Enabled);

            Ui.Answer<FrmSetIp>(f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = "127.0.0.1:9";
                f.AcceptButton.PerformClick();
            });
            Ui.Click(frm, "tsmRegister");
            Assert.Equal("127.0.0.1:9", Ini("Register", "Ip"));
            Assert.False(Ui.Get<ToolStrip>(frm, "toolStrip1").Enabled);
            Assert.True(Ui.Until(() => Ui.Get<ToolStrip>(frm, "toolStrip1").Enabled));
            Assert.False(Ui.Get<bool>(frm, "isRegisiter"));
            frm.Hide();
        });

        [Fact]
        public void IntervalsTakeWholeMinutesOnly() => Ui.Run(() =>
        {
            FrmMain frm = Ui.Open();
            Ui.Answer<FrmWriteSomeThing>(f => { f.Value = "7"; f.DialogResult = DialogResult.OK; });
            Ui.Click(frm, "tsbUpdateTime");
            Assert.Equal("7", Ini("Timer", "Hour"));
            // The typed number is stored as is and the field keeps it times 60: 7 gives 420, and 3
            // gives 180.
            Assert.Equal(420, Ui.Get<int>(frm, "updateTimeNum"));

            Ui.Answer<FrmWriteSomeThing>(f => { f.Value = "3"; f.DialogResult = DialogResult.OK; });
            Ui.Click(frm, "tsbDownLoadTime");
            Assert.Equal("3", Ini("Timer", "Minute"));
            Assert.Equal(180, Ui.Get<int>(frm, "downTimeNum"));

            Ui.Answer<FrmWriteSomeThing>(f => { f.Value = "半小时"; f.DialogResult = DialogResult.OK; });
            Ui.Click(frm, "tsbUpdateTime");
            // A non-integer gives one 请输入整数 warning and leaves both the ini value and the field
            // unchanged.
            Assert.Contains("请输入整数", Ui.Messages.Single());
            Assert.Equal("7", Ini("Timer", "Hour"));
            Assert.Equal(420, Ui.Get<int>(frm, "updateTimeNum"));
            frm.Hide();
        });

        [Fact]
        public void OptionsAreSavedAndReadBack() => Ui.Run(() =>
        {
            FrmMain frm = Ui.Open();
            Ui.Answer<FrmOption>(f =>
            {
                // Unchecking the first box turns isMsfx off while isHyjt stays on. Choosing Oracle
                // sets SqlExec.link and the [SQLType] SQL key.
                f.Controls.OfType<CheckBox>().First().Checked = false;
                f.Controls.OfType<ComboBox>().Single().SelectedItem = "Oracle";
                f.AcceptButton.PerformClick();
            });
            Ui.Click(frm, "tsmStartOption");
            Assert.False(Ui.Get<bool>(frm, "isMsfx"));
            Assert.True(Ui.Get<bool>(frm, "isHyjt"));
            Assert.Equal(LinkType.Oracle, SqlExec.link);
            Assert.Equal("Oracle", Ini("SQLType", "SQL"));
            // SqlExec.link is static and shared with later tests, so it goes back to SqlServer.
            SqlExec.link = LinkType.SqlServer;
            frm.Hide();
        });

        [Fact]
        public void CurrentCompanyIsSaved() => Ui.Run(() =>
        {
            FrmMain frm = Ui.Open();
            Ui.Answer<FrmWriteSomeThing>(f => { f.Value = "测试企业"; f.DialogResult = DialogResult.OK; });
            Ui.Call(frm, "TsmUpdateCur_Click");
            Assert.Equal("测试企业", Ini("Cur", "Company"));
            frm.Hide();
        });

        [Fact]
        public void TrayHidesMinimizedWindowRestoresItAndSetsAutoStart() => Ui.Run(() =>
        {
            // Under Xvfb no window is iconified, so the window is minimized before it is shown and
            // gets the Resize that Windows raises on minimizing.
            FrmMain frm = new FrmMain { WindowState = FormWindowState.Minimized };
            Ui.Call(frm, "FrmMain_Resize");
            // Minimizing takes the window off the taskbar; a double-click on the tray icon
            // restores the normal state and the taskbar button.
            Assert.False(frm.ShowInTaskbar);
            Ui.Call(frm, "notifyIcon1_DoubleClick");
            Assert.Equal(FormWindowState.Normal, frm.WindowState);
            Assert.True(frm.ShowInTaskbar);

            // tsmStartSetUp must report 设置成功！ and leave a Run entry under LocalMachine that points
            // at this executable.
            Ui.Click(frm, "tsmStartSetUp");
            Assert.Contains("设置成功！", Ui.Messages.Single());
            using (var run = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
            {
                Assert.Equal(Application.ExecutablePath, run.GetValue("脉家信息对接系统"));
            }
        });
    }
}
