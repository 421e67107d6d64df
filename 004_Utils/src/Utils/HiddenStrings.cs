// Stand-in for the shipped build's hidden-string and start-up hook classes: the calls stay, this
// decodes nothing. A string comes back as a token made from its number ("s" + hex), never the
// hidden text; resources looked up under such a name are keyed by that token. The hook does nothing.
namespace ucA7DDSw2VM7NfLY8n
{
    public class r6yUArxyxtSsToSFFb
    {
        public static string xB8dtokxvJ(int n)
        {
            return "s" + n.ToString("x");
        }
    }
}

namespace uDAKMtNRqf3f8Nv5mV
{
    internal class akaskR7vbCVsiB5HTD
    {
        internal static void TRYA1K8zH5GPD()
        {
        }
    }
}
