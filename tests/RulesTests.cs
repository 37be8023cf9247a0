/*
 * Checks two rules without the window: how Ini lays out its file, and that platform calls report
 * failure as false or null with a message.
 */
using MsfxPrpgram;
using MsfxPrpgram.HaYaoJiTuan;
using System.IO;
using WMS;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        [Fact]
        public void IniCreatesFileSectionAndKeyAndReplacesValues()
        {
            // Neither folder exists yet, so the constructor must create the path and the file.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "ini", "a.ini");
            Ini ini = new Ini(path);
            Assert.True(File.Exists(path));
            Assert.Equal("", ini.ReadValue("Timer", "Hour"));
            ini.WriteValue("Timer", "Hour", "5");
            ini.WriteValue("Cur", "Company", "甲");
            ini.WriteValue("Timer", "Minute", "2");
            ini.WriteValue("Timer", "Hour", "6");
            // Sections keep the order they were first written in, and new keys join their own
            // section. Rewriting Hour replaces 5 in place.
            Assert.Equal("[Timer]\nHour=6\nMinute=2\n[Cur]\nCompany=甲\n", File.ReadAllText(path).Replace("\r", ""));
        }

        [Fact]
        public void PlatformFailuresGiveFalseWithMessage()
        {
            Stubs.Fresh();
            Method.Url = "http://127.0.0.1:18081/router/rest";
            string entId = "", refEntId = "";
            Assert.False(new Method { AppKey = "appkey001", Secret = "wrong" }.GetWlEntId("哈尔滨人民医院", ref entId, ref refEntId, out string msg));
            Assert.Equal("签名错误", msg);

            // Nothing answers on port 9, so the call fails without a reply, yet must still set a
            // message.
            Method.Url = "http://127.0.0.1:9/router/rest";
            Assert.False(new Method { AppKey = "appkey001", Secret = "secret001" }.GetWlEntId("哈尔滨人民医院", ref entId, ref refEntId, out msg));
            Assert.False(string.IsNullOrEmpty(msg));

            HaMethod.Url = "http://127.0.0.1:9";
            Assert.Null(new HaMethod().GetSelf(out msg));
            Assert.False(string.IsNullOrEmpty(msg));
        }
    }
}
