/*
 * Error codes read from XML, where the numeric text 5033 or 5034 selects the member.
 */
using System.ComponentModel;
using System.Xml.Serialization;


namespace PRIVETEC.Shared.Enums.Converge;

public enum ConvergeErrorCode
{
  [XmlEnum("5033")]
  [Description("Invalid Recurring Id")]
  InvalidRecurringId,
  [XmlEnum("5034")]
  [Description("Invalid Installment Id")]
  InvalidInstallmentId,
}
