/*
 * Holds the fraud-check result returned after KYC answers were submitted.
 */
namespace PRIVETEC.Shared.Responses.PAPI.Fraud;

public class KYCAnswersResponse : EBoardingResponse
{
    public int ResponseId { get; set; }
    public Shared.DTOs.PAPI.FraudCheckResult FraudCheckResult { get; set; }    
}
