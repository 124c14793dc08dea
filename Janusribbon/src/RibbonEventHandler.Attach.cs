using System.Windows;

public partial class RibbonEventHandler
{
    /// <summary>
    /// Hooks the size handler on the ribbon, so the native bar relays out when the ribbon's height
    /// changes.
    /// </summary>
    public void Attach(FrameworkElement ribbon)
    {
        ribbon.SizeChanged += RibbonControl_SizeChanged;
    }
}
