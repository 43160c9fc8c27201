/*
 * Exposes a nullable transaction type through a property that shares its type's name.
 */
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Sale;

public interface IVariableTransaction {
    TransactionType? TransactionType { get; set; }
}
