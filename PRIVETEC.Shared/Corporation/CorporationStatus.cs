/*
 * Corporation states numbered Active 0, Suspended 1, Deactivated 2, each with a display
 * description.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Corporation;
public enum CorporationStatus
{
    [Description("Active")]
    Active = 0,
    [Description("Suspended")]
    Suspended,
    [Description("Deactivated")]
    Deactivated
}
