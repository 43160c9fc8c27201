/*
 * Three stored card states numbered by order; Valid is 0, so it is the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Merchant.StoredCards;

public enum StoredCardStatus {
    [Description("Valid")]
    Valid,
    [Description("Expiring")]
    Expiring,
    [Description("Expired")]
    Expired
}
