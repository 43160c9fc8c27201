/*
 * Holds the figures of a miscellaneous deduction, which is either a fixed amount or a percent;
 * ShowAmount picks the mode and clears the value of the other one.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.DTOs.Check.Deduction;

public class CheckMiscellaneous
{
    [JsonIgnore] public CheckMiscellaneousDeductionValidator Validator { get; } = new();

    private bool _showAmount;

    public CheckMiscellaneous()
    {
        // Properties are still unset when the constructor runs, so both are null here and amount
        // mode is the starting state.
        _showAmount = Amount is not null || (Amount is null && Percent is null);
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public decimal? Amount { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? Percent { get; set; }

    [JsonPropertyName("total_amount")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public decimal? TotalAmount { get; set; }

    [JsonIgnore]
    public bool ShowAmount
    {
        get => _showAmount;
        set
        {
            _showAmount = value;
            // Reset the opposite field to null
            Amount = value ? Amount : null;
            Percent = value ? null : Percent;
        }
    }

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// ShowAmount is set first so its clearing runs on the still-empty copy, and both values are
    /// then copied unchanged.
    /// </summary>
    public CheckMiscellaneous Copy() => new()
    {
        ShowAmount = ShowAmount,
        Amount = Amount,
        Percent = Percent,
        TotalAmount = TotalAmount,
    };
}
