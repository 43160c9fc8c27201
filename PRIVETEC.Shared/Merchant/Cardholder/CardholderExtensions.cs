/*
 * Copies a cardholder's name or email fields from one object onto another in place.
 */
namespace PRIVETEC.Shared.Merchant.Cardholder;

public static class CardholderExtensions
{
    /// <summary>
    /// This overwrites both fields, including with null values taken from the updated object.
    /// </summary>
    public static void UpdateCardholderName(this ICardholderName current, ICardholderName updated)
    {
        current.FirstName = updated.FirstName;
        current.LastName = updated.LastName;
    }

    public static void UpdateCardholderEmail(this ICardholderEmail current, ICardholderEmail updated)
    {
        current.Email = updated.Email;
    }
}
