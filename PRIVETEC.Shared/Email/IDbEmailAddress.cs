/*
 * Joins IEmailAddress and ICanBePrimary, and adds a nullable public Guid identifier.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Email;

public interface IDbEmailAddress : IEmailAddress, ICanBePrimary
{
    Guid? PublicId { get; set; }
}
