// Stand-in for the ribbon framework (AdWindows): the status bar and info center types that the
// bridge (Janusribbon) names. Their members are added as the bridge's functions are filled in.
using System;

namespace Autodesk.Windows.ToolBars
{
    public class ToolBarSource { }
    public class ToolBarTraySource { }
    public class StatusBarTraySource : ToolBarTraySource { }
    public class StatusBarSource : ToolBarSource { }
    public class ProgressBarSource : ToolBarSource { }
}

namespace Autodesk.Internal.InfoCenter
{
    public class InfoToolbar { }
    public class PaletteMgr { }
    public class InfoToolbarItemClickedEventArgs : EventArgs { }
    public class IcLaunchEventArgs : EventArgs { }
    public class SearchLocationClickedEventArgs : EventArgs { }
}
