/*
 * Shared shape of a sale: cardholder name, email and address, plus invoice number, amount and
 * sales tax.
 */
using System;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Merchant.Cardholder;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Sale;

public interface ISaleRequest : ICardholderName, ICardholderEmail, IAddress, IValidatable
{
    string? InvoiceNumber { get; set; }
    decimal? Amount { get; set; }
    decimal? SalesTax { get; set; }

    /// <summary>
    /// Sets a 17-digit UTC timestamp to the millisecond, within the 25-character limit.
    /// </summary>
    public void GenerateInvoiceNumber() =>
        InvoiceNumber = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
}
