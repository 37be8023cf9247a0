/*
 * Client for a JSON-over-HTTP platform. Every public call goes through Call, which logs in once
 * and keeps the returned token on this instance. Send then issues each request with a Bearer
 * header. Url, UserName, Password and PhoneSn are static, shared by all instances, and must be set
 * before the first call. Failures are not thrown; callers get null, 0 or false, with the reason in
 * msg.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace MsfxPrpgram.HaYaoJiTuan
{
    /// <summary>
    /// 哈药集团平台接口：JSON over HTTP，先用账号登录取得令牌，之后的请求都带上令牌
    /// </summary>
    public class HaMethod
    {
        public static string Url { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static string PhoneSn { get; set; }

        /// <summary>
        /// Null until a login succeeds. After that, this instance never logs in again.
        /// </summary>
        private string token;

        /// <summary>
        /// 当前企业信息，失败时返回 null
        /// </summary>
        public CompanySelf GetSelf(out string msg)
        {
            return Call("api/self", null, out msg)?.ToObject<CompanySelf>();
        }

        /// <summary>
        /// 往来企业个数，失败时返回 0
        /// </summary>
        public int GetCompanyCount(out string msg)
        {
            return Call("api/companies/count", null, out msg)?.ToObject<int>() ?? 0;
        }

        /// <summary>
        /// 第 page 页（从 1 开始，每页 100 个）往来企业，失败时返回 null
        /// </summary>
        public List<Company> GetCompanies(int page, out string msg)
        {
            // The page size is fixed at 100, so reading every company takes count / 100 pages,
            // rounded up. For example, 250 companies need pages 1 to 3.
            return Call($"api/companies?page={page}&size=100", null, out msg)?.ToObject<List<Company>>();
        }

        public bool UploadRuKu(RuKu ruKu, out string msg)
        {
            // Success follows the platform's success flag. Send turns a missing data field into an
            // empty object, so that case still counts as true.
            return Call("api/ruku", ruKu, out msg) != null;
        }

        public bool UploadChuKu(ChuKu chuKu, out string msg)
        {
            return Call("api/chuku", chuKu, out msg) != null;
        }

        /// <summary>
        /// 未登录时先登录；body 为 null 时 GET，否则 POST JSON。成功返回 data，失败返回 null 并给出平台的消息
        /// </summary>
        private JToken Call(string path, object body, out string msg)
        {
            try
            {
                if (token == null)
                {
                    JToken login = Send("api/login", new { userName = UserName, password = Password, phoneSn = PhoneSn }, out msg);
                    if (login == null)
                    {
                        return null;
                    }
                    // If the login data has no token field, token stays null and the next call
                    // logs in again.
                    token = (string)login["token"];
                }
                return Send(path, body, out msg);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        private JToken Send(string path, object body, out string msg)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                if (token != null)
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                }
                string url = Url.TrimEnd('/') + "/" + path;
                // Sends a GET when there is no body, otherwise POSTs the serialized object. A
                // non-JSON reply or an HTTP error throws here and is caught in Call.
                JObject result = JObject.Parse(body == null ? client.DownloadString(url) : client.UploadString(url, JsonConvert.SerializeObject(body)));
                msg = (string)result["msg"] ?? "";
                return (bool?)result["success"] == true ? result["data"] ?? new JObject() : null;
            }
        }
    }
}
