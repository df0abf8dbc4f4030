// Stand-in for the licence server's COM class (LicenseActivation.clsActivationClass). It has no
// licence server behind it and always refuses.
namespace LicenseActivation
{
    public class clsActivationClass
    {
        /// <summary>
        /// Returns 0 (failure) and leaves the status as it was.
        /// </summary>
        public int ActivateLicense(ref int status)
        {
            return 0;
        }
    }
}
