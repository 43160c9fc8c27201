/*
 * Two customer states numbered by order; Active is 0, so it is the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Merchant.Customers;

public enum CustomerStatus {
    [Description("Acitve")]
    Active,

    [Description("Archived")]
    Archived
}
