/*
 * Writes one bill's codes to an XML file. The ERP bill type is looked up in DirectionDictionary to
 * get a code and a direction for the root element. Each EmcModel then becomes a Data element whose
 * attributes are its non-null properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace EMCExport
{
    /// <summary>
    /// 监管码文件导出
    /// </summary>
    public class EmcExportMethod
    {
        /// <summary>
        /// ERP 单据类型 → (平台单据类型编码，用作文件名前缀；出入库方向)
        /// </summary>
        public Dictionary<string, KeyValuePair<string, string>> DirectionDictionary()
        {
            // A new dictionary is built on every call. Its keys are the bill type names that
            // SaveXml receives.
            return new Dictionary<string, KeyValuePair<string, string>>
            {
                { "采购入库", new KeyValuePair<string, string>("102", "入库") },
                { "销售退回入库", new KeyValuePair<string, string>("103", "入库") },
                { "调拨入库", new KeyValuePair<string, string>("104", "入库") },
                { "其他入库", new KeyValuePair<string, string>("106", "入库") },
                { "销售出库", new KeyValuePair<string, string>("201", "出库") },
                { "采购退货出库", new KeyValuePair<string, string>("202", "出库") },
                { "调拨出库", new KeyValuePair<string, string>("203", "出库") },
                { "其他出库", new KeyValuePair<string, string>("206", "出库") }
            };
        }

        /// <summary>
        /// 写出单据的监管码文件：每个码一个 Data 元素，属性为码的各项信息
        /// </summary>
        public void SaveXml(string path, string billType, List<EmcModel> list)
        {
            // An unknown billType throws KeyNotFoundException before any file is written.
            KeyValuePair<string, string> direction = DirectionDictionary()[billType];
            new XDocument(new XElement("DataList",
                new XAttribute("BillType", direction.Key),
                new XAttribute("Direction", direction.Value),
                list.Select(m => new XElement("Data", typeof(EmcModel).GetProperties()
                    .Where(p => p.GetValue(m) != null)
                    .Select(p => new XAttribute(p.Name, p.GetValue(m))))))).Save(path);
        }
    }
}
