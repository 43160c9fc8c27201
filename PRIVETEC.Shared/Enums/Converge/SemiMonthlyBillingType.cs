/*
 * Semimonthly billing days, carried in XML as 1 or 2, with a label naming the days.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Enums.Converge;

[Serializable]
public enum SemiMonthlyBillingType
{
  [XmlEnum("1")]
  [Description("1st and 15th")]
  FirstAndFifteenth,
  [XmlEnum("2")]
  [Description("15th and End-of-Month")]
  FifteenthAndEndOfMonth,
}
