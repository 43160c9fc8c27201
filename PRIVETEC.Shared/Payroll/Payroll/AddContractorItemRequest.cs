/*
 * Carries the payroll and contractor public ids for adding a contractor item.
 */
using System;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public record AddContractorItemRequest(Guid PayrollPId, Guid ContractorPId);
}
