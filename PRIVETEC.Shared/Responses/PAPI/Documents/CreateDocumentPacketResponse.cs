/*
 * Holds the identifier of a newly created document packet, with one nested entry per signer giving
 * that signer's identifier and URL.
 */
namespace PRIVETEC.Shared.Responses.PAPI.Documents;

public class CreateDocumentPacketResponse : EBoardingResponse
{
    public int ResponseId { get; set; }
    public string DocumentPacketId { get; set; }
    public List<SignerResponse> SignerResponses { get; set; }
    
    public class SignerResponse
    {
        public string SignerId { get; set; }
        public string SignerUrl { get; set; }
    }
}
