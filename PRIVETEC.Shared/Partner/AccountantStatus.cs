/*
 * Three accountant states numbered by order; Active is 0, so it is the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Partner;

public enum AccountantStatus {
  [Description("Active")]
  Active,

  [Description("Suspended")]
  Suspended,

  [Description("Deactivated")]
  Deactivated
}
