/*
 * Puts title + 出错： + the exception message into the shared log queue and, only when show is true,
 * also shows that same text as a warning.
 */
using MessageBoxShowSpace;
using System;

namespace WMS
{
    /// <summary>
    /// 错误日志
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// 记录错误信息，show 为 true 时同时提示
        /// </summary>
        public static void WriteErrorMsg(string title, Exception ex, bool show = false)
        {
            WriteLogClass.Queue.Enqueue($"{title}出错：{ex.Message}");
            if (show)
            {
                MessageBoxShow.ShowWarn($"{title}出错：{ex.Message}");
            }
        }
    }
}
