/*
 * Converts a stored card into the request objects that act on it: an update, a preauthorization, a
 * sale, an installment plan and a recurring plan. Every builder sets TerminalPId, passes the
 * card's PublicId as StoredCardPId, and copies name, email and the Address parts into flat
 * Street1, Street2, City, Zipcode, State and Country fields. Amounts, invoice numbers and schedule
 * fields are left unset for the caller to fill before validation. Copy makes a separate StoredCard
 * instance, and FromTokenResponse fills a card from a token request and its response.
 */
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Merchant.StoredCards;
public static class StoredCardExtensions
{
    /// <summary>
    /// Card details come from the response and cardholder details from the request, with the
    /// request's address fields combined into one Address.
    /// </summary>
    private static void FromTokenResponse(this StoredCard storedCard, GenerateConvergeTokenRequest request, GenerateConvergeTokenResponse response)
    {
        storedCard.MaskedCard = response.MaskedCardNumber;
        storedCard.ExpirationDate = response.ExpirationDate;
        storedCard.CardBrand = response.CardBrand;
        storedCard.CardType = response.CardType;
        storedCard.Email = request.Email;
        storedCard.FirstName = request.FirstName;
        storedCard.LastName = request.LastName;
        storedCard.Address = new Addresses.Address(request.Street1, request.Street2, request.City, request.Zipcode, request.State, request.Country);
    }

    /// <summary>
    /// Builds a new StoredCard from the source's properties, so assigning a property on the result
    /// does not change the source; properties not listed here keep their defaults.
    /// </summary>
    public static StoredCard Copy(this StoredCard storedCard) =>
        new()
        {
            PublicId = storedCard.PublicId,
            CustomerPId = storedCard.CustomerPId,
            TerminalPId = storedCard.TerminalPId,
            MaskedCard = storedCard.MaskedCard,
            ExpirationDate = storedCard.ExpirationDate,
            CardBrand = storedCard.CardBrand,
            CardType = storedCard.CardType,
            Email = storedCard.Email,
            FirstName = storedCard.FirstName,
            LastName = storedCard.LastName,
            Address = storedCard.Address,
            IsPrimary = storedCard.IsPrimary
        };

    /// <summary>
    /// The only builder that carries ExpirationDate, and it leaves CustomerPId out.
    /// </summary>
    public static UpdateStoredCardRequest UpdateStoredCardRequest(this StoredCard storedCard) =>
        new()
        {
            TerminalPId = storedCard.TerminalPId,
            StoredCardPId = storedCard.PublicId,
            Email = storedCard.Email,
            FirstName = storedCard.FirstName,
            LastName = storedCard.LastName,
            Street1 = storedCard.Address.Street1,
            Street2 = storedCard.Address.Street2,
            City = storedCard.Address.City,
            Zipcode = storedCard.Address.Zipcode,
            State = storedCard.Address.State,
            Country = storedCard.Address.Country,
            ExpirationDate = storedCard.ExpirationDate
        };

    /// <summary>
    /// Like the sale builder, this sets no CustomerPId, only the terminal and the card.
    /// </summary>
    public static PreauthorizeRequest PreauthorizeRequest(this StoredCard storedCard) =>
        new()
        {
            TerminalPId = storedCard.TerminalPId,
            StoredCardPId = storedCard.PublicId,
            Email = storedCard.Email,
            FirstName = storedCard.FirstName,
            LastName = storedCard.LastName,
            Street1 = storedCard.Address.Street1,
            Street2 = storedCard.Address.Street2,
            City = storedCard.Address.City,
            Zipcode = storedCard.Address.Zipcode,
            State = storedCard.Address.State,
            Country = storedCard.Address.Country
        };

    /// <summary>
    /// Same fields as the preauthorization builder, producing a sale request instead.
    /// </summary>
    public static CreditCardSaleRequest CreditCardSaleRequest(this StoredCard storedCard) =>
        new()
        {
            TerminalPId = storedCard.TerminalPId,
            StoredCardPId = storedCard.PublicId,
            Email = storedCard.Email,
            FirstName = storedCard.FirstName,
            LastName = storedCard.LastName,
            Street1 = storedCard.Address.Street1,
            Street2 = storedCard.Address.Street2,
            City = storedCard.Address.City,
            Zipcode = storedCard.Address.Zipcode,
            State = storedCard.Address.State,
            Country = storedCard.Address.Country
        };

    /// <summary>
    /// The installment and recurring builders also copy CustomerPId from the card.
    /// </summary>
    public static CreateInstallmentPaymentRequest CreateInstallmentRequest(this StoredCard storedCard) =>
        new()
        {
            TerminalPId = storedCard.TerminalPId,
            CustomerPId = storedCard.CustomerPId,
            StoredCardPId = storedCard.PublicId,
            Email = storedCard.Email,
            FirstName = storedCard.FirstName,
            LastName = storedCard.LastName,
            Street1 = storedCard.Address.Street1,
            Street2 = storedCard.Address.Street2,
            City = storedCard.Address.City,
            Zipcode = storedCard.Address.Zipcode,
            State = storedCard.Address.State,
            Country = storedCard.Address.Country
        };

    /// <summary>
    /// Country here replaces the request's US default with the address country, whatever it is.
    /// </summary>
    public static CreateRecurringPaymentRequest CreateRecurringRequest(this StoredCard storedCard) =>
        new()
        {
            TerminalPId = storedCard.TerminalPId,
            CustomerPId = storedCard.CustomerPId,
            StoredCardPId = storedCard.PublicId,
            Email = storedCard.Email,
            FirstName = storedCard.FirstName,
            LastName = storedCard.LastName,
            Street1 = storedCard.Address.Street1,
            Street2 = storedCard.Address.Street2,
            City = storedCard.Address.City,
            Zipcode = storedCard.Address.Zipcode,
            State = storedCard.Address.State,
            Country = storedCard.Address.Country
        };
}
