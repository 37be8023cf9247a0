using System.Windows.Forms;

namespace MsfxPrpgram
{
    /// <summary>
    /// 查看异常订单
    /// </summary>
    public class FrmDjbhState : Form
    {
    }
}
