/*
 * Phone number combined with ICanBePrimary, plus an optional public Guid.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Phone;

public interface IDbPhoneNumber : IPhoneNumber, ICanBePrimary
{
    Guid? PublicId { get; set; }
}
