/*
 * Three transaction outcomes with explicit numbers; Partial displays as "Partially Approved".
 */
using System.ComponentModel;
namespace PRIVETEC.Shared.Merchant;

public enum TransactionResponseStatus {
    [Description("Approved")]
    Approved = 0,

    [Description("Partially Approved")]
    Partial = 1,

    [Description("Declined")]
    Declined = 2
}
