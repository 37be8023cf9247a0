/*
 * Dialog that edits the Register/Ip entry in ini/cb_habit.ini, the server address Register.GetReg
 * reads. It loads the current value on open and saves the trimmed text on OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WMS;

namespace MsfxPrpgram
{
    /// <summary>
    /// 注册设置：注册服务器地址
    /// </summary>
    public class FrmSetIp : Form
    {
        private readonly Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));
        private readonly TextBox txtIp = new TextBox { Left = 90, Top = 15, Width = 180 };

        public FrmSetIp()
        {
            Button btnOk = new Button { Text = "确定", Left = 114, Top = 50 };
            Button btnCancel = new Button { Text = "取消", Left = 195, Top = 50, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                ini.WriteValue("Register", "Ip", txtIp.Text.Trim());
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "注册服务器", Left = 12, Top = 18, Width = 75 }, txtIp, btnOk, btnCancel });
            // A missing entry reads as an empty string.
            txtIp.Text = ini.ReadValue("Register", "Ip");
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "注册设置";
            ClientSize = new System.Drawing.Size(285, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
        }
    }
}
