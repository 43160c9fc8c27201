/*
 * Edits a department: it picks a workplace and adds or removes employees and contractors, all by
 * changing the bound Department object directly. The parent supplies the candidate lists and the
 * fetch callbacks that refresh them. The search methods filter those lists before matching, so
 * that only eligible people are offered. Saving is left to OnSubmitAsync.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Search;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Department.Forms;

public partial class DepartmentForm : ComponentBase
{
    [Parameter, EditorRequired]
    public DepartmentDto Department { get; set; } = null!;

    [Parameter, EditorRequired] 
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired] 
    public string ButtonText { get; set; } = null!;

    [Parameter, EditorRequired] 
    public Func<Task> FetchWorkplaces { get; set; } = null!;

    [Parameter, EditorRequired] 
    public List<WorkplaceDto> Workplaces { get; set; } = null!;

    [Parameter, EditorRequired] 
    public Func<Task> FetchEmployees { get; set; } = null!;

    [Parameter, EditorRequired] 
    public List<EmployeeDto> Employees { get; set; } = null!;

    [Parameter, EditorRequired] 
    public Func<Task> FetchContractors { get; set; } = null!;

    [Parameter, EditorRequired] 
    public List<ContractorDto> Contractors { get; set; } = null!;

    /// <summary>
    /// Expression-bodied, so these always read the lists of the current Department parameter, even
    /// after the parent replaces it.
    /// </summary>
    private List<EmployeeDto> DepartmentEmployees => Department.Employees;
    private List<ContractorDto> DepartmentContractors => Department.Contractors;

    /// <summary>
    /// A person is offered only if non-null, active, without a termination date, without a
    /// department, and not already in this department by PublicId. For example, an active employee
    /// whose Department is set is excluded even if listed nowhere here.
    /// </summary>
    private IEnumerable<EmployeeDto> AvailableEmployees => Employees
        .Where(x =>
        {
            if (x is not null)
            {
                return x.Active
                       && x.TerminationDate is null
                       && x.Department is null
                       && DepartmentEmployees.All(de => de.PublicId != x.PublicId);
            }

            return false;
        });

    private IEnumerable<ContractorDto> AvailableContractors => Contractors
        .Where(x =>
        {
            if (x is not null)
            {
                return x.Active
                       && x.TerminationDate is null
                       && x.Department is null
                       && DepartmentContractors.All(de => de.PublicId != x.PublicId);
            }

            return false;
        });

    private bool LoadingWorkplaces { get; set; }
    private bool LoadingEmployees { get; set; }
    private bool LoadingContractors { get; set; }

    private WorkplaceDto SelectedWorkplace
    {
        get => Department.Workplace;
        set => Department.Workplace = value;
    }

    private EmployeeDto SelectedEmployee
    {
        // The getter always returns null, so each assignment only appends the value. Duplicates
        // are kept out only because SearchEmployees offers AvailableEmployees, which excludes
        // entries already added.
        get => null!;
        set
        {
            Department.Employees.Add(value);
        }
    }
    
    private ContractorDto SelectedContractor
    {
        get => null!;
        set
        {
            Department.Contractors.Add(value);
        }
    }
    
    /// <summary>
    /// The loading flag is true only while the parent's fetch is awaited; the refreshed list
    /// arrives back through the Workplaces parameter.
    /// </summary>
    private async Task RefreshWorkplaces()
    {
        LoadingWorkplaces = true;

        await FetchWorkplaces();
        
        LoadingWorkplaces = false; 
    }
    
    private async Task RefreshEmployees()
    {
        LoadingEmployees = true;

        await FetchEmployees();
        
        LoadingEmployees = false; 
    }
    
    private async Task RefreshContractors()
    {
        LoadingContractors = true;

        await FetchContractors();
        
        LoadingContractors = false; 
    }

    private void RemoveEmployee(EmployeeDto employee)
    {
        // Matches by PublicId, not by reference, so a different instance still removes the stored
        // entry, along with any others sharing that id.
        Department.Employees.RemoveAll(x => x.PublicId == employee.PublicId);
    }
    
    private void RemoveContractor(ContractorDto contractor)
    {
        Department.Contractors.RemoveAll(x => x.PublicId == contractor.PublicId);
    }

    private async Task<IEnumerable<WorkplaceDto>> SearchWorkplaces(string searchString)
    {
        // Only active workplaces are searched. There is no await, so the task is already complete
        // when returned.
        return WorkplaceSearch.Search(Workplaces.Where(x=>x.Active), searchString);
    }
    
    private async Task<IEnumerable<EmployeeDto>> SearchEmployees(string searchString)
    {
        return EmployeeSearch.Search(AvailableEmployees, searchString);
    }
    
    private async Task<IEnumerable<ContractorDto>> SearchContractors(string searchString)
    {
        // Searches the filtered AvailableContractors, so contractors already added or assigned
        // elsewhere are never offered.
        return ContractorSearch.Search(AvailableContractors, searchString);
    }
}
