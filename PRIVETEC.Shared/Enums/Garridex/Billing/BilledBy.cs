/*
 * Names who bills: Garridex or Accountant, each with a display label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Garridex.Billing;

public enum BilledBy
{
    [Description("Garridex")]
    Garridex,
    [Description("Accountant")]
    Accountant
}
