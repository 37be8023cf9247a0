/*
 * Checks the start-up read of enterprise settings. For either database type chosen in the ini
 * file, both enterprises must load with their keys. A failing read must reach the running list and
 * the daily log file while the window stays usable.
 */
using DataTransport;
using DataTransport.Code;
using MsfxPrpgram;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        [Theory]
        [InlineData("SqlServer")]
        [InlineData("Oracle")]
        public void StartLoadsEnterprisesFromChosenDatabase(string sqlType) => Ui.Run(() =>
        {
            Stubs.Fresh();
            // This is written before Open so that start-up uses this database type.
            new WMS.Ini(Ui.IniPath).WriteValue("SQLType", "SQL", sqlType);
            FrmMain frm = Ui.Open();
            Assert.Equal(sqlType, SqlExec.link.ToString());
            List<Method> list = Ui.Get<List<Method>>(frm, "serverList");
            Assert.Equal(new[] { "E001", "E002" }, list.Select(m => m.ErpEntId));
            Assert.Equal("appkey001", list[0].AppKey);
            Assert.Equal("REF001", list[0].RefEntId);
            // SqlExec.link is static, so it is reset for the tests that follow.
            SqlExec.link = LinkType.SqlServer;
            frm.Hide();
        });

        [Fact]
        public void FailingReadAtStartIsLoggedAndWindowStaysUsable() => Ui.Run(() =>
        {
            Stubs.Fresh();
            // Deleting this proc_sql row makes the start-up read fail with 未知的过程或类型.
            new SqlExec().GetDbAccess().ExecuteNonQuery("DELETE FROM proc_sql WHERE type = @type", new[] { new KeyValueModel("@type", "读取企业配置") });
            FrmMain frm = Ui.Open();
            Assert.True(Ui.Until(() => Ui.Log(frm).Contains("未知的过程或类型")));
            string file = Path.Combine(Ui.Dir, "Log", DateTime.Now.ToString("yyyyMMdd") + "log.txt");
            Assert.True(Ui.Until(() => File.Exists(file) && File.ReadAllText(file).Contains("未知的过程或类型")));
            // After the failure serverList must be empty rather than null, and the toolbar must
            // still be enabled.
            Assert.Empty(Ui.Get<List<Method>>(frm, "serverList"));
            Assert.True(Ui.Get<System.Windows.Forms.ToolStrip>(frm, "toolStrip1").Enabled);
            frm.Hide();
        });
    }
}
