/*
 * Two small contracts for objects that carry cardholder name parts or an email.
 */
namespace PRIVETEC.Shared.Merchant.Cardholder;

public interface ICardholderName {
    string? FirstName { get; set; }
    string? LastName  { get; set; }
}

public interface ICardholderEmail {
    string? Email { get; set; }
}
