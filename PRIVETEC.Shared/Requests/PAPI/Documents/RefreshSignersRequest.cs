/*
 * Names a document packet and the signer ids whose signing state is to be refreshed.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Requests.PAPI.Documents;

public class RefreshSignersRequest
{
    public RefreshSignersRequest()
    {
    }

    public RefreshSignersRequest(string documentPacketId)
    {
        DocumentPacketId = documentPacketId;
        // Only this constructor fills SignerIds, with the single id "Signer1"; the parameterless
        // one leaves it null.
        SignerIds = ["Signer1"];
    }

    [Required] public string DocumentPacketId { get; set; }

    [Required] public List<string> SignerIds { get; set; }
}
