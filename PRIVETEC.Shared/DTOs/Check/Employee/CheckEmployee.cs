/*
 * Represents an employee exchanged as JSON, annotated with data-annotation rules for required
 * fields and for name and email lengths. It can be built empty, for a company only, or from an
 * EmployeeDto, whose workplaces are reduced to their check workplace ids. Validation is computed
 * on demand: IsValid and the two error lists each run the model validator over the employee and,
 * separately, over its residence address. Copy makes a new instance for editing, duplicating the
 * residence and metadata while sharing the workplace and bank account lists.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Validators;
using FluentValidation.Results;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Employee;

public class CheckEmployee
{
    #region Constructors

    public CheckEmployee() { }


    /// <summary>
    /// Leaves every other field at its default, including an empty Workplaces list, which fails the
    /// MinLength(1) rule until a workplace is added.
    /// </summary>
    public CheckEmployee(string companyId)
    {
        Company = companyId;
    }

    /// <summary>
    /// Maps the DTO field by field, taking Id from its CheckEmployeeId and Active from the DTO,
    /// which replaces the true default.
    /// </summary>
    public CheckEmployee(EmployeeDto employee, string companyId)
    {
        Id = employee.CheckEmployeeId;
        Company = companyId;
        Active = employee.Active;
        PaymentMethod = employee.PaymentMethod;
        StartDate = employee.StartDate;
        DOB = employee.DateOfBirth;
        TerminationDate = employee.TerminationDate;
        FirstName = employee.FirstName;
        MiddleName = employee.MiddleName;
        LastName = employee.LastName;
        Email = employee.Email;
        Residence = new(employee.Residence);
        // A null primary workplace leaves PrimaryWorkplace null, which then fails its Required
        // rule.
        PrimaryWorkplace = employee.PrimaryWorkplace?.CheckWorkplaceId;
        // A null workplace collection yields an empty list rather than null; otherwise each entry
        // becomes its check workplace id, so two workplaces give two ids in the same order.
        Workplaces = employee.Workplaces?.Select(x => x.CheckWorkplaceId)?.ToList() ?? [];
    }

    #endregion




    #region General

    [JsonPropertyName("id")]
    public string? Id { get; set; }


    [Required]
    [MaxLength(128)]
    [JsonPropertyName("company")]
    public string? Company { get; set; }


    [Required]
    [MinLength(1)]
    [JsonPropertyName("workplaces")]
    public List<string> Workplaces { get; set; } = [];


    [Required]
    [JsonPropertyName("primary_workplace")]
    public string? PrimaryWorkplace { get; set; }


    [Required(ErrorMessage = "Payment method is required")]
    [JsonPropertyName("payment_method_preference")]
    public CheckPaymentMethod? PaymentMethod { get; set; }


    [Required(ErrorMessage = "Employment start date is required")]
    [JsonPropertyName("start_date")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? StartDate { get; set; }


    [Required(ErrorMessage = "Date of birth is required")]
    [JsonPropertyName("dob")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? DOB { get; set; }


    [JsonPropertyName("termination_date")]
    [JsonConverter(typeof(JsonCheckDateConverter))]
    public DateTime? TerminationDate { get; set; }

    #endregion




    #region Name

    [Required(ErrorMessage = "First name is required")]
    [MaxLength(128, ErrorMessage = "First name cannot be longer than 128 characters")]
    [JsonPropertyName("first_name")]
    public string? FirstName { get; set; }


    [MaxLength(128, ErrorMessage = "Middle name cannot be longer than 128 characters")]
    [JsonPropertyName("middle_name")]
    public string? MiddleName { get; set; }


    [Required(ErrorMessage = "Last name is required")]
    [MaxLength(128, ErrorMessage = "Last name cannot be longer than 128 characters")]
    [JsonPropertyName("last_name")]
    public string? LastName { get; set; }


    [JsonIgnore]
    public string? FullName
    {
        get
        {
            // A null, empty or whitespace middle name is left out, so first A, middle " ", last B
            // gives "A B"; otherwise all three parts are joined with single spaces.
            if (string.IsNullOrWhiteSpace(MiddleName))
                return FirstName + " " + LastName;
            else
                return $"{FirstName} {MiddleName} {LastName}";
        }
    }

    #endregion




    #region Contact

    [Required(ErrorMessage = "Email is required")]
    [EmailAddress(ErrorMessage = "Enter a valid email")]
    [MaxLength(256, ErrorMessage = "Email cannot be longer than 256 characters")]
    [JsonPropertyName("email")]
    public string? Email { get; set; }

    #endregion




    #region Tax

    [JsonPropertyName("ssn_last_four")]
    public string? SSNLastFour { get; set; }

    #endregion




    #region Payment

    [JsonPropertyName("bank_accounts")]
    public List<string>? BankAccounts { get; set; }

    #endregion




    #region Related Models

    [Required(ErrorMessage = "Address is required")]
    [JsonPropertyName("residence")]
    public CheckAddress Residence { get; set; } = new();


    [JsonIgnore]
    public List<CheckEmployeePaystub>? Paystubs { get; set; }


    [JsonIgnore]
    public List<CheckBenefit>? Benefits { get; set; }


    [JsonIgnore]
    public List<CheckDeduction>? Deductions { get; set; }


    [JsonPropertyName("onboard")]
    public CheckOnboard? Onboard { get; set; }

    #endregion



    #region Metadata

    /// <summary>
    /// Metadata starts non-null, so it is written unless a caller sets it to null, in which case
    /// the key is omitted.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonPropertyName("metadata")]
    public CheckMetadata Metadata { get; set; } = new();

    #endregion




    #region Validators

    /// <summary>
    /// Both results are recomputed on every read, so reading IsValid and both error lists runs the
    /// validator four times; the residence is checked on its own rather than as part of the
    /// employee pass.
    /// </summary>
    public bool IsValid => EmployeeValidationResult.Succeeded && ResidenceValidationResult.Succeeded;


    public IEnumerable<string> EmployeeValidationErrors => EmployeeValidationResult.Results.Select(x => x.ErrorMessage);


    public IEnumerable<string> ResidenceValidationErrors => ResidenceValidationResult.Results.Select(x => x.ErrorMessage);


    private Models.CustomValidationResult EmployeeValidationResult => ModelValidator.Validate(this);


    private Models.CustomValidationResult ResidenceValidationResult => ModelValidator.Validate(Residence);

    #endregion




    #region Methods

    /// <summary>
    /// Workplaces and BankAccounts end up as the same list objects as in the original, so adding to
    /// one list changes both instances; Residence and Metadata go through their own Copy. Paystubs,
    /// Benefits and Deductions are not carried over and stay null.
    /// </summary>
    public CheckEmployee Copy()
    {
        return new CheckEmployee
        {
            Id = Id,
            Company = Company,
            TerminationDate = TerminationDate,
            Workplaces = Workplaces,
            PrimaryWorkplace = PrimaryWorkplace,
            FirstName = FirstName,
            MiddleName = MiddleName,
            LastName = LastName,
            Email = Email,
            DOB = DOB,
            StartDate = StartDate,
            PaymentMethod = PaymentMethod,
            SSNLastFour = SSNLastFour,
            Active = Active,
            BankAccounts = BankAccounts,
            Residence = Residence.Copy(),
            Onboard = Onboard,
            Metadata = Metadata.Copy(),
        };
    }

    #endregion




    #region Supporting Classes

    /// <summary>
    /// Declares no data members, so its Copy just returns a fresh instance.
    /// </summary>
    public class CheckMetadata
    {
        #region Methods

        public CheckMetadata Copy() => new CheckMetadata();

        #endregion
    }


    /// <summary>
    /// Defaults to true for new instances; the EmployeeDto constructor overwrites it and Copy
    /// carries it over.
    /// </summary>
    [JsonPropertyName("active")]
    public bool Active { get; set; } = true;

    #endregion
}
