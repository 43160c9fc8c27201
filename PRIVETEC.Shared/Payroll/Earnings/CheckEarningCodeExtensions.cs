/*
 * Sorts earning codes into hourly-style codes and other codes, using the helpers in
 * CheckEarningTypeExtensions. A code qualifies only when AllowAsEarningCodeType accepts its type
 * and its category is not "Hidden". CheckHourlyType then decides which list it joins.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earning;

namespace PRIVETEC.Shared.Payroll.Earnings;

public static class CheckEarningCodeExtensions
{
    public static IEnumerable<EarningCodeDto> AllowedHourlyEarningCodes(
        this IEnumerable<EarningCodeDto> earningCodes) => earningCodes.Where(AllowedHourlyEarningCode);

    public static IEnumerable<EarningCodeDto> AllowedNonHourlyEarningCodes(
        this IEnumerable<EarningCodeDto> earningCodes) => earningCodes.Where(AllowedNonHourlyEarningCode);

    /// <summary>
    /// Sick is hourly-style and not excluded, so it is allowed here unless its category is Hidden.
    /// Hourly itself fails AllowAsEarningCodeType, so it appears in neither list.
    /// </summary>
    public static bool AllowedHourlyEarningCode(this EarningCodeDto earningCode)
        => earningCode.Type.CheckHourlyType() && 
           earningCode.Type.AllowAsEarningCodeType() && 
           earningCode.Type.Category() != "Hidden";

    public static bool AllowedNonHourlyEarningCode(this EarningCodeDto earningCode)
        => earningCode.Type.CheckHourlyType() is false && 
           earningCode.Type.AllowAsEarningCodeType() && 
           earningCode.Type.Category() != "Hidden";

    public static bool AllowedHourlyEarningCode(this CheckEarningCode earningCode)
        => earningCode.Type.Value.CheckHourlyType() && 
           earningCode.Type.Value.AllowAsEarningCodeType() && 
           earningCode.Type.Category() != "Hidden";

    public static bool AllowedNonHourlyEarningCode(this CheckEarningCode earningCode)
        => earningCode.Type.Value.CheckHourlyType() is false && 
           earningCode.Type.Value.AllowAsEarningCodeType() && 
           earningCode.Type.Category() != "Hidden";

    /// <summary>
    /// The two checks differ only in CheckHourlyType, so this is true exactly when the type is
    /// allowed and not Hidden; a null Type throws.
    /// </summary>
    public static bool AllowedEarningCode(this CheckEarningCode earningCode)
        => earningCode.AllowedHourlyEarningCode() || 
           earningCode.AllowedNonHourlyEarningCode();
}
