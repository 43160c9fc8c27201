/*
 * Names one document packet by id for a signer-status lookup; the parameterless constructor leaves
 * the id null.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Requests.PAPI.Documents;

public class SignerStatusRequest
{
    public SignerStatusRequest() { }

    public SignerStatusRequest(string documentPacketId)
    { 
        DocumentPacketId = documentPacketId;
    }

    [Required]
    public string DocumentPacketId { get; set; }
}
