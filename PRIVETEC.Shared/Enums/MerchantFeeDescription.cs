/*
 * A single fee description member, Desk3500, with a spaced display label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum MerchantFeeDescription
{
    [Description("Desk 3500")]
    Desk3500
}
