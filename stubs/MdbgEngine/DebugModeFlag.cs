// Stand-in for MDbg's DebugModeFlag.
namespace Microsoft.Samples.Debugging.CorDebug.NativeApi;

public enum DebugModeFlag
{
    Default
}
