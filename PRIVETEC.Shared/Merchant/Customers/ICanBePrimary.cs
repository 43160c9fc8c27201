/*
 * Contract for any object that carries a read-write primary flag.
 */
namespace PRIVETEC.Shared.Merchant.Customers;

public interface ICanBePrimary {
    bool IsPrimary { get; set; }
}
