/*
 * Immutable record of a whitelabel sender's name, emails, postal address and portal base URLs,
 * compared by value.
 */
namespace PRIVETEC.Shared.Partner;

public record WhitelabelSenderEmail(
    string Name,
    string SenderEmail,
    string SupportEmail,
    string Address,
    string City,
    string State,
    string Zipcode,
    string BusinessPortalBaseUrl,
    string CorporatePortalBaseUrl,
    string EmployeePortalBaseUrl,
    string ClockPortalBaseUrl
);
