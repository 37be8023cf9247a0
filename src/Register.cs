/*
 * Checks registration by querying the server address saved by FrmSetIp. It sends an HTTP GET to
 * /register with this machine's name. The machine counts as registered only when the trimmed reply
 * body is "true", in any case.
 */
using System;
using System.IO;
using System.Net;
using WMS;

namespace MsfxPrpgram
{
    /// <summary>
    /// 注册检查：向注册设置中保存的注册服务器询问本机是否已注册
    /// </summary>
    public class Register
    {
        public bool GetReg()
        {
            string ip = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini")).ReadValue("Register", "Ip");
            if (string.IsNullOrWhiteSpace(ip))
            {
                // If no address is configured, the machine counts as not registered and no request
                // is sent.
                return false;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create($"http://{ip}/register?machine={Uri.EscapeDataString(Environment.MachineName)}");
                request.Timeout = 5000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd().Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch
            {
                // A timeout after 5 seconds, an HTTP error or an unreachable host all read as not
                // registered.
                return false;
            }
        }
    }
}
