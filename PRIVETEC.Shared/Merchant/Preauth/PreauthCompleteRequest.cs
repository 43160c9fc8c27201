/*
 * Carries the data to complete a preauthorized sale: terminal, transaction id, amount, optional
 * shipment option and the preauth amount, plus validation by its own validator.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthCompleteRequest : IHasValidator<PreauthCompleteRequestValidator>, IValidatable
{
    [JsonIgnore] public PreauthCompleteRequestValidator Validator { get; } = new();
    /// <summary>
    /// Runs validation again on every read, and JsonIgnore keeps the result out of the serialized
    /// request.
    /// </summary>
    [JsonIgnore] public ValidationResult ValidationResult => Validator.Validate(this);

    public Guid? TerminalPId { get; set; }

    public string? TransactionId { get; set; }
    public decimal Amount { get; set; }
    public ShipmentOption? ShipmentOption { get; set; }

    public decimal PreauthAmount { get; set; }
}
