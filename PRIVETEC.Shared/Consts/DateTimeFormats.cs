/*
 * Holds shared format strings, HTTP client names, input masks, a phone regex, content-type values
 * and a character set as compile-time constants. The date formats use .NET custom specifiers: HH
 * is the 24-hour clock, hh and h the 12-hour clock, tt the AM/PM designator and zzz the UTC
 * offset.
 */
namespace PRIVETEC.Shared.Consts;
public static class DateTimeFormats
{
    public const string CheckDate = "yyyy-MM-dd";
    public const string ElavonDate = "MM/dd/yyyy";
    /// <summary>
    /// ElavonDateTime and ElavonDateTimeUtc share the date part but differ in clock: 12-hour with a
    /// designator versus 24-hour without one.
    /// </summary>
    public const string ElavonDateTime = "MM/dd/yyyy hh:mm:ss tt";
    public const string ElavonDateTimeUtc = "MM/dd/yyyy HH:mm:ss";
    public const string ElavonAutoSettleTime = "HH;mm;EST (UTC-05:00)";
    public const string ELAVON_P365_DATE = "yyyyMMdd";
    public const string ELAVON_P365_DATE_FILE = "MMddyyyy";
    public const string YEAR = "yyyy";
    public const string DAY_MONTH = "MMM dd";
    public const string MONTH_YEAR = "MMMM, yyyy";
    public const string MONTH_YEAR_SHORT = "MMM yyyy";
    public const string GENERAL_DATE = "MM/dd/yyyy";
    public const string SHORTDATE = "MMM dd, yyyy";
    public const string SHORTDATE_NO_YEAR = "MMM dd";
    public const string SHORTDATE_TIME12 = "MMM dd, yyyy h:mm:ss tt";
    public const string SHORTDATE_TIME24 = "MMM dd, yyyy HH:mm:ss";
    public const string LONGDATE = "dddd, MMM dd, yyyy";
    public const string LONGDATE_NO_YEAR = "dddd, MMM dd";
    public const string LONGDATE_TIME12 = "dddd, MMM dd, yyyy h:mm:ss tt";
    public const string LONGDATE_TIME24 = "dddd, MMM dd, yyyy HH:mm:ss";
    public const string SHORTDATE_TIME12_OFFSET = "MMM dd, yyyy h:mm:ss tt zzz";
    public const string SHORTDATE_TIME24_OFFSET = "MMM dd, yyyy HH:mm:ss zzz";
    public const string LONGDATE_TIME12_OFFSET = "dddd, MMM dd, yyyy h:mm:ss tt zzz";
    public const string LONGDATE_TIME24_OFFSET = "dddd, MMM dd, yyyy HH:mm:ss zzz";
    public const string SHORT_DAY = "ddd";
    public const string LONG_DAY = "dddd";

    /// <summary>
    /// Yields 17 digits in fixed order: a four-digit year, then month, day, 24-hour hour, minute
    /// and second at two digits each, then three millisecond digits, so these strings sort in time
    /// order as plain text.
    /// </summary>
    public const string TIMESTAMP = "yyyyMMddHHmmssfff";
    public const string TIME = "h:mm:ss tt";
    public const string CARD_EXP_DATE_DISPLAY = "MM/yy";
    public const string CARD_EXP_DATE_CONVERT = "MMyy";
    public const string HOUR_MINUTE_12HR = "h:mm tt";
    public const string HOUR_MINUTE_TOTAL = "hh'hr' mm'm'";
}

public static class HttpClientNames
{
    public const string PRIVETECClient = "PRIVETEC Server Client";
    public const string PLAID_CLIENT = "Plaid Server Client";
    public const string CheckClient = "Check API Client";
    public const string LightboxClient = "Lightbox API Client";
    public const string EBoardingClient = "Elavon Eboarding API Client";
    public const string XMLApiClient = "XML API Client";
}

public static class MaskStrings
{
    public const string PHONE_NUMBER = "000 000 0000";

    public const string CHECK_PHONE_NUMBER = "0000000000";
}

public static class RegexStrings
{
    /// <summary>
    /// Anchored to the whole input: ten digits grouped 3-3-4, an optional ( before and ) after the
    /// first group, and at most one -, . or space between groups. (555) 555-0100 matches with
    /// groups 555, 555 and 0100; a leading +1 fails.
    /// </summary>
    public const string PHONE_NUMBER = @"^\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$";
}

public static class RequestHeaderKeys
{
    /// <summary>
    /// HTTP header names compare case-insensitively, so the lowercase form matches Content-Type.
    /// </summary>
    public const string CONTENT_TYPE = "content-type";
}

public static class RequestHeaders
{
    public const string JSON = "application/json";
    public const string PDF = "application/pdf";
    public const string CSV = "text/csv";
}

public static class StringSets
{
    /// <summary>
    /// 62 characters: 26 lowercase letters, 26 uppercase letters and 10 digits.
    /// </summary>
    public const string ALPHA_NUMERIC = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
}
