/*
 * General single-value input dialog. The caller sets Text as the title and optionally sets Value,
 * shows the dialog, and reads Value after DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace WMS.Class
{
    /// <summary>
    /// 输入一个值，标题由调用方设置
    /// </summary>
    public class FrmWriteSomeThing : Form
    {
        private readonly TextBox txtValue = new TextBox { Left = 12, Top = 15, Width = 260 };

        public FrmWriteSomeThing()
        {
            // Setting DialogResult on the button closes the form directly, with no Click handler.
            Button btnOk = new Button { Text = "确定", Left = 116, Top = 50, DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Left = 197, Top = 50, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { txtValue, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(285, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
        }

        /// <summary>
        /// 输入的值
        /// </summary>
        public string Value
        {
            // The value is trimmed on read, so leading and trailing spaces are dropped. Cancel
            // does not clear the text.
            get { return txtValue.Text.Trim(); }
            set { txtValue.Text = value; }
        }
    }
}
