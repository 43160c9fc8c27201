/*
 * Request body for creating a document packet, holding a fixed default profile code, the signer
 * list and the packet data, all marked required.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.DTOs.PAPI;

namespace PRIVETEC.Shared.Requests.PAPI.Documents;

public class CreateDocumentPacketRequest
{
    public CreateDocumentPacketRequest()
    {
        ProfileCode = "DB_USA_ENKEMPES1";
        Signers = [];
        DocumentPacketData = new DocumentPacketData();
    }

    public CreateDocumentPacketRequest(DocumentPacketData data)
    {
        ProfileCode = "DB_USA_ENKEMPES1";
        Signers = [];
        DocumentPacketData = data;
        // Seeds one signer from the application's principal; a null data or ScarecrowApplication
        // throws here.
        Signers.Add(new Signer(data.ScarecrowApplication.Principal));
    }

    [Required] public string ProfileCode { get; set; }

    [Required] public List<Signer> Signers { get; set; }

    [Required] public DocumentPacketData DocumentPacketData { get; set; }
}
