/*
 * Holds the vendor identifier; distinct from the nested class EBoardingInfo.VendorInfo.
 */
namespace PRIVETEC.Shared.Consts.PAPI;

public static class VendorInfo
{
    public const string VENDOR_ID = "YOUR_VENDOR_ID";
}
