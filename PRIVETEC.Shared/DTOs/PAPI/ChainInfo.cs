/*
 * Carries the chain-level statement and billing settings for a merchant chain. Every property is
 * marked required, so any left null fails validation; for the nullable bool, false still passes.
 * The chain number must be at most 7 characters.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class ChainInfo
    {
        [Required]
        [MaxLength(7)]
        public string? ChainNummber { get; set; }

        [Required]
        public string? ChainName { get; set; }

        [Required]
        public AddressType? SendStatementToAddress { get; set; }

        [Required]
        public MediaType? StatementMedia { get; set; }

        [Required]
        public bool? ChainLevelBilling { get; set; }

        [Required]
        public PapiAddress? Address { get; set; }

        [Required]
        public BankAccounts? BankAccounts { get; set; }
    }
}
