using System.Collections.Generic;

namespace MsfxPrpgram.HaYaoJiTuan
{
    /// <summary>
    /// 哈药集团平台接口
    /// </summary>
    public class HaMethod
    {
        public static string Url { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static string PhoneSn { get; set; }

        public CompanySelf GetSelf(out string msg)
        {
            msg = "未实现";
            return null;
        }

        public int GetCompanyCount(out string msg)
        {
            msg = "未实现";
            return 0;
        }

        public List<Company> GetCompanies(int page, out string msg)
        {
            msg = "未实现";
            return null;
        }

        public bool UploadRuKu(RuKu ruKu, out string msg)
        {
            msg = "未实现";
            return false;
        }

        public bool UploadChuKu(ChuKu chuKu, out string msg)
        {
            msg = "未实现";
            return false;
        }
    }
}
