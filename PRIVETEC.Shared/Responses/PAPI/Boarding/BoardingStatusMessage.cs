/*
 * Holds one boarding status message, with a type code, a code and a description.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Responses.PAPI.Boarding;

public class BoardingStatusMessage
{
    public MessageTypeCode TypeCode { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
}
