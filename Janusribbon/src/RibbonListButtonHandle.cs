using System.Runtime.InteropServices;

/// <summary>
/// Four-byte handle slot for list buttons; copying and freeing go through RibbonBridge.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RibbonListButtonHandle
{
    public static unsafe void Copy(RibbonListButtonHandle* target, RibbonListButtonHandle* source)
    {
        RibbonBridge.CopyRibbonListButtonHandle(target, source);
    }

    public static unsafe void Free(RibbonListButtonHandle* target)
    {
        RibbonBridge.FreeRibbonListButtonHandle(target);
    }
}
