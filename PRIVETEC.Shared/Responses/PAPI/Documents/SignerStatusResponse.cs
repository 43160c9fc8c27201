/*
 * Holds the overall status of a document packet and the status of each signer, keyed by signer
 * identifier.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Responses.PAPI.Documents;

public class SignerStatusResponse : EBoardingResponse
{
    public int ResponseId { get; set; }
    public PacketStatus PacketStatus { get; set; }
    public List<Status> Signers { get; set; }
    
    public class Status
    {
        public string SignerId { get; set; }
        public SignerStatus SignerStatus { get; set; }
    }
}
