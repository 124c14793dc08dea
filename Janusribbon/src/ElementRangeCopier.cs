using System.Runtime.InteropServices;

/// <summary>
/// Four-byte handle slot for checklist buttons; copying and clearing go through native calls.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ElementRangeCopier
{
    public static unsafe void CopyRange(ElementRangeCopier* target, ElementRangeCopier* source)
    {
        RibbonBridge.CopyRibbonChecklistButtonHandle(target, source);
    }

    public static unsafe void ClearRange(ElementRangeCopier* target)
    {
        RibbonBridge.FreeRibbonChecklistButtonHandle(target);
    }
}
