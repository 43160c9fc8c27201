/*
 * Holds one employee deduction, serialized to JSON with snake_case names for the dates, the type
 * and the nested detail objects. The Type property replaces the detail object when the kind
 * changes, while JSON reads and writes the type field directly, so deserialized detail objects are
 * left as they came. CheckDeductionValidator checks the whole object, and Copy builds a deep copy
 * through the nested objects' own Copy methods.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using FluentValidation.Results;

namespace PRIVETEC.Shared.DTOs.Check.Deduction;

public class CheckDeduction
{
    [JsonIgnore] public CheckDeductionValidator Validator { get; } = new();
    public CheckDeduction() { }

    public CheckDeduction(string checkEmployeeId, CheckDeductionType? type = null)
    {
        Employee = checkEmployeeId;
        Type = type;
    }

    public string? Id { get; set; }
    public string? Employee { get; set; }
    public string? Description { get; set; }

    [JsonPropertyName("effective_start")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? EffectiveStart { get; set; }

    [JsonPropertyName("effective_end")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? EffectiveEnd { get; set; }

    [JsonPropertyName("managed")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public bool? Managed { get; set; }

    [JsonPropertyName("miscellaneous")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public CheckMiscellaneous? Miscellaneous { get; set; }

    [JsonPropertyName("child_support")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public CheckChildSupport? ChildSupport { get; set; }

    [JsonPropertyName("type")]
    public CheckDeductionType? SerializedType { get; set; }

    /// <summary>
    /// Setting a different kind swaps the detail objects; for example, going from ChildSupport to
    /// Miscellaneous drops the child support data and starts an empty miscellaneous one. Setting
    /// the same kind or null keeps both as they are.
    /// </summary>
    [JsonIgnore]
    public CheckDeductionType? Type
    {
        get => SerializedType;
        set
        {
            // If we are switching to misc, replace the child support with misc
            if (value == CheckDeductionType.Miscellaneous &&
                SerializedType != CheckDeductionType.Miscellaneous)
            {
                ChildSupport = null;
                Miscellaneous = new();
            }
            // If we are switching to child support, replace the misc with child support
            else if (value == CheckDeductionType.ChildSupport &&
                     SerializedType != CheckDeductionType.ChildSupport)
            {
                ChildSupport = new();
                Miscellaneous = null;
            }

            SerializedType = value;
        }
    }

    /// <summary>
    /// Runs the full validator again on every read.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Type is set before the detail objects, so the empty ones its setter creates are replaced by
    /// copies of this object's own.
    /// </summary>
    public CheckDeduction Copy() => new()
    {
        Id = Id,
        Employee = Employee,
        Description = Description,
        EffectiveStart = EffectiveStart,
        EffectiveEnd = EffectiveEnd,
        Type = Type,
        Miscellaneous = Miscellaneous?.Copy(),
        ChildSupport = ChildSupport?.Copy()
    };
}
