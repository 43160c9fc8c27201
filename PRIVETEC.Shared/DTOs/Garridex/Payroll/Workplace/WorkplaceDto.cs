/*
 * Holds a payroll workplace record: its stored keys and active flag, display data, settings
 * derived from timekeeping, optional CheckWorkplace details, and lists of related departments,
 * employees, contractors and timecards. One constructor starts a workplace from timekeeping
 * settings alone. The other maps an existing CheckWorkplace. Both build Settings from the same
 * TimekeepingSettingsDto. Validation runs through a WorkplaceDtoValidator held by each instance,
 * and Copy produces a second instance from the current values.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;

public class WorkplaceDto: IDbObject
{
    public WorkplaceDto() { }

    /// <summary>
    /// An explicit businessPId wins. Only when it is null does the id come from
    /// timekeepingSettings, and the ?. operator yields null if the settings are null too. Example:
    /// (settings with BusinessPId G, null) gives G, while (settings, X) gives X. New workplaces
    /// start active.
    /// </summary>
    public WorkplaceDto(TimekeepingSettingsDto timekeepingSettings, Guid? businessPId = default)
    {
        BusinessPId = businessPId ?? timekeepingSettings?.BusinessPId;
        Settings = new WorkplaceSettingsDto(timekeepingSettings);
        Active = true;
    }

    /// <summary>
    /// Id, name, active state and address come from checkWorkplace, which must not be null.
    /// BusinessPId is taken only from the argument, with no fallback to the settings, and Details
    /// keeps the checkWorkplace object itself.
    /// </summary>
    public WorkplaceDto(TimekeepingSettingsDto timekeepingSettings, CheckWorkplace checkWorkplace, Guid? businessPId = null)
    {
        BusinessPId = businessPId;
        CheckWorkplaceId = checkWorkplace.Id;
        Name = checkWorkplace.Name;
        Active = checkWorkplace.Active;
        Address = new(checkWorkplace.Address);

        Settings = new WorkplaceSettingsDto(timekeepingSettings);

        Details = checkWorkplace;
    }

    #region Database Properties

    public Guid? PublicId { get; set; }

    public Guid? BusinessPId { get; set; }

    public string? CheckWorkplaceId { get; set; }

    public bool Active { get; set; }

    #endregion

    #region DTO Properties   

    public string? Name { get; set; }

    public Address Address { get; set; } = new();

    public WorkplaceSettingsDto Settings { get; set; } = new();

    public CheckWorkplace? Details { get; set; }

    public List<DepartmentDto> Departments { get; set; } = new();

    public List<EmployeeDto> Employees { get; set; } = new();

    public List<ContractorDto> Contractors { get; set; } = new();

    public List<EmployeeTimecardDto> EmployeeTimecards { get; set; } = new();

    #endregion

    #region Validation

    /// <summary>
    /// Each instance builds its own validator, and JsonIgnore keeps it and ValidationResult out of
    /// serialized output.
    /// </summary>
    [JsonIgnore]
    public WorkplaceDtoValidator Validator { get; } = new();

    /// <summary>
    /// Re-runs every rule on each read, so read it once and keep the result when checking several
    /// errors.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    #endregion

    /// <summary>
    /// Address, Settings and Details are copied through their own Copy methods. The four lists are
    /// the same list instances, so adding or removing items through either object shows in both.
    /// </summary>
    public WorkplaceDto Copy()
    {
        return new()
        {
            PublicId = PublicId,
            BusinessPId = BusinessPId,
            CheckWorkplaceId = CheckWorkplaceId,
            Active = Active,
            Name = Name,
            Address = Address.Copy(),
            Settings = Settings.Copy(),
            Departments = Departments,
            Employees = Employees,
            Contractors = Contractors,
            EmployeeTimecards = EmployeeTimecards,
            Details = Details?.Copy()
        };
    }
}
