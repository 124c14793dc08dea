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
        char** values = stackalloc char*[9];
        Module1.GetRibbonProductProfile(m_message, values);
        productHKCUPath = Module1.WcharToString(values[0]);
        productHKLMPath = Module1.WcharToString(values[1]);
        productNameVersion = Module1.WcharToString(values[2]);
        productMsiGUID = Module1.WcharToString(values[3]);
        productPath = Module1.WcharToString(values[4]);
        locale = Module1.WcharToString(values[5]);
        serialNumber = Module1.WcharToString(values[6]);
        userDataFilePath = Module1.WcharToString(values[7]);
        SubAwareClientInfo = Module1.WcharToString(values[8]);
    }

    unsafe public void LaunchSubAware(short resReqId, string CourseId, string ModuleId)
    {
        fixed (char* pszCourse = CourseId, pszModule = ModuleId)
            Module1.LaunchRibbonSubAware(m_message, resReqId, pszCourse, pszModule);
    }

    unsafe public void WindowContextHtmlHelp(short HelpId)
    {
        Module1.ShowRibbonContextHelp(m_message, HelpId);
    }
}
