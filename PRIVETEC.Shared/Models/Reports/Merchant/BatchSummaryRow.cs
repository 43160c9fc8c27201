/*
 * Flattens one batch and one of its transactions into a single report row of text, so the batch
 * fields repeat on every transaction row. The constructor copies and formats each value once.
 * Cells then hands the values back in a fixed column order. Dates become MM/dd/yyyy text and
 * amounts use their default ToString, while a missing nullable value stays null instead of
 * becoming empty text.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Models.Reports.Merchant
{
    public class BatchSummaryRow
    {
        /// <summary>
        /// Both arguments are dereferenced directly, so neither may be null. The row keeps copies
        /// of the formatted values, so later changes to the batch or transaction are not reflected.
        /// </summary>
        public BatchSummaryRow(BatchModel batch, BatchTransactionModel transaction)
        {
            PaymentReference = batch.PaymentReference;
            BatchReference = batch.BatchReference;
            // The batch type is stored as the text returned by Description(), not as the
            // underlying value.
            BatchType = batch.BatchType.Description();
            // Null-conditional formatting keeps a missing date as null. In a .NET custom format
            // the slash is replaced by the current culture's date separator.
            PaymentDate = batch.PaymentDate?.ToString("MM/dd/yyyy");
            SettlementDate = batch.SettlementDate?.ToString("MM/dd/yyyy");
            CustomerBatchReference = batch.CustomerBatchReference;
            CustomerName = batch.CustomerName;
            MID = batch.MID;
            // Default ToString uses the current culture's number format, with no fixed number of
            // decimal places.
            BatchAmount = batch.BatchAmount.ToString();
            TransactionReferenceNumber = transaction.ReferenceNumber;
            TransactionDate = transaction.TransactionDate?.ToString("MM/dd/yyyy");
            // Surcharge and convenience amounts below follow the same rule: null stays null, and
            // otherwise default formatting is used.
            TransactionAmount = transaction.Amount?.ToString();
            SurchargeAmount = transaction.SurchargeAmount?.ToString();
            ConvenienceAmount = transaction.ConvenienceAmount?.ToString();
            CardType = transaction.CardType;
            ChargeType = transaction.ChargeType;
            ChargeTypeDescription = transaction.ChargeTypeDescription;
            CardPlan = transaction.CardPlan;
            CardNumber = transaction.CardNumber;
            CheckNumber = transaction.CheckNumber;
            ChargebackControlNumber = transaction.ChargebackControlNumber;
            ChargebackReasonCode = transaction.ChargebackReasonCode;
            ChargebackReasonDescription = transaction.ChargebackReasonDescription;
            CBACQReferenceId = transaction.CBACQReferenceId;
            TerminalId = transaction.TerminalId;
        }

        /// Batch Properties ///

        public string PaymentReference { get; set; }

        public string BatchReference { get; set; }

        public string BatchType { get; set; }

        public string? PaymentDate { get; set; }

        public string? SettlementDate { get; set; }

        public string? CustomerBatchReference { get; set; }

        public string? CustomerName { get; set; }

        public string? MID { get; set; }

        public string BatchAmount { get; set; }

        /// Transaction Properties ///

        public string TransactionReferenceNumber { get; set; }

        public string? TransactionDate { get; set; }

        public string? TransactionAmount { get; set; }

        public string? SurchargeAmount { get; set; }

        public string? ConvenienceAmount { get; set; }

        public string? CardType { get; set; }

        public string ChargeType { get; set; }

        public string? ChargeTypeDescription { get; set; }

        public string? CardPlan { get; set; }

        public string? CardNumber { get; set; }

        public string? CheckNumber { get; set; }

        public string? ChargebackControlNumber { get; set; }

        public string? ChargebackReasonCode { get; set; }

        public string? ChargebackReasonDescription { get; set; }

        public string? CBACQReferenceId { get; set; }

        public string TerminalId { get; set; }

        /// <summary>
        /// Builds a new list on every read, with 25 entries in property order: the batch columns
        /// first, then the transaction columns. Null entries keep their position, so columns stay
        /// aligned. Reordering, adding or removing entries changes the layout of every row.
        /// </summary>
        public List<string?> Cells
        {
            get
            {
                return new List<string?>()
                {
                    PaymentReference,
                    BatchReference,
                    BatchType,
                    PaymentDate,
                    SettlementDate,
                    CustomerBatchReference,
                    CustomerName,
                    MID,
                    BatchAmount,
                    TransactionReferenceNumber,
                    TransactionDate,
                    TransactionAmount,
                    SurchargeAmount,
                    ConvenienceAmount,
                    CardType,
                    ChargeType,
                    ChargeTypeDescription,
                    CardPlan,
                    CardNumber,
                    CheckNumber,
                    ChargebackControlNumber,
                    ChargebackReasonCode,
                    ChargebackReasonDescription,
                    CBACQReferenceId,
                    TerminalId,
                };
            }
        }
    }
}
