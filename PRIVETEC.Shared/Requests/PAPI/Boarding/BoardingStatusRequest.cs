/*
 * Asks for the boarding status of one application, identified by its unique id and boarding id,
 * with the client, sales rep and country filled in by default.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Requests.PAPI.Boarding;

public class BoardingStatusRequest
{
    /// <summary>
    /// UniqueId and BoardingId stay null here, so their Required checks fail until both are
    /// assigned.
    /// </summary>
    public BoardingStatusRequest()
    {
        Country = ElavonCountry.UnitedStates;
        ClientId = "YOUR_CLIENT_ID";
        SalesRepCode = "YOUR_SALES_REP_CODE";
    }

    public BoardingStatusRequest(string uniqueId, string boardingId)
    {
        UniqueId = uniqueId;
        BoardingId = boardingId;
        Country = ElavonCountry.UnitedStates;
        ClientId = "YOUR_CLIENT_ID";
        SalesRepCode = "YOUR_SALES_REP_CODE";
    }

    [Required] public string UniqueId { get; set; }
    [Required] public string BoardingId { get; set; }
    [Required] public string ClientId { get; set; }
    [Required] public string SalesRepCode { get; set; }
    /// <summary>
    /// Nullable so that Required can reject a missing country; both constructors set it.
    /// </summary>
    [Required] public ElavonCountry? Country { get; set; }
}
