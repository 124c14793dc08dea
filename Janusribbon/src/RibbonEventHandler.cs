/*
 * Relays ribbon size changes to the native control bar, asking it to relayout only when the height
 * has changed.
 */
using System.Windows;

public partial class RibbonEventHandler
{
    unsafe private CRibbonControlBarImp* mpRibbonControlBarImp;

    unsafe public RibbonEventHandler(CRibbonControlBarImp* pBar)
    {
        mpRibbonControlBarImp = pBar;
    }

    unsafe protected void RibbonControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // When the bar pointer is null, the event is ignored.
        if (mpRibbonControlBarImp != null)
        {
            if (e.HeightChanged)
            {
                RibbonBridge.RelayoutRibbonControlBar(mpRibbonControlBarImp);
            }
        }
    }
}
