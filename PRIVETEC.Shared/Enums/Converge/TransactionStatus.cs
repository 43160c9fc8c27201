/*
 * Transaction status as three-letter XML codes, such as STL for Settled, each with a label. The
 * last three members are labeled as failures: fraud, pre-auth and post-auth.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums.Converge;

public enum TransactionStatus
{
  [XmlEnum("OPN")]
  [Description("Open")]
  Open,
  [XmlEnum("PEN")]
  [Description("Pending")]
  Pending,
  [XmlEnum("STL")]
  [Description("Settled")]
  Settled,
  [XmlEnum("REV")]
  [Description("Review")]
  Review,
  [XmlEnum("FPR")]
  [Description("Failed - Fraud")]
  Fraud,
  [XmlEnum("PRE")]
  [Description("Failed - Pre-auth")]
  PreAuth,
  [XmlEnum("PST")]
  [Description("Failed - Post-auth")]
  PostAuth,
}
