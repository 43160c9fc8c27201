/*
 * Carries the editable details of one stored card, located by StoredCardPId and TerminalPId:
 * cardholder name, email, address and expiration date, checked by its own validator.
 */
using System;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Cardholder;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.StoredCards;

public class UpdateStoredCardRequest : IAddress, ICardholderName, ICardholderEmail, IValidatable, IHasValidator<UpdateStoredCardRequestValidator>
{
    public Guid? StoredCardPId { get; set; }
    public Guid? TerminalPId { get; set; }
    public string? Email { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Street1 { get; set; }
    public string? Street2 { get; set; }
    public string? City { get; set; }
    public string? Zipcode { get; set; }
    public USState? State { get; set; }
    /// <summary>
    /// Unlike the recurring request, Country has no default and stays null unless set.
    /// </summary>
    public Country? Country { get; set; }
    public DateTime? ExpirationDate { get; set; }

    /// <summary>
    /// Revalidates on each read; JsonIgnore keeps both validation members out of serialized JSON.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    [JsonIgnore]
    public UpdateStoredCardRequestValidator Validator { get; } = new();
}
