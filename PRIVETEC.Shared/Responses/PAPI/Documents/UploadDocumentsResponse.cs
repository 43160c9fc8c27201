/*
 * Holds the result of a document upload: a reference number and, for each uploaded document, its
 * identifier and status.
 */
using PRIVETEC.Shared.Responses.PAPI.Boarding;

namespace PRIVETEC.Shared.Responses.PAPI.Documents;

public class UploadDocumentsResponse : EBoardingResponse
{
    public string DocReferenceNumber { get; set; }
    public List<DocResponse> UploadedDocumentsResponse { get; set; }
    
    public class DocResponse
    {
        public string DocumentId { get; set; }
        public string DocumentStatus { get; set; }
        /// <summary>
        /// A single BoardingStatusMessage object, not a list.
        /// </summary>
        public BoardingStatusMessage Messages { get; set; }
    }
}
