/*
 * Wraps a CheckPayroll with employee and contractor lists and earning codes. It turns the
 * payroll's items and contractor payments into per-person EmployeePayment and ContractorPayment
 * objects for editing, then writes them back. The flow is AggregatePayments, then edits or
 * LoadTimesheets, then DeconstructPayments, which replaces CheckPayroll.Items and
 * CheckPayroll.ContractorPayments. The four-argument constructor aggregates at once; after the
 * parameterless one, CheckPayroll must be set before aggregating. In drafts, inactive or unmatched
 * people are dropped and active people with no entry get a blank one.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Earnings;

namespace PRIVETEC.Shared.Models.Check.Payroll;

public class GarridexPayroll
{
    public List<EmployeeDto> Employees { get; set; } = new();
    public List<ContractorDto> Contractors { get; set; } = new();
    public List<CheckEarningCode> EarningCodes { get; set; } = new();
    
    public List<EmployeePayment> EmployeePayments { get; set; } = new();
    public List<ContractorPayment> ContractorPayments { get; set; } = new();

    public GarridexPayroll()
    {
        
    }
    
    public GarridexPayroll(CheckPayroll payroll, List<EmployeeDto> employees, List<ContractorDto> contractors, List<CheckEarningCode> earningCodes)
    {
        CheckPayroll = payroll;
        Employees = employees;
        Contractors = contractors;
        EarningCodes = earningCodes;
        
        AggregatePayments();
    }
    
    public CheckPayroll CheckPayroll { get; set; }
    
    /// <summary>
    /// The contractor half is a constant true, so only employee earning errors can block saving.
    /// </summary>
    public bool CanSavePayments => CanSaveEmployeePayments && CanSaveContractorPayments;
    /// <summary>
    /// An empty payment list passes, since All is true on no elements, while a null list gives
    /// false.
    /// </summary>
    public bool CanSaveEmployeePayments => EmployeePayments?.SelectMany(x => x.AggregatedEarnings).All(x => !x.ShowWorkplaceError && !x.ShowPayRateError && !x.ShowSalaryError) == true;
    public bool CanSaveContractorPayments => true;
    
    #region Public Functions
    
    public void AggregatePayments()
    {
        AggregateEmployeePayments();
        AggregateContractorPayments();
    }
    
    public void DeconstructPayments()
    {
        DeconstructEmployeePayments();
        DeconstructContractorPayments();
    }

    public void AggregateEmployeePayments()
    {
        EmployeePayments = new List<EmployeePayment>();
        
        foreach (var payrollItem in CheckPayroll.Items)
        {
            var employee = Employees.FirstOrDefault(x => x.CheckEmployeeId == payrollItem.EmployeeId);

            // Only drafts filter here. A non-draft payroll keeps every item even when no employee
            // matches, passing a null employee on.
            if (CheckPayroll.Status == CheckPayrollStatus.Draft)
            {
                if (employee?.Active != true)
                {
                    continue;
                }
            }
            
            // PayFrequency must have a value here, and the final flag is true only for Regular
            // payrolls.
            var employeePayment = new EmployeePayment(CheckPayroll.PayFrequency!.Value, EarningCodes, employee, payrollItem?.Copy(), CheckPayroll.Type == CheckPayrollType.Regular);
            EmployeePayments.Add(employeePayment);
        }

        if (CheckPayroll.Status == CheckPayrollStatus.Draft)
        {
            // This runs only in drafts, where every kept payment had a matched employee, so
            // ep.Employee is not null. Matching is by PublicId, so an active employee with no item
            // gets a new CheckPayrollItem.
            var missingEmployees = Employees.Where(e => EmployeePayments.All(ep => e.PublicId != ep.Employee.PublicId) && e.Active);
            foreach (var employee in missingEmployees)
            {
                var payrollItem = new CheckPayrollItem(CheckPayroll.Id, employee);
                var employeePayment = new EmployeePayment(CheckPayroll.PayFrequency!.Value, EarningCodes, employee, payrollItem, CheckPayroll.Type == CheckPayrollType.Regular);
                // Unlike a contractor added below, a new employee row also starts with one
                // aggregated earning built from a null argument.
                employeePayment.AddAggregatedEarning(null, CheckPayroll.Type == CheckPayrollType.Regular);
                
                EmployeePayments.Add(employeePayment);
            }
        }

        // Sorting tolerates a missing Employee, so a non-draft item with no matching employee
        // sorts first.
        EmployeePayments = EmployeePayments.OrderBy(x => x.Employee?.FullName).ToList();
    }
    
    public void AggregateContractorPayments()
    {
        ContractorPayments = new List<ContractorPayment>();
        
        foreach (var payment in CheckPayroll.ContractorPayments)
        {
            var contractor = Contractors.FirstOrDefault(x => x.CheckContractorId == payment.ContractorId);
            
            if (CheckPayroll.Status == CheckPayrollStatus.Draft)
            {
                if (contractor?.Active != true)
                {
                    continue;
                }
            }
            
            var contractorPayment = new ContractorPayment(contractor, payment?.Copy());
            ContractorPayments.Add(contractorPayment);
        }

        if (CheckPayroll.Status == CheckPayrollStatus.Draft)
        {
            var missingContractors = Contractors.Where(c => ContractorPayments.All(cp => c.PublicId != cp.Contractor.PublicId) && c.Active);
            foreach (var contractor in missingContractors)
            {
                var payment = new CheckContractorPayment(CheckPayroll.Id, contractor);
                var contractorPayment = new ContractorPayment(contractor, payment);
                ContractorPayments.Add(contractorPayment);
            }
        }

        ContractorPayments = ContractorPayments.OrderBy(x => x.Contractor?.FullName).ToList();
    }

    public void DeconstructEmployeePayments()
    {
        // Items is rebuilt from scratch. A payment whose deconstructed earnings and reimbursements
        // are both empty or null is left out, so a blank added row never reaches CheckPayroll.
        var payrollItems = new List<CheckPayrollItem>();
        foreach (var payment in EmployeePayments)
        {
            var payrollItem = payment.PayrollItem;
            var (earnings, reimbursements) = payment.DeconstructAggregatedEarnings();

            if (earnings?.Count > 0 || reimbursements?.Count > 0)
            {
                // The payment's own PayrollItem is updated in place and reused as the outgoing
                // item.
                payrollItem.Earnings = earnings;
                payrollItem.Reimbursements = reimbursements;
                payrollItems.Add(payrollItem);
            }
        }
        CheckPayroll.Items = payrollItems;
    }
    
    public void DeconstructContractorPayments()
    {
        // Keeps only contractors with GrossPay above zero, so 0 or -5 are dropped, and replaces
        // the whole contractor payment list.
        CheckPayroll.ContractorPayments = ContractorPayments.Where(x => x.GrossPay > 0).Select(x => x.Payment).ToList();
    }
    
    /// <summary>
    /// Needs EmployeePayments built first. Each payment gets the first timesheet with the same
    /// employee PublicId, or null when none matches, and a null list changes nothing.
    /// </summary>
    public void LoadTimesheets(List<EmployeeTimesheetModel> timesheets)
    {
        if (timesheets == null)
        {
            return;
        }

        EmployeePayments.ForEach(x => x.LoadTimesheet(timesheets.FirstOrDefault(t => t.Employee.PublicId == x.Employee.PublicId)));
    }
    
    #endregion
}
