/*
 * Validates an employee record with FluentValidation. Field rules check presence and length, and
 * nested validators check the residence address and the wage details. Four whole-object rules then
 * compare the dates, check termination against active status, and check the primary workplace
 * against the assigned list. Every rule runs on a full validation, so one missing date can raise
 * both its required message and a date-order message. ValidateValue limits a run to one named
 * property and returns only the messages.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Wage.Employee;
using FluentValidation;
using FluentValidation.Results;
using NodaTime;
using System.Text.Json.Serialization;
using Validation__Extensions = FluentValidation.DefaultValidatorExtensions;
using Validation__Options = FluentValidation.DefaultValidatorOptions;
using System;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee
{
    public class EmployeeDtoValidator : AbstractValidator<EmployeeDto>
    {
        public const int EMPLOYEE_ID_MAX_LENGTH = 128;
        public const int FIRST_NAME_MAX_LENGTH = 128;
        public const int MIDDLE_NAME_MAX_LENGTH = 128;
        public const int LAST_NAME_MAX_LENGTH = 128;
        public const int EMAIL_MAX_LENGTH = 256;

        public const string BUSINESS_REQUIRED = "Business is required";
        public const string WORKPLACES_REQUIRED = "Workplaces is required";
        public const string PRIMARY_WORKPLACE_REQUIRED = "Primary workplace is required";
        public const string PAYMENT_METHOD_REQUIRED = "Payment method is required";
        public const string START_DATE_REQUIRED = "Start date is required";
        public const string DATE_OF_BIRTH_REQUIRED = "Date of birth is required";
        public const string FIRST_NAME_REQUIRED = "First name is required";
        public const string LAST_NAME_REQUIRED = "Last name is required";
        public const string EMAIL_REQUIRED = "Email is required";
        public const string RESIDENCE_REQUIRED = "Residence is required";
        public const string WAGE_DETAILS_REQUIRED = "Wage Details is required";

        public const string START_DATE_BEFORE_DOB = "Start date cannot be before date of birth";
        public const string TERMINATION_BEFORE_START = "Termination date cannot be before start date";
        public const string TERMINATED_CANNOT_BE_ACTIVE = "Terminated employees cannot be active";
        public const string PRIMARY_WORKPLACE_INVALID = "Primary workplace is not assigned";

        public EmployeeDtoValidator()
        {
            // Only a length limit applies, so the employee id is not required.
            Validation__Options.WithMessage(Validation__Extensions.MaximumLength(RuleFor(x => x.CheckEmployeeId), EMPLOYEE_ID_MAX_LENGTH), EMPLOYEE_ID_MAX_LENGTH_EXCEEDED);
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.BusinessPId)), BUSINESS_REQUIRED);
            // Must is used so that a null list and an empty list both fail: null?.Count gives
            // null, and null > 0 is false.
            Validation__Options.WithMessage(Validation__Extensions.Must(RuleFor(x => x.Workplaces), x => x?.Count > 0), WORKPLACES_REQUIRED);
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.PrimaryWorkplacePId)), PRIMARY_WORKPLACE_REQUIRED);
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.PaymentMethod)), PAYMENT_METHOD_REQUIRED);
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.StartDate)), START_DATE_REQUIRED);
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.DateOfBirth)), DATE_OF_BIRTH_REQUIRED);
            // NotEmpty and MaximumLength each carry their own message, so an empty name reports
            // FIRST_NAME_REQUIRED and a 129-character name reports FIRST_NAME_MAX_LENGTH_EXCEEDED.
            Validation__Options.WithMessage(Validation__Extensions.MaximumLength(Validation__Options.WithMessage<EmployeeDto, string>(Validation__Extensions.NotEmpty(RuleFor(x => x.FirstName)), FIRST_NAME_REQUIRED), FIRST_NAME_MAX_LENGTH), FIRST_NAME_MAX_LENGTH_EXCEEDED);
            // Middle name may be empty, and only its length is limited.
            Validation__Options.WithMessage(Validation__Extensions.MaximumLength(RuleFor(x => x.MiddleName), MIDDLE_NAME_MAX_LENGTH), MIDDLE_NAME_MAX_LENGTH_EXCEEDED);
            Validation__Options.WithMessage(Validation__Extensions.MaximumLength(Validation__Options.WithMessage<EmployeeDto, string>(Validation__Extensions.NotEmpty(RuleFor(x => x.LastName)), LAST_NAME_REQUIRED), LAST_NAME_MAX_LENGTH), LAST_NAME_MAX_LENGTH_EXCEEDED);
            Validation__Options.WithMessage(Validation__Extensions.MaximumLength(Validation__Options.WithMessage<EmployeeDto, string>(Validation__Extensions.NotEmpty(RuleFor(x => x.Email)), EMAIL_REQUIRED), EMAIL_MAX_LENGTH), EMAIL_MAX_LENGTH_EXCEEDED);
            // After the null check, AddressValidator applies its own rules to the residence's
            // fields, and their messages join this validator's result.
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.Residence)), RESIDENCE_REQUIRED).SetValidator(new AddressValidator(), System.Array.Empty<string>());
            // Wage details follow the same pattern, checked by EmployeeWageDetailsValidator.
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.WageDetails)), WAGE_DETAILS_REQUIRED).SetValidator(new EmployeeWageDetailsValidator(), System.Array.Empty<string>());

            //Payroll validations
            Validation__Options.WithMessage(Validation__Extensions.Must(RuleFor(x => x), (EmployeeDto x) =>
            {
                // Times are dropped with .Date and the test is strictly greater, so a start on the
                // same calendar day as birth fails even at a later hour. A missing date on either
                // side also fails this rule.
                DateTime? startDate = x.StartDate?.Date;
                DateTime? dateOfBirth = x.DateOfBirth?.Date;
                if (!(startDate.HasValue & dateOfBirth.HasValue))
                    return false;
                return startDate.GetValueOrDefault() > dateOfBirth.GetValueOrDefault();
            }), START_DATE_BEFORE_DOB);
            Validation__Options.WithMessage(Validation__Extensions.Must(RuleFor(x => x), IsTerminationDateValid), TERMINATION_BEFORE_START);
            Validation__Options.WithMessage(Validation__Extensions.Must(RuleFor(x => x), IsTerminationDateAndActiveStatusValid), TERMINATED_CANNOT_BE_ACTIVE);
            Validation__Options.WithMessage(Validation__Extensions.Must(RuleFor(x => x), IsPrimaryWorkplaceValid), PRIMARY_WORKPLACE_INVALID);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any model that is not an EmployeeDto, and an
        /// empty sequence means the named property passed.
        /// </summary>
        public Func<object, string, System.Threading.Tasks.Task<IEnumerable<string>>> ValidateValue =>
            async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<EmployeeDto>.CreateWithOptions((EmployeeDto)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };

        /// <summary>
        /// Compares PrimaryWorkplacePId with the PublicId of each assigned workplace, so the
        /// primary must be one of this employee's own workplaces.
        /// </summary>
        private bool IsPrimaryWorkplaceValid(EmployeeDto employee)
        {
            // A null primary workplace passes here because NotNull already reports it; a null
            // Workplaces list counts as the primary workplace not being assigned.
            if (employee.PrimaryWorkplacePId.HasValue && employee.Workplaces?.Any(x => x.PublicId == employee.PrimaryWorkplacePId) != true)
                return false;
            return true;
        }

        /// <summary>
        /// A null StartDate makes the lifted comparison false, so the rule passes and
        /// START_DATE_REQUIRED reports the gap instead. A termination on the start value itself
        /// passes, and full values are compared here rather than calendar days.
        /// </summary>
        private bool IsTerminationDateValid(EmployeeDto employee)
        {
            if (employee.TerminationDate != null && employee.TerminationDate < employee.StartDate)
                return false;
            return true;
        }

        /// <summary>
        /// Any termination date, past or future, rules out Active being true, while an inactive
        /// employee with no termination date passes.
        /// </summary>
        private bool IsTerminationDateAndActiveStatusValid(EmployeeDto employee)
        {
            if (employee.TerminationDate != null && employee.Active)
                return false;
            return true;
        }

        /// <summary>
        /// Static readonly because interpolating an int makes the string non-constant. Static
        /// initializers run before the constructor, so these messages are set when the rules read
        /// them.
        /// </summary>
        public static readonly string EMPLOYEE_ID_MAX_LENGTH_EXCEEDED = $"Employee Id cannot be longer than {EMPLOYEE_ID_MAX_LENGTH} characters";
        public static readonly string FIRST_NAME_MAX_LENGTH_EXCEEDED = $"First name cannot be longer than {FIRST_NAME_MAX_LENGTH} characters";
        public static readonly string MIDDLE_NAME_MAX_LENGTH_EXCEEDED = $"Middle name cannot be longer than {MIDDLE_NAME_MAX_LENGTH} characters";
        public static readonly string LAST_NAME_MAX_LENGTH_EXCEEDED = $"Last name cannot be longer than {LAST_NAME_MAX_LENGTH} characters";
        public static readonly string EMAIL_MAX_LENGTH_EXCEEDED = $"Email cannot be longer than {EMAIL_MAX_LENGTH} characters";
    }
}
