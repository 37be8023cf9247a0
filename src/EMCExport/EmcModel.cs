/*
 * One code record exported by EmcExportMethod.SaveXml. Each non-null property becomes an XML
 * attribute named exactly like the property, so renaming a property changes the output format.
 */
namespace EMCExport
{
    /// <summary>
    /// 单据中的一条监管码
    /// </summary>
    public class EmcModel
    {
        public string ActDate { get; set; }
        public string Actor { get; set; }
        public string Code { get; set; }
        public string CorpOrderID { get; set; }
        public string FromCorpID { get; set; }
        public string OwnerCorpID { get; set; }
        public string ToCorpID { get; set; }
        /// <summary>
        /// This is a non-nullable bool, so it is never skipped and appears on every Data element.
        /// </summary>
        public bool WrongCode { get; set; }
        public string UpperCorpOrderID { get; set; }
        public string AssCorpID { get; set; }
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string DisCorpID { get; set; }
        public string FromBillCode { get; set; }
        public string FromPerson { get; set; }
        public string ToPerson { get; set; }
        public string OrderCode { get; set; }
    }
}
