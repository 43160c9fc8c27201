/*
 * Describes an upload of document images for a boarded application. It carries the ids, client
 * details and country, plus document data built from the boarding id and dbaName.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.DTOs.PAPI;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Requests.PAPI.Documents;

public class UploadDocumentsRequest
{
    /// <summary>
    /// Only the document data is created here. ClientId, SalesRepNumber, Country and both ids stay
    /// null and fail their Required checks until they are set.
    /// </summary>
    public UploadDocumentsRequest()
    {
        ImageDocumentData = new DocumentData();
    }

    public UploadDocumentsRequest(string uniqueId, string boardingId, string dbaName)
    {
        ClientId = "YOUR_CLIENT_ID";
        Country = ElavonCountry.UnitedStates;
        SalesRepNumber = "YOUR_SALES_REP_CODE";
        UniqueId = uniqueId;
        BoardingId = boardingId;
        // Must come after the BoardingId assignment, because the document data is built from that
        // property.
        ImageDocumentData = new DocumentData(BoardingId, dbaName);
    }

    [Required(ErrorMessage = "Unique Id is required")]
    public string UniqueId { get; set; }

    [Required(ErrorMessage = "Boarding Id is required")]
    public string BoardingId { get; set; }

    [Required(ErrorMessage = "Client Id is required")]
    public string ClientId { get; set; }

    [Required(ErrorMessage = "Sales rep number is required")]
    public string SalesRepNumber { get; set; }

    [Required(ErrorMessage = "Country is required")]
    public ElavonCountry? Country { get; set; }

    /// <summary>
    /// Required only checks that the object is present; it does not check the fields inside
    /// DocumentData.
    /// </summary>
    [Required(ErrorMessage = "Document data is required")]
    public DocumentData ImageDocumentData { get; set; }
}
