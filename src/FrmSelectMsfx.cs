/*
 * Modal dialog for entering a counterpart's two identifiers. The caller sets EntName for display,
 * shows the dialog, and after DialogResult.OK reads EntId and RefEntId. Those two properties are
 * copied from the text boxes only when OK is clicked.
 */
using System.Windows.Forms;

namespace MsfxPrpgram
{
    /// <summary>
    /// 输入往来单位的企业编码
    /// </summary>
    public class FrmSelectMsfx : Form
    {
        /// <summary>
        /// Read-only, because the name is only displayed and is set through EntName.
        /// </summary>
        private readonly TextBox txtEntName = new TextBox { Left = 90, Top = 12, Width = 200, ReadOnly = true };
        private readonly TextBox txtEntId = new TextBox { Left = 90, Top = 42, Width = 200 };
        private readonly TextBox txtRefEntId = new TextBox { Left = 90, Top = 72, Width = 200 };

        public FrmSelectMsfx()
        {
            Button btnOk = new Button { Text = "确定", Left = 134, Top = 108 };
            Button btnCancel = new Button { Text = "取消", Left = 215, Top = 108, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                // The values are trimmed. Cancel skips this handler, so EntId and RefEntId keep
                // their earlier values, which are null by default.
                EntId = txtEntId.Text.Trim();
                RefEntId = txtRefEntId.Text.Trim();
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "单位名称", Left = 12, Top = 15, Width = 75 }, txtEntName,
                new Label { Text = "企业编码", Left = 12, Top = 45, Width = 75 }, txtEntId,
                new Label { Text = "企业ID", Left = 12, Top = 75, Width = 75 }, txtRefEntId,
                btnOk, btnCancel
            });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "获取指定单位编码";
            ClientSize = new System.Drawing.Size(305, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
        }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string EntName
        {
            get { return txtEntName.Text; }
            set { txtEntName.Text = value; }
        }

        /// <summary>
        /// This is not linked to the text box, so setting it before showing the dialog does not
        /// prefill txtEntId.
        /// </summary>
        public string EntId { get; set; }

        public string RefEntId { get; set; }
    }
}
