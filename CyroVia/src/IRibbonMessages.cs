/*
 * Declares a disposable contract for reading product profile values through out parameters, a
 * launch call taking a request id with course and module ids, and showing context help by id.
 */
using System;

namespace CyroVia
{
     public interface IRibbonMessages : IDisposable
    {
        void GetProductProfile(
			out string productHKCUPath, 
			out string productHKLMPath,
			out string productNameVersion,
			out string productMsiGUID,
			out string productPath,
			out string locale,
			out string serialNumber,
			out string userDataFilePath,
			out string SubAwareClientInfo );

        void LaunchSubAware( short resReqId, string CourseId, string ModuleId );

        void WindowContextHtmlHelp( short HelpId );
	}

}
