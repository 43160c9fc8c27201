/*
 * Requests a KYC quiz for a principal and a business address, defaulting to English and starting
 * with empty, non-null principal and address objects.
 */
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.DTOs.PAPI;

namespace PRIVETEC.Shared.Requests.PAPI.Fraud;

using System.ComponentModel.DataAnnotations;

public class KYCQuizRequest
{
    public KYCQuizRequest()
    {
        Language = Language.English;
        Principal = new QuizPrincipal();
        BusinessAddress = new PapiAddress();
    }

    [Required] public Language Language { get; set; }
    [Required] public QuizPrincipal Principal { get; set; }
    [Required] public PapiAddress BusinessAddress { get; set; }
}
