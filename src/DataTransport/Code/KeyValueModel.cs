/*
 * Carries one named command parameter. The access classes use Key as the parameter name and send a
 * null Value as DBNull.
 */
namespace DataTransport.Code
{
    /// <summary>
    /// 参数名和值
    /// </summary>
    public class KeyValueModel
    {
        public KeyValueModel(string key, object value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public object Value { get; set; }
    }
}
