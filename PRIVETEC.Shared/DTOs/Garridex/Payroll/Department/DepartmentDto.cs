/*
 * Defines a department record and the FluentValidation rules that check it. Each DepartmentDto
 * carries its own DepartmentDtoValidator. Reading ValidationResult runs every rule against the
 * current values, so the result reflects edits made since the last read.
 */
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using FluentValidation;
using FluentValidation.Results;
using NodaTime;
using System.Text.Json.Serialization;
using Validation__Extensions = FluentValidation.DefaultValidatorExtensions;
using Validation__Options = FluentValidation.DefaultValidatorOptions;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Department
{
    public class DepartmentDto : IDbObject
    {
        public DepartmentDto()
        {
        }

        public DepartmentDto(Guid? businessPId, WorkplaceDto? workplace = null)
        {
            BusinessPId = businessPId;
            Workplace = workplace;
        }

        public Guid? PublicId { get; set; }
        public Guid? BusinessPId { get; set; }
        public WorkplaceDto? Workplace { get; set; }

        public string Name { get; set; } = string.Empty;
        public bool Active { get; set; } = true;

        public List<EmployeeDto> Employees { get; set; } = new();
        public List<ContractorDto> Contractors { get; set; } = new();

        /// <summary>
        /// Created once per instance and kept out of JSON along with ValidationResult, so
        /// serialized output holds only data properties.
        /// </summary>
        [JsonIgnore]
        public DepartmentDtoValidator Validator { get; } = new();

        [JsonIgnore]
        public ValidationResult ValidationResult
        {
            get { return Validator.Validate(this); }
        }

        /// <summary>
        /// Shallow copy: Workplace and both lists are the same objects as in the source, so adding
        /// an employee to the copy's list also changes the original.
        /// </summary>
        public DepartmentDto Copy()
        {
            return new DepartmentDto
            {
                PublicId = PublicId,
                BusinessPId = BusinessPId,
                Workplace = Workplace,
                Name = Name,
                Active = Active,
                Employees = Employees,
                Contractors = Contractors
            };
        }
    }

    public class DepartmentDtoValidator : AbstractValidator<DepartmentDto>
    {
        public const int NAME_MAX_LENGTH = 128;

        public const string BUSINESS_REQUIRED = "Business is required";
        public const string NAME_REQUIRED = "Name is required";
        public const string ACTIVE_STATUS_WORKERS_INVALID = "Cannot set departments with assigned workers to inactive";

        public DepartmentDtoValidator()
        {
            Validation__Options.WithMessage(Validation__Extensions.NotNull(RuleFor(x => x.BusinessPId)), BUSINESS_REQUIRED);
            Validation__Options.WithMessage(Validation__Extensions.MaximumLength(Validation__Options.WithMessage<DepartmentDto, string>(Validation__Extensions.NotEmpty(RuleFor(x => x.Name)), NAME_REQUIRED), NAME_MAX_LENGTH), NAME_MAX_LENGTH_EXCEEDED);
            // Whole-object rule: an active department always passes, but an inactive one passes
            // only with no employees and no contractors, so Active false with one contractor
            // fails.
            Validation__Options.WithMessage(Validation__Extensions.Must(RuleFor(x => x), (DepartmentDto x) => { return x.Active || (!x.Employees.Any() && !x.Contractors.Any()); }), ACTIVE_STATUS_WORKERS_INVALID);
        }

        public Func<object, string, System.Threading.Tasks.Task<IEnumerable<string>>> ValidateValue =>
            async (model, propertyName) =>
            {
                // The cast throws InvalidCastException for any model that is not a DepartmentDto,
                // and an empty result means the named property passed.
                var result = await ValidateAsync(ValidationContext<DepartmentDto>.CreateWithOptions((DepartmentDto)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };

        /// <summary>
        /// Static readonly rather than const because the interpolation includes an int. Static
        /// initializers run before the constructor, so the message already holds "Name cannot be
        /// longer than 128 characters" when the Name rule captures it.
        /// </summary>
        public static readonly string NAME_MAX_LENGTH_EXCEEDED = $"{nameof(DepartmentDto.Name)} cannot be longer than {NAME_MAX_LENGTH} characters";
    }
}
