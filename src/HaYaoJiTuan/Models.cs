/*
 * Data shapes for HaMethod. CompanySelf and Company are read from responses, while RuKu and ChuKu
 * are serialized as request bodies. Their property names, in their exact case, become the JSON
 * field names.
 */
using System.Collections.Generic;

namespace MsfxPrpgram.HaYaoJiTuan
{
    /// <summary>
    /// 当前企业信息
    /// </summary>
    public class CompanySelf
    {
        public string corpCode { get; set; }
        /// <summary>
        /// corpId is a long, so the JSON value must be an integer.
        /// </summary>
        public long corpId { get; set; }
        public string corpName { get; set; }
        public string corpType { get; set; }
        public string userDisplayName { get; set; }
        public string userId { get; set; }
        public string userName { get; set; }
    }

    /// <summary>
    /// 往来企业
    /// </summary>
    public class Company
    {
        public long corpId { get; set; }
        public string corpCode { get; set; }
        public string corpName { get; set; }
        public string corpType { get; set; }
    }

    /// <summary>
    /// 入库单
    /// </summary>
    public class RuKu
    {
        public string CORP_CODE { get; set; }
        public string CREATER { get; set; }
        public string IN_DATE { get; set; }
        public string IN_NO { get; set; }
        public string IN_TYPE { get; set; }
        /// <summary>
        /// The codes are sent as a JSON array of strings, and a null list serializes as null.
        /// </summary>
        public List<string> CURCODE { get; set; }
    }

    /// <summary>
    /// 出库单
    /// </summary>
    public class ChuKu
    {
        public string INVTYPE { get; set; }
        public string FROMNO { get; set; }
        public string TONO { get; set; }
        public string INVNO { get; set; }
        public List<string> CURCODE { get; set; }
    }
}
