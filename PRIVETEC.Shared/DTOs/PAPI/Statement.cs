/*
 * Billing statement choices with a preset type and media. EmailAddress and Frequency are optional,
 * and EmailAddressAttribute accepts null, so only a non-null address must be well-formed.
 */
using System.ComponentModel.DataAnnotations;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class Statement
{
    public Statement()
    {
        Type = StatementType.SURCHARGE_TIERED;
        Media = MediaType.DYNAMIC_MERCHANT_REPORTING;
    }

    [Required]
    public StatementType? Type { get; set; }

    [Required]
    public MediaType? Media { get; set; }

    [EmailAddress]
    public string? EmailAddress { get; set; }

    public ElectronicStatementFrequency? Frequency { get; set; }
}
