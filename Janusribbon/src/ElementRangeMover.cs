using System.Runtime.InteropServices;

/// <summary>
/// Four-byte handle slot for menu buttons; MoveRange performs a native copy, not a move.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ElementRangeMover
{
    public static unsafe void MoveRange(ElementRangeMover* target, ElementRangeMover* source)
    {
        RibbonBridge.CopyRibbonMenuButtonHandle(target, source);
    }

    public static unsafe void DestroyRange(ElementRangeMover* target)
    {
        RibbonBridge.FreeRibbonMenuButtonHandle(target);
    }
}
