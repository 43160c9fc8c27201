/*
 * Represents one tax line with its code, description, amount and payer. ShortDescription derives a
 * compact label, computes it on first read and caches it in _shortDescription.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll;

public class CheckTax
{
    private string? _shortDescription;

    [JsonPropertyName("tax")]
    public string? Tax { get; set; }
    [JsonPropertyName("description")]
    public string? Description { get; set; }
    [JsonPropertyName("amount")]
    public decimal Amount { get; set; }
    [JsonPropertyName("payer")]
    public CheckTaxPayer Payer { get; set; }
    [JsonIgnore]
    public string ShortDescription
    {
        get
        {
            // Only a non-blank cached value is reused, so a blank result is recomputed on each
            // read.
            if (!string.IsNullOrWhiteSpace(_shortDescription))
                return _shortDescription;

            // Only this exact text maps to "FUTA". Other descriptions fall through to word
            // matching.
            if (Description == "Federal Unemployment Tax")
            {
                _shortDescription = "FUTA";
                return _shortDescription;
            }

            var parts = Description!.Split(" ").ToList();
            // Dropping "Employer" lets employer and employee versions of a tax share one label.
            parts.RemoveAll(x => x == "Employer");
            if (parts.Contains("Medicare"))
            {
                _shortDescription = "Medicare";
                return _shortDescription;
            }
            if (parts.Contains("FICA"))
            {
                _shortDescription = "FICA";
                return _shortDescription;
            }


            var stateDescription = "";
            var states = Enum.GetValues<USState>();
            // A single word that equals a state's Description() adds the enum name and a space as
            // a prefix, and that word is dropped. Only the first matching state counts.
            foreach (var state in states)
            {
                if (parts.Contains(state.Description()))
                {
                    stateDescription = $"{state.ToString()} ";
                    parts.RemoveAll(x => x == state.Description());
                    break;
                }
            }

            // The remaining words are reduced to their first letters; for example, "State Income
            // Tax" with no state match gives "SIT".
            _shortDescription = stateDescription + string.Join("", parts.Select(x => x[0]));
            return _shortDescription;
        }
    }
}
