/*
 * Holds the description of a benefit column, set through the primary constructor.
 */
namespace PRIVETEC.Shared.Payroll.Reports.Headers;

public class BenefitHeader(string description) {
    public string Description { get; set; } = description;
}
