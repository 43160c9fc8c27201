/*
 * Holds one invoice line of units, unit price and tax percent, derives its amount, tax and total,
 * and validates itself through an owned validator.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Merchant.Invoices;

public class InvoiceLineItem : IHasValidator<InvoiceLineItemValidator>, IValidatable
{
    public Guid? PublicId { get; set; }
    public Guid? InvoicePId { get; set; }
    public int? Units { get; set; }
    public decimal? UnitPrice { get; set; }
    public decimal? TaxPercent { get; set; }
    public string? UnitDescription { get; set; }
    public string? LineItemDescription { get; set; }
    
    [JsonIgnore]
    public decimal ItemAmount => UnitPrice * Units ?? default;
    
    [JsonIgnore]
    public decimal TaxAmount => ItemAmount * (TaxPercent ?? default) / 100m;
    
    [JsonIgnore]
    public decimal TotalAmount => ItemAmount + TaxAmount;

    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public InvoiceLineItemValidator Validator { get; } = new();
}
