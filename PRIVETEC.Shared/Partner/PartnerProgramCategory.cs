/*
 * Defines program categories by order, with None at 0, and a white-label configuration contract.
 * In that contract PayrollProgramCategory is non-nullable, while the partner id, email and URLs
 * may be null.
 */
namespace PRIVETEC.Shared.Partner;

public enum PartnerProgramCategory {
  None,
  Affiliate,
  Resell,
  Wholesale
}

public interface IWhitelabelConfig {
  Guid? PartnerId                      { get; set; }
  PartnerProgramCategory PayrollProgramCategory { get; set; }
  string? SupportEmail                 { get; set; }
  string? BusinessPortalUrl            { get; set; }
  string? CorporatePortalUrl           { get; set; }
  string? EmployeePortalUrl            { get; set; }
  string? ClockPortalUrl               { get; set; }
}
