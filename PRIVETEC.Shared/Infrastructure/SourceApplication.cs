/*
 * Names the API applications with display labels and explicit numbers spaced by 100 from 0 to 500;
 * AdminPortalApi, at 0, is the default value.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Infrastructure;

public enum SourceApplication {
    [Description("Admin Portal Api")]
    AdminPortalApi = 0,

    [Description("Partner Portal Api")]
    PartnerPortalApi = 100,

    [Description("Corporate Portal Api")]
    CorporatePortalApi = 200,

    [Description("Business Portal Api")]
    BusinessPortalApi = 300,

    [Description("Paystubs Portal Api")]
    PaystubsPortalApi = 400,

    [Description("Clock Portal Api")]
    ClockPortalApi = 500,
}
