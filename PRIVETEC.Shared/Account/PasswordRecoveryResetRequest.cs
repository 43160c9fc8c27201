/*
 * Password reset request carrying an id, a token, a password and its confirmation, all defaulting
 * to empty strings; every read of ValidationResult runs a new validation.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Account;

public class PasswordRecoveryResetRequest : IPassword, IConfirmPassword
{
    #region Public Properties

    public string Id { get; set; } = string.Empty;

    public string Token { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string ConfirmPassword { get; set; } = string.Empty;

    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    /// <summary>
    /// Each instance owns one validator, created along with the object and excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public PasswordRecoveryResetRequestValidator Validator { get; } = new();

    #endregion
}
