/*
 * Marks a business as active or deactivated, with the deactivation reason given in each
 * deactivated member's label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Garridex;

public enum BusinessStatus
{
    [Description("Active")]
    Active,
    [Description("Deactivated - Fraud")]
    Deactivated_Fraud,
    [Description("Deactivated - Closed")]
    Deactivated_Closed,
    [Description("Deactivated - Duplicate")]
    Deactivated_Duplicate
}
