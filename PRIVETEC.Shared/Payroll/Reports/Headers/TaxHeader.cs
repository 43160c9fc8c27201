/*
 * Describes a tax column by its id, its description and the party that pays the tax.
 */
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Payroll.Reports.Headers;

public class TaxHeader {
    public string Id { get; set; }
    public string Description { get; set; }
    public CheckTaxPayer Payer { get; set; }
}
