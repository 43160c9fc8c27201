/*
 * Holds one employee's payroll data for editing and transfer. It is either filled field by field
 * or built from a CheckEmployee record, whose values it mirrors and whose object it keeps in
 * Details. Paystubs, benefits, deductions, timecards and tax documents can be attached but are
 * left out of JSON. Validation goes through a per-instance EmployeeDtoValidator, and Copy produces
 * a new instance to edit.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.Contracts.Validation;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Wage.Employee;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;

public class EmployeeDto : IDbObject, IValidatableObject
{
    #region Constructors
    public EmployeeDto()
    { }
    public EmployeeDto(Guid? businessPId, DepartmentDto? department = null)
    {
        BusinessPId = businessPId;
        Department = department;
    }
    public EmployeeDto(CheckEmployee checkEmployee, Guid? businessPId, DepartmentDto? department = null)
    {
        BusinessPId = businessPId;
        Department = department;

        CheckEmployeeId = checkEmployee.Id;
        Active = checkEmployee.Active;
        StartDate = checkEmployee.StartDate;
        DateOfBirth = checkEmployee.DOB;
        TerminationDate = checkEmployee.TerminationDate;
        FirstName = checkEmployee.FirstName;
        MiddleName = checkEmployee.MiddleName;
        LastName = checkEmployee.LastName;
        Email = checkEmployee.Email;
        PaymentMethod = checkEmployee.PaymentMethod;

        // A new Address is built from the record's residence, so the DTO does not hold the
        // source's residence object.
        Residence = new Address(checkEmployee.Residence);

        // Details refers to the same CheckEmployee instance that was passed in, so changes made
        // through it show on the caller's object.
        Details = checkEmployee;
    }
    #endregion
    #region Validation
    /// <summary>
    /// One validator is created per instance and kept out of JSON.
    /// </summary>
    [JsonIgnore]
    public EmployeeDtoValidator Validator { get; } = new EmployeeDtoValidator();
    #endregion
    #region Database Properties
    public Guid? PublicId { get; set; }
    #endregion
    #region View Properties
    public Guid? BusinessPId { get; set; }
    public DepartmentDto? Department { get; set; }
    public string? CheckEmployeeId { get; set; }
    public string? Code { get; set; }
    public Guid? PrimaryWorkplacePId { get; set; }
    public CheckPaymentMethod? PaymentMethod { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public DateTime? TerminationDate { get; set; }
    public string? FirstName { get; set; }
    public string? MiddleName { get; set; }
    public string? LastName { get; set; }
    public string? Email { get; set; }
    public bool Active { get; set; } = true;
    /// <summary>
    /// Residence and WageDetails start as objects rather than null, and Copy calls their Copy
    /// methods without null checks.
    /// </summary>
    public Address Residence { get; set; } = new Address();
    public EmployeeWageDetails WageDetails { get; set; } = new EmployeeWageDetails();
    #endregion
    #region Dependent Properties
    public CheckEmployee? Details { get; set; }
    [JsonIgnore]
    public List<CheckEmployeePaystub>? Paystubs { get; set; }
    [JsonIgnore]
    public List<CheckBenefit>? Benefits { get; set; }
    [JsonIgnore]
    public List<CheckDeduction>? MiscellaneousDeductions { get; set; }
    [JsonIgnore]
    public List<CheckDeduction>? ChildSupportDeductions { get; set; }
    [JsonIgnore]
    public List<EmployeeTimecardDto>? Timecards { get; set; }
    [JsonIgnore]
    public List<CheckEmployeeTaxDocument>? TaxDocuments { get; set; }
    #endregion
    #region Derpecated Properties
    public List<WorkplaceDto>? Workplaces { get; set; } = new List<WorkplaceDto>();
    /// <summary>
    /// This is looked up on each read by matching PrimaryWorkplacePId against Workplaces. It is
    /// null when Workplaces is null or nothing matches, and a null id matches the first workplace
    /// whose PublicId is also null.
    /// </summary>
    [JsonIgnore]
    public WorkplaceDto? PrimaryWorkplace => Workplaces?.FirstOrDefault(x => x.PublicId == PrimaryWorkplacePId);
    #endregion

    #region Methods
    [JsonIgnore]
    public string FullName
    {
        get
        {
            // A blank or whitespace middle name is skipped: Ana, " ", Ruiz gives "Ana Ruiz", while
            // Ana, Lee, Ruiz gives "Ana Lee Ruiz".
            if (string.IsNullOrWhiteSpace(MiddleName))
                return $"{FirstName} {LastName}";
            else
                return $"{FirstName} {MiddleName} {LastName}";
        }
    }
    [JsonIgnore]
    public ValidationResult ValidationResult
    {
        // The validator runs again on every read, so hold the result in a local to check IsValid
        // and then read Errors.
        get => Validator.Validate(this);
    }

    /// <summary>
    /// Department, Workplaces, Residence, WageDetails and Details go through their own Copy
    /// methods. Paystubs, Benefits and MiscellaneousDeductions share the source's lists, and
    /// ChildSupportDeductions, Timecards and TaxDocuments stay null on the copy.
    /// </summary>
    public EmployeeDto Copy()
    {
        return new EmployeeDto()
        {
            PublicId = PublicId,
            BusinessPId = BusinessPId,
            Department = Department?.Copy(),
            Workplaces = Workplaces?.Select(x => x.Copy()).ToList(),
            CheckEmployeeId = CheckEmployeeId,
            Code = Code,
            PrimaryWorkplacePId = PrimaryWorkplacePId,
            Active = Active,
            PaymentMethod = PaymentMethod,
            StartDate = StartDate,
            DateOfBirth = DateOfBirth,
            TerminationDate = TerminationDate,
            FirstName = FirstName,
            MiddleName = MiddleName,
            LastName = LastName,
            Email = Email,
            Residence = Residence.Copy(),
            WageDetails = WageDetails.Copy(),
            Details = Details?.Copy(),
            Paystubs = Paystubs,
            Benefits = Benefits,
            MiscellaneousDeductions = MiscellaneousDeductions
        };
    }

    #endregion
}
