namespace Prism.EventLogSearch
{
    class LogSearchLicenseActivation
    {
        //Wrapper function to actual function in 
        //Function checks whether this is a trial version or not
        [System.Runtime.InteropServices.DllImport("EtsLicense", EntryPoint = "IsTrialVersionWrap")]
        private static extern byte IsTrialVersionWrap();

        /// <summary>
        /// Counts as activated when ActivateLicense returns 1 (success) or 2 (trial period). Any
        /// other value counts as not activated.
        /// </summary>
        public static bool IsLicenseActivated()
        {
            // The status is passed by reference and may be changed by ActivateLicense. The value
            // it ends up with is not used here.
            int nStatus = 30;
            LicenseActivation.clsActivationClass objActiveManager = new LicenseActivation.clsActivationClass();
            int nReturn = objActiveManager.ActivateLicense(ref nStatus);
            //0->Failure,1->succes,2->Trial period,expired
            if (nReturn == 1 || nReturn == 2)
            {
                return true;
            }
            else
                return false;
        }
    }
}
