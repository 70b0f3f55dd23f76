// Stand-in for the Aspose.Email library's License class. The stand-in messages read through the
// free MsgReader package, so there is no vendor licence to apply.

namespace Aspose.Email
{
    /// <summary>
    /// Licence of the message library. It licenses only the vendor's library, never this product.
    /// </summary>
    public class License
    {
        /// <summary>
        /// Applies nothing and does not throw: the free code behind the stand-in needs no licence,
        /// and the licence file may be missing.
        /// </summary>
        public void SetLicense(string p_LicensePath)
        {
        }
    }
}
