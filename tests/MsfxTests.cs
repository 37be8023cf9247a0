/*
 * Runs the traceability platform side alone and checks what each bill ends as in the bill table,
 * read through State. An upload pass is started with tsbStart, awaited by WaitForPass and stopped
 * with tsbStop. Partner ID sync is checked for its counts, its errors and the conditions under
 * which it is refused.
 */
using DataTransport.Code;
using MsfxPrpgram;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class MsfxTests
    {
        /// <summary>
        /// Gives state and sbbs joined by a space, so "1 " means state 1 with no remark.
        /// </summary>
        private static string State(string bill) => Stubs.Value("SELECT state || ' ' || sbbs FROM bill WHERE BillCode = @b", new KeyValueModel("@b", bill));

        /// <summary>Opens the window with only the traceability platform enabled.</summary>
        internal static FrmMain OpenMsfxOnly()
        {
            Stubs.Fresh();
            new WMS.Ini(Ui.IniPath).WriteValue("FangAn", "Hyjt", "false");
            return Ui.Open();
        }

        internal static void WaitForPass(FrmMain frm)
        {
            // A pass counts as finished once 当前企业编码为空！ is logged and isOver is back to 1.
            Assert.True(Ui.Until(() => Ui.Log(frm).Contains("当前企业编码为空！") && Ui.Get<int>(frm, "isOver") == 1));
        }

        [Fact]
        public void UploadPassUploadsEachBillAndWritesBack() => Ui.Run(() =>
        {
            FrmMain frm = OpenMsfxOnly();
            Ui.Click(frm, "tsbStart");
            WaitForPass(frm);
            Ui.Click(frm, "tsbStop");
            string log = Ui.Log(frm);

            Assert.Equal("1 ", State("CG001"));
            var cg001 = Stubs.Received(18081).Single(b => (string)b["BillCode"] == "CG001");
            // CG001's uploaded body must carry both codes, the receivable quantity 120 and the
            // sender ID ENT101.
            Assert.Equal(new[] { "81000000000000000011", "81000000000000000012" }, cg001["codes"].Select(c => (string)c));
            Assert.Equal("120", (string)cg001["qu_receivable"]);
            Assert.Equal("ENT101", (string)cg001["FromUserId"]);
            // The XML file saved as 102_CG001.xml must not contain a Code="k" attribute.
            Assert.DoesNotContain(" Code=\"k\"", File.ReadAllText(Path.Combine(Ui.Dir, "102_CG001.xml")));

            // A partner without IDs is looked up by name, stored, and its ID fills the bill.
            Assert.Equal("1 ", State("XS001"));
            Assert.Equal("ENT102", Stubs.Value("SELECT EntId FROM partner WHERE dwbh = 'P02'"));
            Assert.Equal("ENT102", (string)Stubs.Received(18081).Single(b => (string)b["BillCode"] == "XS001")["ToUserId"]);

            // Refused for codes not activated: each code is marked, then the bill.
            Assert.StartsWith("2 单据XS002存在未激活", State("XS002"));
            Assert.Equal("83000000000000000032,83000000000000000033",
                string.Join(",", Stubs.Query("SELECT Code FROM code WHERE jhbs = '未激活' ORDER BY Code").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));

            // CG002's partner has no platform entry, so it ends at state 2. XT001 without codes
            // and ZP001 with an unknown bill type stay 0 and are only logged.
            Assert.Equal("2 往来单位未添加的单据", State("CG002"));
            Assert.Equal("0 ", State("XT001"));
            Assert.Contains("XT001      XSTH   无监管码", log);
            Assert.Equal("0 ", State("ZP001"));
            Assert.Contains("ZP001      赠品出库   未识别的BillType", log);
            Assert.Equal("0 ", State("CG101"));
            frm.Hide();
        });

        [Fact]
        public void StopEndsPassAtNextBillAndStartRunsAgain() => Ui.Run(() =>
        {
            FrmMain frm = OpenMsfxOnly();
            Ui.Click(frm, "tsbStart");
            Assert.True(Ui.Get<System.Windows.Forms.Timer>(frm, "timer1").Enabled);
            Ui.Click(frm, "tsbStop");
            Assert.False(Ui.Get<System.Windows.Forms.Timer>(frm, "timer1").Enabled);
            // A pass still running when 关闭 was pressed, as a tick of the timer starts it.
            Ui.Call(frm, "timer1_Tick");
            WaitForPass(frm);
            // The stop ends that pass before CG001 is sent, so CG001 is still 0.
            Assert.Equal("0 ", State("CG001"));

            Ui.Set(frm, "intervalH", 0); // that pass's countdown is over
            // Starting again runs a fresh pass, and that pass uploads CG001.
            Ui.Click(frm, "tsbStart");
            Assert.True(Ui.Until(() => State("CG001") == "1 "));
            Ui.Click(frm, "tsbStop");
            frm.Hide();
        });

        [Fact]
        public void PartnerSyncStoresFoundIdsAndCounts() => Ui.Run(() =>
        {
            Stubs.Fresh();
            // Giving E002 IDs lets both enterprises run, so two 执行完毕 lines are awaited.
            Stubs.Query("UPDATE enterprise SET EntId = 'ENT002', RefEntId = 'REF002' WHERE ErpEntId = 'E002'");
            FrmMain frm = Ui.Open();
            Ui.Click(frm, "tsmGetBusinessEntid");
            Assert.True(Ui.Until(() => Ui.Log(frm).Split('\n').Count(l => l.Contains("执行完毕")) == 2));
            string log = Ui.Log(frm);
            // One partner is found and one is not; each found partner gets both IDs stored.
            Assert.Contains("执行完毕，共成功1次，失败1次！", log);
            Assert.Contains("牡丹江新特药房请求出错：未找到企业：牡丹江新特药房！", log);
            Assert.Equal("ENT102 REF102", Stubs.Value("SELECT EntId || ' ' || RefEntId FROM partner WHERE dwbh = 'P02'"));
            Assert.Equal("ENT111 REF111", Stubs.Value("SELECT EntId || ' ' || RefEntId FROM partner WHERE dwbh = 'P11'"));

            // A failing partner query is logged and frees the job flag again.
            Stubs.Query("DROP TABLE partner");
            Ui.Click(frm, "tsmGetBusinessEntid");
            // The job is over only when "no such table: partner" is logged and isOver is 1 again.
            Assert.True(Ui.Until(() => Ui.Log(frm).Contains("no such table: partner") && Ui.Get<int>(frm, "isOver") == 1));
            frm.Hide();
        });

        [Fact]
        public void PartnerSyncIsRefusedWhileTaskOrJobRunsOrIdsAreMissing() => Ui.Run(() =>
        {
            Stubs.Fresh();
            FrmMain frm = Ui.Open();
            // Each click is refused for a different reason: first the empty current enterprise
            // code, then isOver at 0 for a running job, then the running timer. Three messages in
            // that order, and no 正在获取信息！ in the log, show that nothing started.
            Ui.Click(frm, "tsmGetBusinessEntid");
            Ui.Set(frm, "isOver", 0);
            Ui.Click(frm, "tsmGetBusinessEntid");
            Ui.Set(frm, "isOver", 1);
            Ui.Click(frm, "tsbStart");
            Ui.Click(frm, "tsmGetBusinessEntid");
            Ui.Click(frm, "tsbStop");
            Assert.True(Ui.Until(() => Ui.Messages.Count == 3));
            Assert.Contains("当前企业编码为空！", Ui.Messages[0]);
            Assert.Contains("请等待当前任务完成", Ui.Messages[1]);
            Assert.Contains("请先停止自动任务", Ui.Messages[2]);
            Assert.DoesNotContain("正在获取信息！", Ui.Log(frm));
            frm.Hide();
        });
    }
}
