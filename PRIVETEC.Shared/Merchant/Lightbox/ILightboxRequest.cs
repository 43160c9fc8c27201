/*
 * Carries the fields for a lightbox request: ids, transaction type, invoice, amount, cardholder
 * contact and address, and two token flags. Every field except the flags is nullable.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Lightbox;

public interface ILightboxRequest {
    string?           MerchantId    { get; set; }
    string?           UserId        { get; set; }
    string?           TerminalId    { get; set; }
    TransactionType?  Type          { get; set; }
    string?           InvoiceNumber { get; set; }
    decimal?          Amount        { get; set; }
    string?           Email         { get; set; }
    string?           FirstName     { get; set; }
    string?           LastName      { get; set; }
    string?           Street1       { get; set; }
    string?           Street2       { get; set; }
    string?           City          { get; set; }
    string?           Zipcode       { get; set; }
    USState?          State         { get; set; }
    Country?          Country       { get; set; }
    /// <summary>
    /// GetToken and AddToken match ITokenRequest, but this interface does not inherit it, so a
    /// class must list both interfaces to be used as either.
    /// </summary>
    bool              GetToken      { get; set; }
    bool              AddToken      { get; set; }
}
