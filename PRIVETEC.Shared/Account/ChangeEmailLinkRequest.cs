/*
 * Change-email link request that validates itself: each read of ValidationResult runs the
 * instance's own ChangeEmailLinkRequestValidator again, so the result always reflects the current
 * field values.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Account;

public class ChangeEmailLinkRequest  : IPassword
{
    #region Public Properties

    public string? Email { get; set; }

    public string? Password { get; set; }

    /// <summary>
    /// JsonIgnore keeps both validation members out of serialized payloads.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public ChangeEmailLinkRequestValidator Validator { get; } = new();

    #endregion
}
