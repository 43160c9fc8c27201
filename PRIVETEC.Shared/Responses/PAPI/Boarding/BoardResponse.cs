/*
 * Holds the result of a boarding request: the assigned identifiers, a status and error text, a
 * duplicate-request flag and a typed process error.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Responses.PAPI.Boarding;

public class BoardResponse : EBoardingResponse
{
    public string BoardingId { get; set; }
    public string MerchantId { get; set; }
    public string ChainId { get; set; }
    public string EFrameStatus { get; set; }
    public string EFrameError { get; set; }
    public bool DuplicateRequest { get; set; }
    public ProcessErrorType ProcessErrorType { get; set; }
}
