/*
 * Shows a modal warning box with a single OK button and a fixed caption.
 */
using System.Windows.Forms;

namespace MessageBoxShowSpace
{
    /// <summary>
    /// 提示框
    /// </summary>
    public static class MessageBoxShow
    {
        public static void ShowWarn(string message)
        {
            MessageBox.Show(message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
