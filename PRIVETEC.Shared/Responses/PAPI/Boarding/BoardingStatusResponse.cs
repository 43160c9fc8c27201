/*
 * Holds the status of a boarding application, with separate message lists for general messages,
 * underwriter notes and pend messages, plus underwriter contacts.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Responses.PAPI.Boarding;

public class BoardingStatusResponse : EBoardingResponse
{
    public string ApplicationId { get; set; }
    public BoardingStatus BoardingStatus { get; set; }
    public List<BoardingStatusMessage> Messages { get; set; }
    public List<BoardingStatusMessage> UnderwriterNotes { get; set; }
    public List<BoardingStatusMessage> PendMessages { get; set; }
    public List<string> UnderwriterContacts { get; set; }
}
