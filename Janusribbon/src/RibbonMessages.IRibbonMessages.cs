/*
 * Gives callers the native message object's product profile, learning launch and context help,
 * each call passing m_message to a RibbonBridge function.
 */
using CyroVia;

/// <summary>
/// The IRibbonMessages members: each forwards to the native message interface it wraps. The
/// profile strings stay owned by the native side and are copied here.
/// </summary>
partial class RibbonMessages
{
    unsafe public void GetProductProfile(out string productHKCUPath, out string productHKLMPath,
        out string productNameVersion, out string productMsiGUID, out string productPath, out string locale,
        out string serialNumber, out string userDataFilePath, out string SubAwareClientInfo)
    {
        // Nine slots, one per out parameter, filled by the bridge in the order read below;
        // stackalloc memory lasts only until the method returns, so every string is converted
        // before then.
        char** values = stackalloc char*[9];
        RibbonBridge.GetRibbonProductProfile(m_message, values);
        // Each index goes to a fixed output, so a change in the bridge's slot order would swap the
        // values silently.
        productHKCUPath = RibbonBridge.WcharToString(values[0]);
        productHKLMPath = RibbonBridge.WcharToString(values[1]);
        productNameVersion = RibbonBridge.WcharToString(values[2]);
        productMsiGUID = RibbonBridge.WcharToString(values[3]);
        productPath = RibbonBridge.WcharToString(values[4]);
        locale = RibbonBridge.WcharToString(values[5]);
        serialNumber = RibbonBridge.WcharToString(values[6]);
        userDataFilePath = RibbonBridge.WcharToString(values[7]);
        SubAwareClientInfo = RibbonBridge.WcharToString(values[8]);
    }

    unsafe public void LaunchSubAware(short resReqId, string CourseId, string ModuleId)
    {
        // fixed pins both strings so their characters cannot move during the native call; a null
        // string gives a null pointer here.
        fixed (char* pszCourse = CourseId, pszModule = ModuleId)
            RibbonBridge.LaunchRibbonSubAware(m_message, resReqId, pszCourse, pszModule);
    }

    unsafe public void WindowContextHtmlHelp(short HelpId)
    {
        RibbonBridge.ShowRibbonContextHelp(m_message, HelpId);
    }
}
