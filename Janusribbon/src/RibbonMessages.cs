/*
 * Holds a native messages interface pointer, either given at construction or null, and implements
 * the dispose pattern around it.
 */
using System;
using System.Runtime.InteropServices;
using CyroVia; 

partial class RibbonMessages : IRibbonMessages
{
    unsafe private ARibbonMessagesInterface* m_message;
    unsafe public RibbonMessages(ARibbonMessagesInterface* messages)
    {
        m_message = messages;
    }
	
	unsafe public RibbonMessages()
	{
		m_message = null;
	}

    private void DisposeMessages()
    {
        ReleaseMessages();
    }

    private void ReleaseMessages()
    {
        unsafe
        {
            m_message = null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Both branches end in ReleaseMessages, so the pointer is cleared whether disposing is true or
    /// false, and nothing else is released.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DisposeMessages();
            return;
        }
        ReleaseMessages();
    }
}
