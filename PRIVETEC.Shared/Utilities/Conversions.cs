/*
 * Lenient conversion helpers that turn failures into a default instead of an exception. TryConvert
 * reports success through a flag, while the string readers return null or false for null,
 * unparseable or rejected input.
 */
namespace PRIVETEC.Shared.Utilities;
public static class Conversions
{
    public static bool TryConvert<T>(object? value, out T? convertedValue)
    {
        try
        {
            // The dynamic cast applies the runtime's conversion rules, so a boxed int converts to
            // double? even though a plain unboxing cast would fail.
            convertedValue = (T?)(dynamic?)value;
            return true;
        }
        catch (Exception)
        {
            convertedValue = default;
            return false;
        }
    }

    public static decimal? TryStringToDecimal(string? value)
    {
        try
        {
            if (value == null) return null;

            var converted = Convert.ToDecimal(value);
            // Zero and negative results count as absent, so "0" and "-2" both give null.
            return converted > 0 ? converted : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static double? TryStringToDouble(string? value)
    {
        try
        {
            if (value == null) return null;

            var converted = Convert.ToDouble(value);
            return converted > 0 ? converted : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static bool TryStringToBool(string? value)
    {
        try
        {
            if (value == null) return false;

            return Convert.ToBoolean(value);
        }
        catch (Exception)
        {
            return false;
        }
    }
}
