using System.Runtime.InteropServices;

/// <summary>
/// Four-byte handle slot for list buttons; copying and freeing go through native calls.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ElementRangeHelper
{
    public static unsafe void ConstructRange(ElementRangeHelper* target, ElementRangeHelper* source)
    {
        RibbonBridge.CopyRibbonListButtonHandle(target, source);
    }

    public static unsafe void DestructRange(ElementRangeHelper* target)
    {
        RibbonBridge.FreeRibbonListButtonHandle(target);
    }
}
