/*
 * Carries one contractor's payroll data between layers: identity, business and department links,
 * assigned workplaces, pay setup, personal details and address. An instance can be built empty,
 * with just a business and department, or filled from a CheckContractor, which is then also kept
 * in Details. Validation runs on demand through ValidationResult, using the validator each
 * instance owns. Copy gives a separate instance for editing, copying nested objects through their
 * own Copy methods.
 */
using PRIVETEC.Shared.Contracts.Database;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Contracts.Validation;
using PRIVETEC.Shared.Enums.Check;
using FluentValidation.Results;
using System.Text.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor
{
    public class ContractorDto : IDbObject, IValidatableObject
    {
        /// <summary>
        /// Each instance creates its own validator, and JsonIgnore keeps it out of serialized
        /// output.
        /// </summary>
        [JsonIgnore]
        public ContractorDtoValidator Validator { get; } = new ContractorDtoValidator();

        public ContractorDto()
        {

        }

        public ContractorDto(Guid? businessPId, DepartmentDto? department = null)
        {
            BusinessPId = businessPId;
            Department = department;
        }

        /// <summary>
        /// Fills fields from a Check contractor but leaves TerminationDate unset; checkContractor
        /// must not be null, since its members are read directly.
        /// </summary>
        public ContractorDto(CheckContractor checkContractor, Guid? businessPId, DepartmentDto? department = null)
        {
            BusinessPId = businessPId;
            Department = department;
            CheckContractorId = checkContractor.Id;
            Active = checkContractor.Active;
            PaymentMethod = checkContractor.PaymentMethod;
            Type = checkContractor.Type;
            StartDate = checkContractor.StartDate;
            DateOfBirth = checkContractor.DOB;
            FirstName = checkContractor.FirstName;
            MiddleName = checkContractor.MiddleName;
            LastName = checkContractor.LastName;
            Email = checkContractor.Email;
            BusinessName = checkContractor.BusinessName;
            // The address is rebuilt as a new Address from the source address, while Details keeps
            // a reference to the source object itself.
            Address = new Address(checkContractor.Address);
            Details = checkContractor;
        }

        public Guid? PublicId { get; set; }

        public Guid? BusinessPId { get; set; }

        public DepartmentDto? Department { get; set; }

        public string? CheckContractorId { get; set; }

        public List<WorkplaceDto> Workplaces { get; set; } = new List<WorkplaceDto>();

        public Guid? PrimaryWorkplacePId { get; set; }

        public CheckPaymentMethod? PaymentMethod { get; set; }

        public CheckContractorType? Type { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? TerminationDate { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string? FirstName { get; set; }

        public string? MiddleName { get; set; }

        public string? LastName { get; set; }

        public string? Email { get; set; }

        public string? BusinessName { get; set; }

        public Address Address { get; set; } = new Address();

        public ContractorWageDetails WageDetails { get; set; } = new ContractorWageDetails();

        public CheckContractor? Details { get; set; }

        [JsonIgnore]
        public List<CheckContractorPaystub>? Paystubs { get; set; }

        [JsonIgnore]
        public List<CheckContractorTaxDocument>? TaxDocuments { get; set; }

        /// <summary>
        /// Excluded from JSON, so an instance read from JSON keeps the default true until code sets
        /// it.
        /// </summary>
        [JsonIgnore]
        public bool Active { get; set; } = true;

        /// <summary>
        /// Finds the workplace whose PublicId equals PrimaryWorkplacePId; gives null when
        /// Workplaces is null or nothing matches, and the first match wins if ids repeat.
        /// </summary>
        [JsonIgnore]
        public WorkplaceDto? PrimaryWorkplace => Workplaces?.FirstOrDefault(x => x.PublicId == PrimaryWorkplacePId);        
        
        /// <summary>
        /// Joins names with single spaces and drops a blank middle name, e.g. Ana, " ", Ruiz gives
        /// "Ana Ruiz"; null parts become empty text, so a missing last name leaves a trailing
        /// space.
        /// </summary>
        [JsonIgnore]
        public string? FullName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(MiddleName)){
                    return $"{FirstName} {LastName}";
                }
                else{
                    return $"{FirstName} {MiddleName} {LastName}";
                }
            }
        }

        /// <summary>
        /// Nested objects get their own copies and a null Workplaces stays null, but Paystubs
        /// points to the same list instance.
        /// </summary>
        public ContractorDto Copy()
        {
            return new ContractorDto()
            {
                PublicId = PublicId,
                BusinessPId = BusinessPId,
                Department = Department?.Copy(),
                Workplaces = Workplaces?.Select(x => x.Copy()).ToList(),
                CheckContractorId = CheckContractorId,
                PrimaryWorkplacePId = PrimaryWorkplacePId,
                Active = Active,
                PaymentMethod = PaymentMethod,
                Type = Type,
                StartDate = StartDate,
                DateOfBirth = DateOfBirth,
                TerminationDate = TerminationDate,
                FirstName = FirstName,
                MiddleName = MiddleName,
                LastName = LastName,
                Email = Email,
                BusinessName = BusinessName,
                Address = Address.Copy(),
                WageDetails = WageDetails.Copy(),
                Details = Details?.Copy(),
                Paystubs = Paystubs
            };
        }

        /// <summary>
        /// Runs every rule again on each read, so the result reflects the current field values.
        /// </summary>
        [JsonIgnore]
        public ValidationResult ValidationResult => Validator.Validate(this);
    }
}
