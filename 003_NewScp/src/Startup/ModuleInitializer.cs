/*
 * Has an empty Initialize method, kept out of line by NoInlining.
 */
namespace NewScp.Startup;

internal class ModuleInitializer
{
    private static bool initialized = false;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
    }
}
