using System.Data;
using System.Windows.Forms;

namespace SelectForms
{
    /// <summary>
    /// 选择一行
    /// </summary>
    public class SelectForm : Form
    {
        public static int WMSID { get; set; }

        public SelectForm(DataTable table)
        {
        }

        public void SetForm(string title)
        {
            Text = title;
        }
    }
}
