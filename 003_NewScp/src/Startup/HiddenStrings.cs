namespace eDyvLNuENDt5Xi1U2C;

/// <summary>
/// Hidden-string hook of the shipped build: decodes nothing, it hands back the token of the Utils one.
/// </summary>
internal class eMkRAGiwWjoDYbbEc1
{
    internal static string exnYuFjoV(int n) => ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(n);
}
