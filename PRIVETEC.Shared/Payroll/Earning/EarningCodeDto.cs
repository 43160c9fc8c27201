/*
 * Read model of an earning code: its public id, owning business, external code id, name, active
 * flag and type.
 */
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.Payroll.Earning;

public class EarningCodeDto
{
    public Guid PublicId { get; set; }
    public Guid? BusinessPId { get; set; }
    public string? CheckEarningCodeId { get; set; }
    public string Name { get; set; }
    public bool Active { get; set; }
    public CheckEarningType Type { get; set; }
}
