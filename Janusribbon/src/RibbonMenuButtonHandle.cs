using System.Runtime.InteropServices;

/// <summary>
/// Four-byte handle slot for menu buttons; copying and freeing go through RibbonBridge.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RibbonMenuButtonHandle
{
    public static unsafe void Copy(RibbonMenuButtonHandle* target, RibbonMenuButtonHandle* source)
    {
        RibbonBridge.CopyRibbonMenuButtonHandle(target, source);
    }

    public static unsafe void Free(RibbonMenuButtonHandle* target)
    {
        RibbonBridge.FreeRibbonMenuButtonHandle(target);
    }
}
