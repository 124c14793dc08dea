using System.Runtime.InteropServices;

/// <summary>
/// Four-byte handle slot for checklist buttons; copying and freeing go through RibbonBridge.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RibbonChecklistButtonHandle
{
    public static unsafe void Copy(RibbonChecklistButtonHandle* target, RibbonChecklistButtonHandle* source)
    {
        RibbonBridge.CopyRibbonChecklistButtonHandle(target, source);
    }

    public static unsafe void Free(RibbonChecklistButtonHandle* target)
    {
        RibbonBridge.FreeRibbonChecklistButtonHandle(target);
    }
}
