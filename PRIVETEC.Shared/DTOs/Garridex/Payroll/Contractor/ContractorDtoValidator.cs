/*
 * Defines the checks a ContractorDto must pass: required fields, length limits, nested address
 * rules, and whole-object rules that depend on contractor type, workplaces and termination. Every
 * rule runs, so one invalid object can report several messages at once. ValidateValue lets a form
 * check a single property and get its error messages back as plain strings.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums.Check;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor
{
    public class ContractorDtoValidator : AbstractValidator<ContractorDto>
    {
        public const int CONTRACTOR_ID_MAX_LENGTH = 128;
        public const int FIRST_NAME_MAX_LENGTH = 128;
        public const int MIDDLE_NAME_MAX_LENGTH = 128;
        public const int LAST_NAME_MAX_LENGTH = 128;
        public const int EMAIL_MAX_LENGTH = 256;

        public static readonly string CONTRACTOR_ID_MAX_LENGTH_EXCEEDED = $"Contractor Id cannot be longer than {CONTRACTOR_ID_MAX_LENGTH} characters";
        public static readonly string FIRST_NAME_MAX_LENGTH_EXCEEDED = $"First name cannot be longer than {FIRST_NAME_MAX_LENGTH} characters";
        public static readonly string MIDDLE_NAME_MAX_LENGTH_EXCEEDED = $"Middle name cannot be longer than {MIDDLE_NAME_MAX_LENGTH} characters";
        public static readonly string LAST_NAME_MAX_LENGTH_EXCEEDED = $"Last name cannot be longer than {LAST_NAME_MAX_LENGTH} characters";
        public static readonly string EMAIL_MAX_LENGTH_EXCEEDED = $"Email cannot be longer than {EMAIL_MAX_LENGTH} characters";

        public const string BUSINESS_REQUIRED = "Business is required";
        public const string WORKPLACES_REQUIRED = "Workplaces is required";
        public const string PRIMARY_WORKPLACE_REQUIRED = "Primary workplace is required";
        public const string PAYMENT_METHOD_REQUIRED = "Payment method is required";
        public const string START_DATE_REQUIRED = "Start date is required";
        public const string DATE_OF_BIRTH_REQUIRED = "Date of birth is required";
        public const string FIRST_NAME_REQUIRED = "First name is required";
        public const string LAST_NAME_REQUIRED = "Last name is required";
        public const string EMAIL_REQUIRED = "Email is required";
        public const string BUSINESS_NAME_REQUIRED = "Business name is required";
        public const string ADDRESS_REQUIRED = "Address is required";
        public const string START_DATE_BEFORE_DOB = "Start date cannot be before date of birth";
        public const string INDIVIDUAL_HAS_BUSINESS_NAME = "An individual contractor cannot have a business name";
        public const string PRIMARY_WORKPLACE_INVALID = "Primary workplace is not assigned";
        public const string TERMINATED_CANNOT_BE_ACTIVE = "Terminated employees cannot be active";

        public ContractorDtoValidator()
        {
            RuleFor(x => x.CheckContractorId).MaximumLength(CONTRACTOR_ID_MAX_LENGTH).WithMessage(CONTRACTOR_ID_MAX_LENGTH_EXCEEDED);

            RuleFor(x => x.BusinessPId).NotNull().WithMessage(BUSINESS_REQUIRED);

            // Fails when Workplaces is null or empty, because a null count makes the comparison
            // false.
            RuleFor(x => x.Workplaces).Must(x => x?.Count > 0).WithMessage(WORKPLACES_REQUIRED);

            RuleFor(x => x.PrimaryWorkplacePId).NotNull().WithMessage(PRIMARY_WORKPLACE_REQUIRED);

            RuleFor(x => x.PaymentMethod).NotNull().WithMessage(PAYMENT_METHOD_REQUIRED);

            RuleFor(x => x.StartDate).NotNull().WithMessage(START_DATE_REQUIRED);

            // NotEmpty rejects null, empty and whitespace-only names; the length limit only
            // matters for text that is present.
            RuleFor(x => x.FirstName).NotEmpty().WithMessage(FIRST_NAME_REQUIRED).MaximumLength(FIRST_NAME_MAX_LENGTH).WithMessage(FIRST_NAME_MAX_LENGTH_EXCEEDED);

            RuleFor(x => x.MiddleName).MaximumLength(MIDDLE_NAME_MAX_LENGTH).WithMessage(MIDDLE_NAME_MAX_LENGTH_EXCEEDED);

            RuleFor(x => x.LastName).NotEmpty().WithMessage(LAST_NAME_REQUIRED).MaximumLength(LAST_NAME_MAX_LENGTH).WithMessage(LAST_NAME_MAX_LENGTH_EXCEEDED);

            // Only presence and length are checked here; the text is not tested for email format.
            RuleFor(x => x.Email).NotEmpty().WithMessage(EMAIL_REQUIRED).MaximumLength(EMAIL_MAX_LENGTH).WithMessage(EMAIL_MAX_LENGTH_EXCEEDED);

            // Address starts non-null, so NotNull fails only if it was set to null;
            // AddressValidator then checks the nested fields.
            RuleFor(x => x.Address).NotNull().WithMessage(ADDRESS_REQUIRED)
                .SetValidator(new AddressValidator());

            // Business contractors pass without a date of birth, and individuals need one; a null
            // Type fails this rule.
            RuleFor(x => x).Must(x => ((x.DateOfBirth != null && x.Type == CheckContractorType.Individual) || x.Type == CheckContractorType.Business))
                .WithMessage(DATE_OF_BIRTH_REQUIRED);

            // For individuals the start day must be strictly after the birth day, compared by date
            // only: someone born 1990-05-01 who starts on 1990-05-01 fails, and starting the next
            // day passes. A missing start date or birth date makes the lifted comparison false, so
            // an individual without a birth date also gets this message.
            RuleFor(x => x).Must(x => ((x.StartDate?.Date > x.DateOfBirth?.Date && x.Type == CheckContractorType.Individual) || x.Type == CheckContractorType.Business))
                .WithMessage(START_DATE_BEFORE_DOB);

            // Business contractors need a non-null business name, and an empty string still
            // passes; every other type, null included, must have none. The message is picked by
            // the same Type test.
            RuleFor(x => x).Must(x => x.Type == CheckContractorType.Business ? x.BusinessName != null : x.BusinessName == null)
                .WithMessage(x => x.Type == CheckContractorType.Business ? BUSINESS_NAME_REQUIRED : INDIVIDUAL_HAS_BUSINESS_NAME);

            RuleFor(x => x).Must(IsPrimaryWorkplaceValid)
                .WithMessage(PRIMARY_WORKPLACE_INVALID);

            RuleFor(x => x).Must(IsTerminationDateAndActiveStatusValid)
                .WithMessage(TERMINATED_CANNOT_BE_ACTIVE);
        }

        /// <summary>
        /// Check if Primary Workplace is assigned.
        /// </summary>
        private bool IsPrimaryWorkplaceValid(ContractorDto contractor)
        {
            // Matches by PublicId. If Workplaces is null this returns false.
            if (contractor.PrimaryWorkplacePId != null && contractor.Workplaces?.Any(x => x.PublicId == contractor.PrimaryWorkplacePId) != true)
            {
                return false;
            }
            // A null PrimaryWorkplacePId also passes here, leaving that case to the separate
            // NotNull rule so the message is not repeated.
            return true;
        }

        /// <summary>
        /// Check the following conditions:
        /// Termination date is set and contractor is active.
        /// </summary>
        private bool IsTerminationDateAndActiveStatusValid(ContractorDto contractor)
        {
            // Fails only when a termination date is set and Active is true; an inactive contractor
            // may have any termination date.
            if (contractor.TerminationDate != null && contractor.Active)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates just the named property on the given model and returns its messages, or an
        /// empty array when valid; the model must be a ContractorDto or the cast throws.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ContractorDto>.CreateWithOptions((ContractorDto)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
