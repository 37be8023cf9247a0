/*
 * Checks the manual partner-ID path and the list of refused uploads. The path runs through three
 * dialogs: an enterprise pick, a unit pick and an ID entry form. Choose queues the answer to each
 * pick dialog before the menu click that opens them, in the order they appear.
 */
using MsfxPrpgram;
using SelectForms;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PickDialogTests
    {
        /// <summary>
        /// Reads partner P03's EntId/RefEntId; "/" means both are still empty.
        /// </summary>
        private static string PartnerIds() => Stubs.Value("SELECT EntId || '/' || RefEntId FROM partner WHERE dwbh = 'P03'");

        /// <summary>Answers the next SelectForm by choosing a row (or cancelling, with row -1).</summary>
        private static void Choose(int row, string title = null) => Ui.Answer<SelectForm>(f =>
        {
            if (title != null)
            {
                Assert.Equal(title, f.Text);
            }
            if (row < 0)
            {
                f.CancelButton.PerformClick();
                return;
            }
            DataGridView grid = f.Controls.OfType<DataGridView>().Single();
            // Rows count from 0, and the chosen row's first cell becomes current before the dialog
            // is accepted.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            f.AcceptButton.PerformClick();
        });

        [Fact]
        public void ChosenPartnerGetsEnteredIds() => Ui.Run(() =>
        {
            Stubs.Fresh();
            FrmMain frm = Ui.Open();
            Choose(0, "选择企业");
            Choose(2, "选择单位");
            // The third unit is partner P03, the one PartnerIds reads.
            Ui.Answer<FrmSelectMsfx>(f =>
            {
                Assert.Equal("牡丹江新特药房", f.EntName);
                TextBox[] boxes = f.Controls.OfType<TextBox>().ToArray();
                // The second and third text boxes, in control order, take EntId and RefEntId.
                boxes[1].Text = "ENT103";
                boxes[2].Text = "REF103";
                f.AcceptButton.PerformClick();
            });
            Ui.Click(frm, "tsmGetSomeoneEntId");
            Assert.True(Ui.Until(() => Ui.Messages.Count == 1));
            Assert.Contains("更新成功", Ui.Messages[0]);
            Assert.Equal("ENT103/REF103", PartnerIds());
            frm.Hide();
        });

        [Fact]
        public void CancellingAnyStepChangesNothing() => Ui.Run(() =>
        {
            Stubs.Fresh();
            FrmMain frm = Ui.Open();
            // Three attempts are made, each cancelled one step later: at the enterprise pick, at
            // the unit pick, then at the ID form.
            Choose(-1);
            Ui.Click(frm, "tsmGetSomeoneEntId");
            Choose(0);
            Choose(-1);
            Ui.Click(frm, "tsmGetSomeoneEntId");
            Choose(0);
            Choose(2);
            Ui.Answer<FrmSelectMsfx>(f => f.CancelButton.PerformClick());
            Ui.Click(frm, "tsmGetSomeoneEntId");
            Assert.Empty(Ui.Messages);
            // No message and still-empty IDs show that no cancel wrote anything.
            Assert.Equal("/", PartnerIds());
            frm.Hide();
        });

        [Fact]
        public void RefusedUploadIsListedWithItsReason() => Ui.Run(() =>
        {
            FrmMain frm = MsfxTests.OpenMsfxOnly();
            Ui.Click(frm, "tsbStart");
            MsfxTests.WaitForPass(frm);
            Ui.Click(frm, "tsbStop");
            string[][] rows = null;
            Ui.Answer<FrmDjbhState>(f =>
            {
                rows = f.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray()).ToArray();
                f.Close();
            });
            Ui.Click(frm, "tsbError");
            // Only the refused bills CG002 and XS002 are listed, with bill code, bill type,
            // partner name and reason as columns.
            Assert.Equal(new[] { "CG002", "XS002" }, rows.Select(r => r[0]));
            Assert.Equal("销售出库 哈尔滨龙江医药有限公司", rows[1][1] + " " + rows[1][2]);
            Assert.StartsWith("单据XS002存在未激活的码：83000000000000000032", rows[1][3]);
            frm.Hide();
        });
    }
}
