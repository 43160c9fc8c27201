/*
 * Response wrapping the list of payroll items returned for an employee earnings report.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Payroll.Reports.Responses;

public record EmployeeEarningsReportResponse(
    List<CheckPayrollItem> EmployeePayments
);
