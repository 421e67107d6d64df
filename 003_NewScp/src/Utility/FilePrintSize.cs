/*
 * Holds two shared static float bounds, Min and Max, for print sizing.
 */
using Utils;

namespace NewScp.Utility
{
    public class FilePrintSize
    {
        public static float Min = 826f;
        public static float Max = 1169f;
    }
}
