/*
 * Base type for the PAPI responses here; a null Error marks no error.
 */
namespace PRIVETEC.Shared.Responses.PAPI;

public class EBoardingResponse
{
    public string? Error { get; set; }
}
