/*
 * Exercises the group platform actions against the servers and data set up by Stubs.Fresh. These
 * actions fetch the own company record into the ini file, sync partner companies page by page into
 * the Company table, and run an upload pass that sends in and out bills and writes their state
 * back. Progress is judged from the running log text, counted per line where a sync may run more
 * than once.
 */
using MsfxPrpgram;
using MsfxPrpgram.HaYaoJiTuan;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    public class HayaoTests
    {
        /// <summary>
        /// Counts completed partner syncs by their 第3同步往来单位成功 lines, the third page being the last
        /// of the 250 records.
        /// </summary>
        private static int SyncsDone(FrmMain frm) => Ui.Log(frm).Split('\n').Count(l => l.Contains("第3同步往来单位成功"));

        [Fact]
        public void SelfRecordIsSavedAndFailedLoginLogged() => Ui.Run(() =>
        {
            Stubs.Fresh();
            FrmMain frm = Ui.Open();
            Ui.Click(frm, "tsmGetHaSelf");
            WMS.Ini ini = new WMS.Ini(Ui.IniPath);
            Assert.Equal("HY0001 1001 张三 U001 hayao", string.Join(" ", new[] { "corpCode", "corpId", "userDisplayName", "userId", "HyuserName" }.Select(k => ini.ReadValue("HaYao", k))));
            Assert.Contains("获取当前企业信息成功:1001", Ui.Log(frm));

            // A wrong password must turn the same action into a logged 获取当前企业信息失败 carrying the
            // platform's message.
            HaMethod.Password = "wrong";
            Ui.Click(frm, "tsmGetHaSelf");
            Assert.Contains("获取当前企业信息失败:用户名或密码错误", Ui.Log(frm));
            frm.Hide();
        });

        [Fact]
        public void PartnerSyncMergesAllPagesOnce() => Ui.Run(() =>
        {
            Stubs.Fresh();
            FrmMain frm = Ui.Open(); // enterprise E002 has no traceability IDs, which this sync does not need
            Ui.Click(frm, "tsmGetHaCompany");
            Assert.True(Ui.Until(() => SyncsDone(frm) == 1));
            // The 250 companies are planned in 3 requests, one for each page.
            Assert.Contains("计划同步250个往来单位，分3次进行！", Ui.Log(frm));
            Ui.Click(frm, "tsmGetHaCompany");
            Assert.True(Ui.Until(() => SyncsDone(frm) == 2));
            // After two runs there are still 250 rows, the highest corpId is 2250 and its name is
            // 往来企业250, so the second run added no duplicates.
            Assert.Equal("250 2250 往来企业250", Stubs.Value("SELECT COUNT(*) || ' ' || MAX(corpId) || ' ' || (SELECT corpName FROM Company WHERE corpId = 2250) FROM Company"));
            frm.Hide();
        });

        [Fact]
        public void FailingPageStopsPartnerSync() => Ui.Run(() =>
        {
            Stubs.Fresh();
            // A platform whose second page fails.
            HttpListener platform = new HttpListener();
            platform.Prefixes.Add("http://127.0.0.1:18083/");
            platform.Start();
            int pages = 0;
            new Thread(() =>
            {
                while (platform.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = platform.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return; // closed at the end of the test
                    }
                    string path = context.Request.Url.AbsolutePath;
                    // Only /api/companies requests count as pages; login gives a token and
                    // /api/companies/count gives 250.
                    pages += path == "/api/companies" ? 1 : 0;
                    string data = path == "/api/login" ? "{\"token\":\"t\"}" : path == "/api/companies/count" ? "250"
                        : pages == 1 ? "[" + string.Join(",", Enumerable.Range(1, 100).Select(i => "{\"corpId\":" + i + "}")) + "]" : null;
                    // The first page returns 100 records, and any later page gets success false
                    // with 服务繁忙.
                    byte[] body = Encoding.UTF8.GetBytes(data == null ? "{\"success\":false,\"msg\":\"服务繁忙\"}" : "{\"success\":true,\"data\":" + data + "}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            FrmMain frm = Ui.Open();
            HaMethod.Url = "http://127.0.0.1:18083";
            Ui.Click(frm, "tsmGetHaCompany");
            Assert.True(Ui.Until(() => Ui.Log(frm).Contains("第2同步往来单位出错服务繁忙！")));
            // The wait gives a third request time to arrive if the sync kept going. Exactly two
            // pages means it stopped, and the 100 rows of page one were kept.
            Thread.Sleep(500);
            Assert.Equal(2, pages);
            Assert.Equal("100", Stubs.Value("SELECT COUNT(*) FROM Company"));
            platform.Close();
            frm.Hide();
        });

        [Fact]
        public void UploadPassSendsGroupBillsAndWritesBack() => Ui.Run(() =>
        {
            Stubs.Fresh();
            // With Msfx off, only the group platform takes part in the pass.
            new WMS.Ini(Ui.IniPath).WriteValue("FangAn", "Msfx", "false");
            FrmMain frm = Ui.Open();
            Ui.Click(frm, "tsbStart");
            Assert.True(Ui.Until(() => Ui.Log(frm).Contains("条出库单据信息") && Ui.Get<int>(frm, "isOver") == 1));
            Ui.Click(frm, "tsbStop");
            // The out bill CK001 and one in bill end at state 1. The other in bill, RK002, has no
            // supervision codes, so it stays 0 and is logged as failed.
            Assert.Equal("1 1 0", Stubs.Value("SELECT (SELECT state FROM hy_out WHERE INVNO = 'CK001') || ' ' || GROUP_CONCAT(state, ' ') FROM hy_in"));
            Assert.Contains("RK002-类型HYRK上传失败单据RK002没有监管码", Ui.Log(frm));
            var received = Stubs.Received(18082);
            // Bodies received on port 18082 must carry RK001's two codes in CURCODE and CK001's
            // TONO.
            Assert.Equal(new[] { "87000000000000000071", "87000000000000000072" }, received.Single(b => (string)b["IN_NO"] == "RK001")["CURCODE"].Select(c => (string)c));
            Assert.Equal("HY0102", (string)received.Single(b => (string)b["INVNO"] == "CK001")["TONO"]);
            frm.Hide();
        });
    }
}
