/*
 * Filter for listing customers by business id, business flag and status. Copy builds a new object
 * with those three values, so the copy can be changed without touching the original.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Merchant.Customers;

public class QueryCustomersRequest : IValidatable
{
    public Guid? BusinessPId { get; set; }

    public bool? IsBusiness { get; set; }

    public QueryCustomersRequest Copy() => new QueryCustomersRequest
    {
        BusinessPId = this.BusinessPId,
        IsBusiness = this.IsBusiness,
        Status = this.Status
    };

    /// <summary>
    /// Status defaults to Active unless set. ValidationResult is one empty result created with the
    /// object, since no validator is attached.
    /// </summary>
    public CustomerStatus? Status { get; set; } = CustomerStatus.Active;


    // Validation.
    [JsonIgnore]
	public ValidationResult ValidationResult { get; } = new();
}
