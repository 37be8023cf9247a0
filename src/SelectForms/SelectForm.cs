/*
 * Row picker. The constructor numbers every row of the given table 1..n in a WMSID column and
 * binds it to a single-selection grid. OK or a double-click stores the current row's number in the
 * static WMSID and closes with DialogResult.OK. Because WMSID is static, the last choice is shared
 * by all instances and remains until the next OK.
 */
using System.Data;
using System.Windows.Forms;

namespace SelectForms
{
    /// <summary>
    /// 从表中选择一行：各行在列 "WMSID" 中编号，确定后 WMSID 为所选行的编号
    /// </summary>
    public class SelectForm : Form
    {
        private const string NumberColumn = "WMSID";

        /// <summary>
        /// 所选行的编号
        /// </summary>
        public static int WMSID { get; set; }

        private readonly DataGridView dgvRows = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public SelectForm(DataTable table)
        {
            // The caller's table is changed in place: the column is added if missing, and any
            // existing values are overwritten.
            if (!table.Columns.Contains(NumberColumn))
            {
                table.Columns.Add(NumberColumn, typeof(int));
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Numbers follow the table's row order, so row 0 gets 1. Sorting the grid does not
                // renumber them.
                table.Rows[i][NumberColumn] = i + 1;
            }
            Button btnOk = new Button { Text = "确定", Dock = DockStyle.Right };
            Button btnCancel = new Button { Text = "取消", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                // With no current row, nothing happens and the dialog stays open.
                if (dgvRows.CurrentRow?.DataBoundItem is DataRowView row)
                {
                    WMSID = (int)row[NumberColumn];
                    DialogResult = DialogResult.OK;
                }
            };
            // Double-clicking reuses the OK logic, so it selects the current row.
            dgvRows.CellDoubleClick += (s, e) => btnOk.PerformClick();
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { btnOk, btnCancel });
            Controls.AddRange(new Control[] { dgvRows, buttons });
            dgvRows.DataSource = table;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(500, 320);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        public void SetForm(string title)
        {
            Text = title;
        }
    }
}
