/*
 * Names one document packet by id for fetching its signed packet; the parameterless constructor
 * leaves the id null.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Requests.PAPI.Documents;

public class GetSignedPacketRequest
{
    public GetSignedPacketRequest()
    {
    }

    public GetSignedPacketRequest(string documentPacketId)
    {
        DocumentPacketId = documentPacketId;
    }

    [Required] public string DocumentPacketId { get; set; }
}
