/*
 * Parses strings into Guids, decimals, dates, enums and booleans, and strips phone formatting.
 * Most parsers absorb failure and return a fallback of zero, null or the enum's default value,
 * while ToGuid throws on bad input.
 */
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Extensions;

public static class StringExtensions
{
    public static Guid ToGuid(this string guidString)
    {
        return new Guid(guidString);
    }

    public static Guid? TryToGuid(this string? guidString)
    {
        return Guid.TryParse(guidString, out Guid result) ? result : null;
    }

    /// <summary>
    /// Removes dollar signs and commas, then parses with the current culture, so "$1,234.56" gives
    /// 1234.56. Text that still cannot be parsed, such as a parenthesized amount, gives 0.
    /// </summary>
    public static decimal ToDecimalFromCurrency(this string str)
    {
        str = str.Replace("$", "").Replace(",", "");
        decimal.TryParse(str, out decimal output);

        return output;
    }

    /// <summary>
    /// Returns 0 for null or unparseable text, so a real zero and a failure look the same.
    /// </summary>
    public static decimal ToDecimal(this string str)
    {
        decimal.TryParse(str, out decimal output);

        return output;
    }

    /// <summary>
    /// The text must match the format exactly under the invariant culture. Any parse error gives
    /// null, as does blank input.
    /// </summary>
    public static DateTime? ToDateTime(this string? str, string format)
    {
        if (string.IsNullOrWhiteSpace(str))
            return null;

        try
        {
            return DateTime.ParseExact(str, format, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and also accepts numeric text. On failure it returns the zero
    /// value of T, which need not be a defined member.
    /// </summary>
    public static T ToEnum<T>(this string str) where T : Enum
    {
        try
        {
            return (T)Enum.Parse(typeof(T), str);
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// A member with an XmlEnum attribute matches only its XML name, and other members match their
    /// code name. Unmatched text ends in the catch and returns the zero value.
    /// </summary>
    public static T ToXmlEnum<T>(this string str) where T : Enum
    {
        try
        {
            foreach (FieldInfo fi in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(fi, typeof(XmlEnumAttribute)) is XmlEnumAttribute attribute)
                {
                    if (attribute.Name == str) return (T)fi.GetValue(null)!;
                }
                else
                {
                    if (fi.Name == str) return (T)fi.GetValue(null)!;
                }
            }

            throw new ArgumentException("Not found.", "str");
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// Matches like ToXmlEnum, but blank or unmatched input returns null, since the default of a
    /// nullable enum is null.
    /// </summary>
    public static T? ToXmlEnumNullable<T>(this string? str) where T : struct, Enum
    {
        if (string.IsNullOrWhiteSpace(str))
            return default;

        try
        {
            foreach (FieldInfo fi in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(fi, typeof(XmlEnumAttribute)) is XmlEnumAttribute attribute)
                {
                    if (attribute.Name == str) return (T)fi.GetValue(null)!;
                }
                else
                {
                    if (fi.Name == str) return (T)fi.GetValue(null)!;
                }
            }

            throw new ArgumentException("Not found.", "str");
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// Matches like ToXmlEnum, keyed by the EnumMember Value.
    /// </summary>
    public static T ToEnumMemberEnum<T>(this string str) where T : Enum
    {
        try
        {
            foreach (FieldInfo fi in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(fi, typeof(EnumMemberAttribute)) is EnumMemberAttribute attribute)
                {
                    if (attribute.Value == str) return (T)fi.GetValue(null)!;
                }
                else
                {
                    if (fi.Name == str) return (T)fi.GetValue(null)!;
                }
            }

            throw new ArgumentException("Not found.", "str");
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// Only exact uppercase "Y" and "N" map to true and false. Lowercase, null and anything else
    /// give null.
    /// </summary>
    public static bool? FromYN(this string value)
    {
        if (value != "Y" && value != "N")
            return null;

        return value == "Y";
    }

    /// <summary>
    /// "(555) 123-4567" becomes "5551234567". Other characters, such as a plus sign, are kept, and
    /// null stays null.
    /// </summary>
    public static string? CleanPhoneNumber(this string str)
    {
        return str?.Replace(" ", "")?.Replace(".", "")?.Replace("-", "")?.Replace("(", "")?.Replace(")", "");
    }
}
