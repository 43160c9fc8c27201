/*
 * Describes an earning column by its code, description and optional earning type.
 */
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.Payroll.Reports.Headers; 

public class EarningHeader {
    public string Code { get; set; }
    public string Description { get; set; }
    public CheckEarningType? Type { get; set; }
}
