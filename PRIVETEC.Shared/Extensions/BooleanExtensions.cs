/*
 * Turns a bool into a one-letter flag: true gives "Y" and false gives "N".
 */
namespace PRIVETEC.Shared.Extensions;

public static class BooleanExtensions
{
    #region Conversions

    public static string ToYN(this bool value)
    {
        return value ? "Y" : "N";
    }

    #endregion
}
