/*
 * Wraps one untyped payload.
 */
namespace PRIVETEC.Shared.DTOs.PAPI;

public class ValueAddedInfo
{
    /// <summary>
    /// Declared as object, so System.Text.Json writes whatever runtime value is stored here.
    /// </summary>
    public object ValueAdds { get; set; }
}
