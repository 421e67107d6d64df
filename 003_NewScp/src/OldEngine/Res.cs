using System.Collections.Generic;

namespace NewScp.Model
{
    /// <summary>
    /// Fixed texts of the Tradition engine's element coding, looked up by key.
    /// </summary>
    static class Res
    {
        static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            // Encoding name for string values; ASCII keeps one byte per character, as WrappedStream writes.
            { "defaultencode", "ascii" },
            // NUL padding of decoded values, which Trim() leaves in place.
            { "forsub", "\0" },
            { "privtag", "私有标签" },
            { "tagnotrec", "无法识别的标签：" },
            { "tagrecerr", "无法识别的标签名：" },
            { "valueofele", "元素 {0} 没有值" },
        };

        public static string getStrByText(string key)
        {
            return texts[key];
        }
    }
}
