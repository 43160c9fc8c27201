/*
 * Filters employees by business and optional ids, optionally with check details.
 */
namespace PRIVETEC.Shared.Requests.Payroll.Employee;

public class GetAllEmployeesRequest
{
    public Guid? BusinessPId { get; set; }
    public bool IncludeCheckDetails { get; set; }
    public List<Guid?>? EmployeePIds { get; set; }
}
