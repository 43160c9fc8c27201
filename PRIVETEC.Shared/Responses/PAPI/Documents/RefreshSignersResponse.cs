/*
 * Holds the refreshed signer list, giving each signer's identifier and URL in a nested type.
 */
namespace PRIVETEC.Shared.Responses.PAPI.Documents;

public class RefreshSignersResponse : EBoardingResponse
{
    public int ResponseId { get; set; }
    public List<SignerResponse> Signers { get; set; }
    
    public class SignerResponse
    {
        public string SignerId { get; set; }
        public string SignerUrl { get; set; }
    }
}
