/*
 * Settings dialog backed by ini/cb_habit.ini under the application folder. The constructor loads
 * two on/off flags and the database type into the controls. OK writes all three back and closes
 * with DialogResult.OK, while Cancel writes nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WMS;

namespace MsfxPrpgram
{
    /// <summary>
    /// 设置启用项：码上放心、哈药集团和数据库类型
    /// </summary>
    public class FrmOption : Form
    {
        /// <summary>
        /// Constructing Ini creates the folder and an empty file when they are missing.
        /// </summary>
        private readonly Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));
        private readonly CheckBox chkMsfx = new CheckBox { Text = "启用码上放心", Left = 12, Top = 12, Width = 200 };
        private readonly CheckBox chkHyjt = new CheckBox { Text = "启用哈药集团", Left = 12, Top = 40, Width = 200 };
        private readonly ComboBox cmbSql = new ComboBox { Left = 90, Top = 70, Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };

        public FrmOption()
        {
            cmbSql.Items.AddRange(new object[] { "SqlServer", "Oracle" });
            Button btnOk = new Button { Text = "确定", Left = 54, Top = 110 };
            Button btnCancel = new Button { Text = "取消", Left = 135, Top = 110, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                // Booleans are stored as lower-case "true" or "false". The reads below compare
                // case-insensitively, so either case loads.
                ini.WriteValue("FangAn", "Msfx", chkMsfx.Checked.ToString().ToLower());
                ini.WriteValue("FangAn", "Hyjt", chkHyjt.Checked.ToString().ToLower());
                // The stored text is one of the two combo items, which match the LinkType names.
                ini.WriteValue("SQLType", "SQL", cmbSql.Text);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { chkMsfx, chkHyjt, new Label { Text = "数据库类型", Left = 12, Top = 73, Width = 75 }, cmbSql, btnOk, btnCancel });
            chkMsfx.Checked = ini.ReadValue("FangAn", "Msfx").Equals("true", StringComparison.OrdinalIgnoreCase);
            chkHyjt.Checked = ini.ReadValue("FangAn", "Hyjt").Equals("true", StringComparison.OrdinalIgnoreCase);
            // Anything other than exactly "Oracle", including a missing key, selects SqlServer.
            cmbSql.SelectedIndex = ini.ReadValue("SQLType", "SQL") == "Oracle" ? 1 : 0;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "设置启用项";
            ClientSize = new System.Drawing.Size(225, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
        }
    }
}
