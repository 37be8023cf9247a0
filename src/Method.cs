/*
 * Client for a signed form-post platform. Each public call builds a dictionary of string
 * parameters and passes it to Post. Post adds method, app_key, timestamp and sign_method, signs
 * the full set, and posts it to the static Url. AppKey, Secret and RefEntId must be set on the
 * instance first. createFileZipContent turns an exported file into Base64 zip text. Errors are not
 * thrown; they come back as false or null with msg filled.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace MsfxPrpgram
{
    /// <summary>
    /// 码上放心平台接口：每个请求带 app_key、method、timestamp 和 sign，
    /// sign 为 MD5(Secret + 按参数名排序的参数名和值 + Secret) 的大写十六进制
    /// </summary>
    public class Method
    {
        /// <summary>
        /// 平台接口地址
        /// </summary>
        public static string Url { get; set; }

        public string AppKey { get; set; }

        public string Secret { get; set; }

        public string EntId { get; set; }

        public string RefEntId { get; set; }

        public string ErpEntId { get; set; }

        /// <summary>
        /// 按单位名称查询往来单位的企业编码
        /// </summary>
        public bool GetWlEntId(string name, ref string entId, ref string refEntId, out string msg)
        {
            // The search is scoped by this instance's RefEntId. On failure, the ref arguments keep
            // their incoming values.
            JObject data = Post("msfx.ent.search", new Dictionary<string, string> { { "ref_ent_id", RefEntId }, { "ent_name", name } }, out msg);
            if (data == null)
            {
                return false;
            }
            entId = (string)data["ent_id"];
            refEntId = (string)data["ref_ent_id"];
            return true;
        }

        /// <summary>
        /// 把单据的监管码文件压缩为 zip，返回其 Base64 内容
        /// </summary>
        public string createFileZipContent(string path)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // leaveOpen is true, so disposing the archive writes the zip directory into a
                // stream that is still open. Reading the stream before this block ends would give
                // an incomplete archive.
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                using (Stream entry = zip.CreateEntry(Path.GetFileName(path)).Open())
                {
                    byte[] file = File.ReadAllBytes(path);
                    entry.Write(file, 0, file.Length);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// 上传出入库单据
        /// </summary>
        public bool UploadRuk(UploadModel model, out string msg)
        {
            // Keys are the property names exactly as declared, such as BillCode or ass_ent_id.
            // DateTime values are formatted to the second, null strings become empty, and numbers
            // use ToString, so qu_receivable 0 becomes "0".
            Dictionary<string, string> parameters = typeof(UploadModel).GetProperties().ToDictionary(p => p.Name,
                p => p.GetValue(model) is DateTime time ? time.ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(model)?.ToString() ?? "");
            // UploadModel has no ref_ent_id property, so this adds the instance's value.
            parameters["ref_ent_id"] = RefEntId;
            return Post("msfx.bill.upload", parameters, out msg) != null;
        }

        /// <summary>
        /// 发送签名请求，成功时返回 data，失败时返回 null 并给出平台的消息
        /// </summary>
        private JObject Post(string method, Dictionary<string, string> parameters, out string msg)
        {
            parameters["method"] = method;
            parameters["app_key"] = AppKey;
            parameters["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters["sign_method"] = "md5";
            // Keys are sorted ordinally and each key is followed directly by its value. For
            // example, {b:2, a:1} with secret S gives the text "Sa1b2S". sign is added only after
            // hashing, so it is never part of the signed text.
            string text = Secret + string.Concat(parameters.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + p.Value)) + Secret;
            using (MD5 md5 = MD5.Create())
            {
                // Each hash byte becomes two upper-case hex digits, giving 32 characters.
                parameters["sign"] = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
            }
            try
            {
                NameValueCollection form = new NameValueCollection();
                foreach (KeyValuePair<string, string> item in parameters)
                {
                    form.Add(item.Key, item.Value);
                }
                using (WebClient client = new WebClient())
                {
                    JObject result = JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(Url, form)));
                    msg = (string)result["msg"] ?? "";
                    // A data field that is missing or not an object still counts as success and
                    // yields an empty JObject.
                    return (bool?)result["success"] == true ? (result["data"] as JObject ?? new JObject()) : null;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
        }
    }
}
