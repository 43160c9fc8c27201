/*
 * Billing cycle periods for XML. XmlSerializer writes and reads the uppercase XmlEnum text, such
 * as BIWEEKLY for Biweekly, instead of the member name. Suspended is listed alongside the periods.
 */
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Enums.Converge;

[Serializable]
public enum BillingCyclePeriod
{
  [XmlEnum("DAILY")]
  Daily,
  [XmlEnum("WEEKLY")]
  Weekly,
  [XmlEnum("BIWEEKLY")]
  Biweekly,
  [XmlEnum("SEMIMONTHLY")]
  Semimonthly,
  [XmlEnum("MONTHLY")]
  Monthly,
  [XmlEnum("BIMONTHLY")]
  Bimonthly,
  [XmlEnum("QUARTERLY")]
  Quarterly,
  [XmlEnum("SEMIANNUALLY")]
  Semiannually,
  [XmlEnum("ANNUALLY")]
  Annually,
  [XmlEnum("SUSPENDED")]
  Suspended
}
