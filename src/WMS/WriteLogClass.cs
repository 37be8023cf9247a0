/*
 * One static thread-safe queue shared by every producer of log lines.
 */
using System.Collections.Concurrent;

namespace WMS
{
    /// <summary>
    /// 运行日志队列，由主窗口的日志定时器写入列表和日志文件
    /// </summary>
    public static class WriteLogClass
    {
        public static ConcurrentQueue<string> Queue { get; } = new ConcurrentQueue<string>();
    }
}
