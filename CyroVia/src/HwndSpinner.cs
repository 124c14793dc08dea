using Autodesk.Windows;
using System;
using System.Runtime.InteropServices;

namespace CyroVia
{
	/// <summary>
	/// example HwndSpinner RibbonItem
	/// </summary>
	public class HwndSpinner : RibbonHwnd
	{

        /// <summary>
        /// Create the HWND
        /// </summary>
        /// <returns></returns>
        protected override HandleRef BuildWindowCore(HandleRef parent)
        {
            // Create your control here
			if (Module.HostApplicationServices == null)
				return new HandleRef();

			// The native control is created by the host as a child of the ribbon's parent window;
			// a zero handle means creation failed.
			IntPtr handle = Module.HostApplicationServices.CreateHwndControl("HwndSpinner", parent.Handle);
            if (handle == IntPtr.Zero)
                throw new Exception("HwndSpinner can't be created!");

            // Wrapping the handle with this instance keeps the item alive while the handle is in
            // use.
            return new HandleRef(this, handle);
        }

        /// <summary>
        /// Destroy the HWND
        /// </summary>
        protected override void DestroyWindowCore(HandleRef window)
        {
            // The base cleanup runs before the host destroys the native window.
            base.DestroyWindowCore(window);

            // Destroy your window here
			if (window.Handle != IntPtr.Zero)
				Module.HostApplicationServices.DestroyHwndControl(window.Handle);
        }
			
	}

}
