/*
 * Bill data for Method.UploadRuk. That method turns every property into a form field named exactly
 * like the property, so these names, including the lower-case ones, are the field names that are
 * sent and signed.
 */
using System;

namespace MsfxPrpgram
{
    /// <summary>
    /// 码上放心单据上传信息
    /// </summary>
    public class UploadModel
    {
        /// <summary>
        /// String properties left null are still posted, as empty values, and are included in the
        /// signature.
        /// </summary>
        public string BillCode { get; set; }
        /// <summary>
        /// Sent as yyyy-MM-dd HH:mm:ss. This is the only DateTime property, so it is the only one
        /// given that format.
        /// </summary>
        public DateTime BillTime { get; set; }
        public string BillType { get; set; }
        public string OperIcName { get; set; }
        /// <summary>
        /// Value-type properties such as this one and qu_receivable cannot be null, so they are
        /// always sent, as 0 when unset.
        /// </summary>
        public int PhysicType { get; set; }
        public string ToUserId { get; set; }
        public string FromUserId { get; set; }
        public string SuperviserCode { get; set; }
        public string SuperviserName { get; set; }
        public string CancelReasonCode { get; set; }
        public string CancelReasonDes { get; set; }
        public string ExecuterCode { get; set; }
        public string ExecuterName { get; set; }
        public string ReturnReasonCode { get; set; }
        public string ReturnReasonDes { get; set; }
        public string WarehouseId { get; set; }
        public string FileContent { get; set; }
        public string UploadFileName { get; set; }
        public string ass_ent_id { get; set; }
        public string ass_ref_ent_id { get; set; }
        public string dis_ent_id { get; set; }
        public string dis_ref_ent_id { get; set; }
        public string drug_list_json { get; set; }
        public string xt_check_code_desc { get; set; }
        public string from_address { get; set; }
        public string from_bill_code { get; set; }
        public string from_person { get; set; }
        public string order_code { get; set; }
        public string to_address { get; set; }
        public string to_person { get; set; }
        public string xt_check_code { get; set; }
        public string xt_is_check { get; set; }
        public long qu_receivable { get; set; }
    }
}
