/*
 * Bundles a fetched CheckPayroll with the payroll's public id, its employees and contractors, and
 * a list of earning codes.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earning;
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public record FetchCheckPayrollResponse(
        Guid PayrollPId,
        CheckPayroll CheckPayroll, 
        List<PayrollEmployee> Employees,
        List<PayrollContractor> Contractors,
        List<EarningCodeDto> EarningCodes);
}
