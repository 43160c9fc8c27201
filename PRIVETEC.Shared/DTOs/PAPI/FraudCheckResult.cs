/*
 * Pairs a transaction id with a fraud check decision. Both are required, so a parameterless
 * instance is invalid until both are set.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class FraudCheckResult
    {
        public FraudCheckResult()
        {
        }
        public FraudCheckResult(string transactionId, FraudCheckDecision decision)
        {
            TransactionId = transactionId;
            Decision = decision;
        }
        [Required]
        public string? TransactionId { get; set; }

        [Required]
        public FraudCheckDecision? Decision { get; set; }
    }
}
