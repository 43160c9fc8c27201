/*
 * Holds the data sent to board an application: a profile code, a document packet id and the
 * application itself.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.DTOs.PAPI;

namespace PRIVETEC.Shared.Requests.PAPI.Boarding;

public class BoardRequest
{
    /// <summary>
    /// Creates an empty application so that property is never null. DocumentPacketId stays null and
    /// fails its Required check until it is set.
    /// </summary>
    public BoardRequest()
    {
        ProfileCode = "YOUR_PROFILE_CODE";
        ScarecrowApplication = new ScarecrowApplication();
    }

    public BoardRequest(string documentPacketId, ScarecrowApplication application)
    {
        ProfileCode = "YOUR_PROFILE_CODE";
        DocumentPacketId = documentPacketId;
        ScarecrowApplication = application;
    }

    [Required] public string ProfileCode { get; set; }

    [Required] public string DocumentPacketId { get; set; }

    [Required] public ScarecrowApplication ScarecrowApplication { get; set; }
}
