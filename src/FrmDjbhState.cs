/*
 * Dialog that lists failed bills. On load it calls LJT_MSFX_Auto, with @type set to a query-type
 * string, through whichever database SqlExec selects. It then binds the result to a read-only grid
 * and relabels the first columns.
 */
using DataTransport;
using DataTransport.Code;
using System;
using System.Data;
using System.Windows.Forms;
using WMS;

namespace MsfxPrpgram
{
    /// <summary>
    /// 查看异常订单：上传失败的单据及失败原因
    /// </summary>
    public class FrmDjbhState : Form
    {
        private readonly DataGridView dgvBills = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public FrmDjbhState()
        {
            Controls.Add(dgvBills);
            Text = "查看异常订单";
            ClientSize = new System.Drawing.Size(700, 400);
            StartPosition = FormStartPosition.CenterParent;
            Load += FrmDjbhState_Load;
        }

        private void FrmDjbhState_Load(object sender, EventArgs e)
        {
            try
            {
                // The name contains no space, so both access classes run it as a stored procedure.
                DataTable table = new SqlExec().GetDbAccess().ExecuteDataTable("LJT_MSFX_Auto", new KeyValueModel[] { new KeyValueModel("@type", "读取异常单据") });
                dgvBills.DataSource = table;
                string[] headers = { "单据编号", "单据类型", "企业", "失败原因" };
                // Headers are applied by position and stop when either list runs out. For example,
                // a result with two columns gets only the first two labels.
                for (int i = 0; i < headers.Length && i < dgvBills.Columns.Count; i++)
                {
                    dgvBills.Columns[i].HeaderText = headers[i];
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing connection string, is handed to
                // LogHelper.WriteErrorMsg and the form stays open.
                LogHelper.WriteErrorMsg("查看异常订单", ex, true);
            }
        }
    }
}
