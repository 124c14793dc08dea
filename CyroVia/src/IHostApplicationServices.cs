/*
 * Declares the callbacks a host provides: command dispatch by id, creation and destruction of
 * native child-window controls, and the ribbon dock position.
 */
using System;
using Autodesk.Internal.Windows;

namespace CyroVia
{
    public interface IHostApplicationServices
    {
        bool HandleCommand(string id);

        IntPtr CreateHwndControl(string ctrlName, IntPtr hwnd);

        void DestroyHwndControl(IntPtr	hwnd);
		
		RibbonDock RibbonLocation{ get; set; }
    }

}
