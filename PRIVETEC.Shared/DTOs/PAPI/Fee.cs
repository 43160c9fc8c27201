/*
 * A single charge line: type, quantity, amount and frequency, all required. Instances built with
 * the parameterless constructor fail validation until all four are set.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class Fee
    {
        public Fee()
        {
        }

        public Fee(FeeType type, int quantity, decimal amount, FeeFrequency frequency)
        {
            Type = type;
            Quantity = quantity;
            Amount = amount;
            Frequency = frequency;
        }
        [Required]
        public FeeType? Type { get; set; }

        [Required]
        public int? Quantity { get; set; }

        [Required]
        public decimal? Amount { get; set; }

        [Required]
        public FeeFrequency? Frequency { get; set; }
    }
}
