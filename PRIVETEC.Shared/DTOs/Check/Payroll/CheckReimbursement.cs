/*
 * Carries one reimbursement amount, description and optional code. Required needs Amount and
 * Description, and Copy returns a new instance holding the same three values.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckReimbursement
{
    [Required(ErrorMessage = "Amount is required")]
    [JsonPropertyName("amount")]
    public decimal? Amount { get; set; }
    [Required(ErrorMessage = "Description is required")]
    [JsonPropertyName("description")]
    public string? Description { get; set; }
    [JsonPropertyName("code")]
    public string? Code { get; set; }

    public CheckReimbursement Copy()
    {
        return new CheckReimbursement
        {
            Amount = Amount,
            Description = Description,
            Code = Code
        };
    }
}
