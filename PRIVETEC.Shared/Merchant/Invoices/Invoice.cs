/*
 * Models an invoice as a list of line items and derives its amount, tax and total from them. It
 * validates itself through a validator instance it owns. The derived sums and the validator are
 * marked JsonIgnore, so only the stored fields go into JSON. An extension class makes copies in
 * which the line items are new objects but the Customer reference is shared.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Invoices;

namespace PRIVETEC.Shared.Merchant.Invoices;

public class Invoice : IHasValidator<InvoiceValidator>, IValidatable
{
    public Guid? PublicId { get; set; }
    public Guid? CustomerPId { get; set; }
    public Guid? TerminalPId { get; set; }
    public Customer? Customer { get; set; }
    public List<InvoiceLineItem>LineItems { get; set; } = new();
    public int InvoiceNumber { get; set; }
    public string? Description { get; set; }
    public DateTime? DueDate { get; set; }
    public InvoiceStatus Status { get; set; }
    public DateTimeOffset? DateCreatedUtc { get; set; }
    public string? TransactionId { get; set; }
    public DateTimeOffset? DatePaidUtc { get; set; }

    [JsonIgnore]
    public decimal Amount => Math.Round(LineItems.Select(
        x => x.ItemAmount).Sum(), 2);

    [JsonIgnore]
    public decimal Taxes => Math.Round(LineItems.Select(x => x.TaxAmount).Sum(), 2);
    
    [JsonIgnore]
    public decimal Total => Amount + Taxes;
    
    /// <summary>
    /// The new item takes the invoice's current PublicId. If PublicId is still null, the item's
    /// InvoicePId stays null, because nothing here updates it later.
    /// </summary>
    public void AddLineItem() => LineItems.Add(new InvoiceLineItem() 
    {
        InvoicePId = PublicId
    });
    
    /// <summary>
    /// InvoiceLineItem has no equality override, so the exact instance from LineItems must be
    /// passed. Returns false if that instance isn't in the list.
    /// </summary>
    public bool RemoveLineItem(InvoiceLineItem lineItem) => 
        LineItems.Remove(lineItem);
    
    /// <summary>
    /// Runs the validator on every read, so each access reflects the invoice's current state.
    /// </summary>
    [JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    [JsonIgnore]
    public InvoiceValidator Validator { get; } = new();
}

public static class InvoiceExtensions
{
    /// <summary>
    /// Line items are rebuilt through Copy, so editing them leaves the original alone. Customer is
    /// the same object in both invoices.
    /// </summary>
    public static Invoice Copy(this Invoice invoice) => new()
    {
        PublicId = invoice.PublicId,
        CustomerPId = invoice.CustomerPId,
        TerminalPId = invoice.TerminalPId,
        Customer = invoice.Customer,
        InvoiceNumber = invoice.InvoiceNumber,
        Description = invoice.Description,
        DueDate = invoice.DueDate,
        Status = invoice.Status,
        DateCreatedUtc = invoice.DateCreatedUtc,
        TransactionId = invoice.TransactionId,
        DatePaidUtc = invoice.DatePaidUtc,
        LineItems = invoice.LineItems.Select(x => x.Copy()).ToList()!
    };
    
    /// <summary>
    /// Copies only stored fields. ItemAmount, TaxAmount and TotalAmount recompute from the copied
    /// values.
    /// </summary>
    public static InvoiceLineItem Copy(this InvoiceLineItem lineItem) => new()
    {
        PublicId = lineItem.PublicId,
        InvoicePId = lineItem.InvoicePId,
        Units = lineItem.Units,
        UnitPrice = lineItem.UnitPrice,
        TaxPercent = lineItem.TaxPercent,
        UnitDescription = lineItem.UnitDescription,
        LineItemDescription = lineItem.LineItemDescription
    };
}
