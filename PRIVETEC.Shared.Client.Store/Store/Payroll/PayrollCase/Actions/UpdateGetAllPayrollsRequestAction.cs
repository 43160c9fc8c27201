/*
 * Action carrying the request used to fetch all payrolls.
 */
using PRIVETEC.Shared.Requests.Payroll;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;

public record UpdateGetAllPayrollsRequestAction(GetAllPayrollRequest GetAllPayrollsRequest);
