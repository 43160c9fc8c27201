/*
 * Holds the check number assigned to one payroll item within a payroll, set through the
 * constructor or the property setters.
 */
namespace PRIVETEC.Shared.Responses.Payroll;

public class UpdatePayrollItemCheckNumberResponse
{
    public UpdatePayrollItemCheckNumberResponse()
    {
    }
    
    public UpdatePayrollItemCheckNumberResponse(string payrollId, string payrollItemId, string checkNumber)
    {
        PayrollId = payrollId;
        PayrollItemId = payrollItemId;
        CheckNumber = checkNumber;
    }
    
    public string PayrollId { get; set; }
    public string PayrollItemId { get; set; }
    public string CheckNumber { get; set; }
}
