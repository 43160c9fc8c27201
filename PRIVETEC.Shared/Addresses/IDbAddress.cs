/*
 * Combines the address and can-be-primary contracts with a nullable public identifier.
 */
using PRIVETEC.Shared.Merchant.Customers;

namespace PRIVETEC.Shared.Addresses;

public interface IDbAddress : IAddress, ICanBePrimary { public Guid? PublicId { get; set; } }
