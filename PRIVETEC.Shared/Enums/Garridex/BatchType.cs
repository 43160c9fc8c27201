/*
 * Batch kinds, where only the Description attribute gives each one-letter member a label.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Garridex;

public enum BatchType
{
  [Description("Deposit")]
  D,
  [Description("Chargeback")]
  C,
  [Description("Billing")]
  B,
  [Description("Adjustment")]
  A
}
