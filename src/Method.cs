namespace MsfxPrpgram
{
    /// <summary>
    /// 码上放心平台接口
    /// </summary>
    public class Method
    {
        public static string Url { get; set; }

        public string AppKey { get; set; }

        public string Secret { get; set; }

        public string EntId { get; set; }

        public string RefEntId { get; set; }

        public string ErpEntId { get; set; }

        public bool GetWlEntId(string name, ref string entId, ref string refEntId, out string msg)
        {
            msg = "未实现";
            return false;
        }

        public string createFileZipContent(string path)
        {
            return "";
        }

        public bool UploadRuk(UploadModel model, out string msg)
        {
            msg = "未实现";
            return false;
        }
    }
}
