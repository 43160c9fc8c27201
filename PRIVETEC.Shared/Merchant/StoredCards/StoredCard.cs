using System;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.StoredCards;

/// <summary>
/// StoredCard - Represents a card stored in the system.
/// </summary>
public class StoredCard
{
    /// <summary>
    /// Gets or sets the public unique identifier for the stored card record.
    /// </summary>
    public Guid? PublicId
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the public unique identifier for the customer associated with the stored card.
    /// </summary>
    public Guid? CustomerPId
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the public unique identifier for the terminal associated with the stored card.
    /// </summary>
    public Guid? TerminalPId
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the customer's address.
    /// </summary>
    public Address Address
    {
        get;
        set;
    } = new();

    /// <summary>
    /// Gets or sets the masked card number.
    /// </summary>
    public string? MaskedCard
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the expiration date of the card.
    /// </summary>
    public DateTime? ExpirationDate
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the brand/network of the card (Visa, Mastercard, etc.).
    /// </summary>
    public CardBrand? CardBrand
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the type of the card (Debit, Credit, Prepaid, etc.).
    /// </summary>
    public CardType? CardType
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the customer's email address.
    /// </summary>
    public string? Email
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the customer's first name.
    /// </summary>
    public string? FirstName
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the customer's last name.
    /// </summary>
    public string? LastName
    {
        get;
        set;
    }

    /// <summary>
    /// Calculates and returns the full name by combining the customer's first and last names.
    /// </summary>
    /// <value>
    /// A string representing the full name, computed from <see cref="FirstName"/> and <see cref="LastName"/> properties.
    /// </value>
    /// <remarks>
    /// This is a computed property and is not serialized.
    /// </remarks>
    [JsonIgnore]
    public string? FullName
    {
        // A null name becomes empty in the concatenation, so missing names give " Smith", "Jane "
        // or a single space, never null.
        get => FirstName + " " + LastName;
    }

    /// <summary>
    /// Gets or sets whether this card is the customer's primary/preferred payment method.
    /// </summary>
    public bool IsPrimary
    {
        get;
        set;
    }

    /// <summary>
    /// Gets the current status of the stored card based on its expiration date.
    /// </summary>
    /// <value>
    /// A value of <see cref="StoredCardStatus"/> indicating whether the card is valid, expiring, or expired.
    /// </value>
    /// <remarks>
    /// The status is determined as follows:
    /// - Expired: If the expiration date is null or has already passed.
    /// - Expiring: If the expiration date is within 31 days from the current date.
    /// - Valid: If the expiration date is more than 31 days away.
    /// This is a computed property and is not serialized.
    /// </remarks>
    [JsonIgnore]
    public StoredCardStatus Status
    {
        get
        {
            // A card with no date counts as Expired, while DaysUntilExpiration returns 0 for it,
            // which on its own would read as Expiring.
            if (!ExpirationDate.HasValue)
            {
                return StoredCardStatus.Expired;
            }

            var daysUntilExpiration = DaysUntilExpiration;

            // Days are counted from today's midnight to the last day of the expiry month, so the
            // result is a whole number.
            return daysUntilExpiration switch
            {
                // More than 31 days away = Valid
                > 31 => StoredCardStatus.Valid,
                // Within 31 days = Expiring
                >= 0 => StoredCardStatus.Expiring,
                // Past = Expired
                _ => StoredCardStatus.Expired
            };
        }
    }

    /// <summary>
    /// Gets the number of days until the card expires, relative to the current date.
    /// </summary>
    /// <value>
    /// A double-precision floating-point number representing the days until the card expires.
    /// Returns 0 if the expiration date is null.
    /// </value>
    /// <remarks>
    /// The calculation is based on the last day of the expiration month, ensuring cards are
    /// valid through the end of their expiry month. This computed property is not serialized and
    /// is used by the Status property for determining card validity.
    /// </remarks>
    [JsonIgnore]
    public double DaysUntilExpiration
    {
        get
        {
            if (!ExpirationDate.HasValue)
            {
                return 0;
            }

            // Card expires on the LAST DAY of the expiry month
            // If expiry is 2026-01-23, the card is valid through 2026-01-31
            var expirationDate = ExpirationDate.Value;
            // Only year and month are used, so any day inside the expiry month gives the same
            // result.
            var lastDayOfExpiryMonth =
                new DateTime(expirationDate.Year, expirationDate.Month, 1)
                    .AddMonths(1)
                    .AddDays(-1);

            var today = DateTime.Today;
            // Both values are at midnight, so TotalDays has no fraction; a time of day stored in
            // ExpirationDate is dropped.
            return (lastDayOfExpiryMonth - today).TotalDays;
        }
    }
}
