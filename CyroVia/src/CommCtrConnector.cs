/*
 * Supplies the communication-center component with product details obtained from the host through
 * IRibbonMessages. The constructor queries the host once and caches the returned profile, its HKCU
 * root key and the client info string. Every later getter returns those cached values rather than
 * asking the host again. Module launches are forwarded straight to the host, and the
 * profile-changed event is raised only when OnCurrentProfileChanged is called.
 */
using System;
using Autodesk.Internal.InfoCenter;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace CyroVia
{
    public class CommCtrConnector : ICommunicationCenterConnector
    {
        
        public CommCtrConnector(IRibbonMessages ribbonMessages)
        {
            // This must be stored before GetProdProfile runs, because that method calls the host
            // through this field.
            mRibbonMessages = ribbonMessages;
            mProductProfile = GetProdProfile();
            mProductRootKey = mProductProfile.ProductHKCUPath;
        }

        private ProductProfile GetProdProfile()
        {
            ProductProfile profile = new ProductProfile();

            string prodHKCUPath; // Product's HKCU root path
            string prodHKLMPath; // Production's HKLM root path
            string nameVersion;  // Product's name and version
            string ProdGuid;     // Product's guid
            string path;         // Production's location
            string locale;       // Language and locale info
            string serialNumber; // Product's serial number
            string ufPath;       // User's local app data settings folder
            string subAwareClientInfo;

            // Get the information from the host app
            mRibbonMessages.GetProductProfile(out prodHKCUPath, out prodHKLMPath, out nameVersion, out ProdGuid, out path, out locale, out serialNumber, out ufPath, out subAwareClientInfo);

            //set productProfile struct
            profile.ProductHKCUPath = prodHKCUPath;
            profile.ProductHKLMPath = prodHKLMPath;
            profile.Locale = locale;
            profile.SerialNumber = serialNumber;
            profile.ProductPath = path;
            profile.ProductNameVersion = nameVersion;
            // The product name comes from the running Windows Forms application, not from the
            // host's reply.
            profile.ProductName = Application.ProductName;
            profile.UserDataFilePath = ufPath;
            profile.ProductMsiGuid = ProdGuid;
            // The client info has no slot in ProductProfile, so it is kept on this object as a
            // side effect, and SubAwareClientInfo is valid only after this method has run.
            mSubAwareClientInfo = subAwareClientInfo;
            return profile;
        }

        internal void OnCurrentProfileChanged()
        {
            if (CurrentProfileChanged != null)
                CurrentProfileChanged(this, new EventArgs());
        }

        #region ICommunicationCenterConnector Members
        public ProductProfile GetProductProfile()
        {
            // Returns the profile captured at construction, so later changes on the host side are
            // not picked up.
            return mProductProfile;
        }

        public string ProductRootKey
        {
            get { return mProductRootKey; }
        }

        public string SubAwareClientInfo
        {
            get { return mSubAwareClientInfo; }
        }

        public void LaunchSubAwareModule(short resReqId,string CourseId, string ModuleId)
        {
            mRibbonMessages.LaunchSubAware(resReqId,CourseId, ModuleId);
        }

        public CultureInfo CurrentUICulture()
        {
            // Reads the culture of whichever thread makes the call, so callers on different
            // threads may get different answers.
            return Thread.CurrentThread.CurrentUICulture;
        }

        public string CurrentProfileKey
        {
            get { return string.Empty; }
        }

        public string SubAwareServiceUrl
        {
            get { return mSubAwareServiceUrl; }
        }

        public string SearchServiceUrl
        {
            get { return mSearchServiceUrl; }
        }

        public event EventHandler<EventArgs> CurrentProfileChanged;
        #endregion

        private string mSubAwareServiceUrl = "http://pointa.autodesk.com/SubAwareService";
        private string mSearchServiceUrl = "http://productsearch.autodesk.com:8380/search/search";

        private ProductProfile mProductProfile;
        private string mProductRootKey;
        private IRibbonMessages mRibbonMessages;
        private string mSubAwareClientInfo;
    }
}
