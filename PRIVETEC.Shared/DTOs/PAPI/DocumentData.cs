using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class DocumentData
    {
        public DocumentData()
        {
            ImageDocuments = new List<Document>();
        }

        /// <summary>
        /// The dba name is kept here so every added document copies it.
        /// </summary>
        public DocumentData(string docReferenceNumber, string dbaName)
        {
            DocReferenceNumber = docReferenceNumber;
            DbaName = dbaName;
            ImageDocuments = new List<Document>();
        }
        /// <summary>
        /// CRM Tracking Number to represent the documents in the transaction between your system and Elavon.
        /// </summary>
        [Required(ErrorMessage = "Document reference number is required")]
        public string DocReferenceNumber { get; set; }

        /// <summary>
        /// This is a required element. At least one instance of this element must exist in the list.
        /// </summary>
        [Required(ErrorMessage = "Documents are required")]
        [MinLength(1, ErrorMessage = "You must attach at least one document")]
        public List<Document> ImageDocuments { get; set; }

        /// <summary>
        /// This is required for the Documents to process correctly. This dbaName must be the same dbaName that was passed in the Scarecrow Application.
        /// </summary>
        [JsonIgnore]
        public string DbaName { get; set; }

        public void AddDocument()
        {
            // The next id is one above the current maximum, not the count, so ids stay unique
            // after a removal. For ids 1 and 3 the next is 4; an empty list starts at 1.
            int nextId = ImageDocuments.Count == 0 ? 1 : ImageDocuments.Max(x => x.ImageId) + 1;
            ImageDocuments.Add(new Document(nextId, DbaName));
        }

        public bool RemoveDocument(Document document)
        {
            // Removes by reference, so only the same instance is removed; returns false if it is
            // absent.
            return ImageDocuments.Remove(document);
        }

        public class Document
        {
            public Document()
            {
                // Type code defaults to APPLI in both constructors.
                ImageTypeCode = "APPLI";
            }

            public Document(int Id, string dbaName)
            {
                ImageTypeCode = "APPLI";
                ImageId = Id;
                DbaName = dbaName;
            }
            /// <summary>
            /// Unique ID for each attached file. If you pass in multiple documents, the ID for each needs to be unique. Can be any unique whole number.
            /// </summary>
            [Required(ErrorMessage = "Document Id is required")]
            public int ImageId { get; set; }

            /// <summary>
            /// This is required for the Documents to process correctly. This dbaName must be the same dbaName that was passed in the Scarecrow Application.
            /// </summary>
            [Required(ErrorMessage = "Dba name is required")]
            public string DbaName { get; set; }

            /// <summary>
            /// What the document is. Right now, we are only expecting APPLI.
            /// </summary>
            [Required(ErrorMessage = "Type code is required")]
            public string ImageTypeCode { get; set; }

            /// <summary>
            /// PDF or TIFF are the only acceptable values.
            /// </summary>
            [Required(ErrorMessage = "Document type is required")]
            public MimeDocumentType? MimeTypeCode { get; set; }


            /// <summary>
            /// Document to be scanned or signature file.
            /// </summary>
            [Required(ErrorMessage = "Document is required")]
            public byte[]? ImageContent { get; set; }
        }
    }
}
