using System.Windows.Forms;

namespace MsfxPrpgram
{
    /// <summary>
    /// 输入往来单位的企业编码
    /// </summary>
    public class FrmSelectMsfx : Form
    {
        public string EntName { get; set; }
        public string EntId { get; set; }
        public string RefEntId { get; set; }
    }
}
