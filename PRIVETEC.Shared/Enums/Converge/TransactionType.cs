/*
 * Transaction types sent and read as XML text, where XmlEnum gives the exact string, such as
 * ccsale for CCSale. Members fall into groups: credit card sales and preauth, recurring and
 * installment operations, debit, token handling, queries, and a set of uppercase codes at the end.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PRIVETEC.Shared.Enums.Converge;

[Serializable]
public enum TransactionType
{
  [XmlEnum("ccsale")]
  [Description("Credit Sale")]
  CCSale,
  [XmlEnum("ccreturn")]
  [Description("Credit Return")]
  CCReturn,
  [XmlEnum("ccvoid")]
  [Description("Credit Void")]
  CCVoid,
  [XmlEnum("ccaddrecurring")]
  [Description("Add Recurring")]
  CCAddRecurring,
  [XmlEnum("ccupdaterecurring")]
  [Description("Update Recurring")]
  CCUpdateRecurring,
  [XmlEnum("ccdeleterecurring")]
  [Description("Delete Recurring")]
  CCDeleteRecurring,
  [XmlEnum("ccrecurringsale")]
  [Description("Submit Recurring")]
  CCRecurringSale,
  /// <summary>
  /// The installment members reuse the recurring labels. Description alone cannot tell CCAddInstall
  /// from CCAddRecurring, so compare the member or its XML text instead.
  /// </summary>
  [XmlEnum("ccaddinstall")]
  [Description("Add Recurring")]
  CCAddInstall,
  [XmlEnum("ccupdateinstall")]
  [Description("Update Recurring")]
  CCUpdateInstall,
  [XmlEnum("ccdeleteinstall")]
  [Description("Delete Recurring")]
  CCDeleteInstall,
  [XmlEnum("ccinstallsale")]
  [Description("Submit Recurring")]
  CCInstallSale,
  [XmlEnum("ccauthonly")]
  [Description("Preauthorize")]
  CCAuthOnly,
  [XmlEnum("cccomplete")]
  [Description("Complete Preauth")]
  CCComplete,
  [XmlEnum("ccdelete")]
  [Description("Delete Preauth")]
  CCDelete,

  [XmlEnum("dbpurchase")]
  [Description("Debit Purchase")]
  DBPurchase,
  [XmlEnum("dbreturn")]
  [Description("Debit Return")]
  DBReturn,
  [XmlEnum("dbvoid")]
  [Description("Debit Void")]
  DBVoid,

  [XmlEnum("ccgettoken")]
  [Description("Generate Token")]
  CCGetToken,
  [XmlEnum("ccquerytoken")]
  [Description("Query Token")]
  CCQueryToken,
  [XmlEnum("ccupdatetoken")]
  [Description("Update Token")]
  CCUpdateToken,
  [XmlEnum("ccdeletetoken")]
  [Description("Delete Token")]
  CCDeleteToken,

  [XmlEnum("txnquery")]
  [Description("Transaction Query")]
  TXNQuery,
  [XmlEnum("recurringquery")]
  [Description("Recurring Query")]
  RecurringQuery,

  /// <summary>
  /// These five members use uppercase XML text, unlike the lowercase codes above. XmlSerializer
  /// matches enum text exactly, so the case must stay as written.
  /// </summary>
  [XmlEnum("VOID")]
  [Description("Void")]
  Void,
  [XmlEnum("SALE")]
  [Description("Sale")]
  Sale,
  [XmlEnum("FORCE")]
  [Description("Force")]
  Force,
  [XmlEnum("RETURN")]
  [Description("Return")]
  Return,
  [XmlEnum("AUTHONLY")]
  [Description("Preauth")]
  Preauth,
}
