/*
 * Whitelabel settings for a partner: support email and four portal URLs. The required modifier
 * forces object initializers to set every property except PayrollProgramCategory, though PartnerId
 * may still be set to null.
 */
namespace PRIVETEC.Shared.Partner;

public class WhitelabelConfig : IWhitelabelConfig
{
    public required Guid?                    PartnerId           { get; set; }
    public          PartnerProgramCategory        PayrollProgramCategory { get; set; }
    public required string                   SupportEmail           { get; set; }
    public required string                   BusinessPortalUrl      { get; set; }
    public required string                   CorporatePortalUrl     { get; set; }
    public required string                   EmployeePortalUrl      { get; set; }
    public required string                   ClockPortalUrl         { get; set; }
}
