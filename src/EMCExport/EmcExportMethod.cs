using System.Collections.Generic;

namespace EMCExport
{
    /// <summary>
    /// 监管码文件导出
    /// </summary>
    public class EmcExportMethod
    {
        public Dictionary<string, KeyValuePair<string, string>> DirectionDictionary()
        {
            return new Dictionary<string, KeyValuePair<string, string>>();
        }

        public void SaveXml(string path, string billType, List<EmcModel> list)
        {
        }
    }
}
