/*
 * Category labels for earning types, defined twice under two class names.
 */
namespace PRIVETEC.Shared.Consts.Payroll;

public static class EarningTypeCategory
{
    public const string HOURLY = "Hourly";
    public const string NON_HOURLY = "Non-Hourly";
    public const string SHAREHOLDER = "Shareholder";
    public const string COVID = "COVID";
    public const string HIDDEN = "Hidden";
}

/// <summary>
/// Same five texts as EarningTypeCategory, so values from either compare equal, but editing one
/// class does not change the other.
/// </summary>
public static class EarningsTypeCategory { public const string HOURLY = "Hourly"; public const string NON_HOURLY = "Non-Hourly"; public const string SHAREHOLDER = "Shareholder"; public const string COVID = "COVID"; public const string HIDDEN = "Hidden"; }
