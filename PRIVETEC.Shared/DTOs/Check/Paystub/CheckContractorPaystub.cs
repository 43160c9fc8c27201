/*
 * Extends the shared paystub fields with contractor-specific totals, each paired with a
 * year-to-date figure, and the contractor record itself.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Paystub
{
    public class CheckContractorPaystub : CheckPaystub
    {
        /// <summary>
        /// Contractor starts as an empty object so it is non-null even when the JSON omits a
        /// contractor field.
        /// </summary>
        public CheckContractorPaystub()
        {
            Contractor = new CheckContractor();
        }

        [JsonPropertyName("contractor")]
        public CheckContractor Contractor { get; set; }

        /// <summary>
        /// Net pay is read as delivered, not computed from Amount and Reimbursement here.
        /// </summary>
        [JsonPropertyName("net_pay")]
        public decimal? NetPay { get; set; }

        [JsonPropertyName("net_pay_ytd")]
        public decimal? NetPayYTD { get; set; }

        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }

        [JsonPropertyName("amount_ytd")]
        public decimal? AmountYTD { get; set; }

        [JsonPropertyName("reimbursement_amount")]
        public decimal? Reimbursement { get; set; }

        [JsonPropertyName("reimbursement_amount_ytd")]
        public decimal? ReimbursementYTD { get; set; }
    }
}
