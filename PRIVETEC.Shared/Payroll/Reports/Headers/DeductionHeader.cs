/*
 * Holds the description of a deduction column, set through the primary constructor.
 */
namespace PRIVETEC.Shared.Payroll.Reports.Headers;

public class DeductionHeader(string description) {
    public string Description { get; set; } = description;
}
