using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.DTOs.Check;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earning;
using FluentValidation.Results;
 
using NodaTime;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    /// <summary>
    /// Contains all of the metadata created to show a payroll.
    /// Used to pass everything needed to populate the pay calculation page.
    ///  This includes employee items and contractor items (as separate lists).
    /// </summary>
    public class PayrollDto
    {
        /// <summary>
        /// This runs once at construction so the passthrough values start out consistent with the
        /// default Frequency.
        /// </summary>
        public PayrollDto()
        {
            //This will handle an inapplicable IntegrationPayrollFrequency and/or offCycle options
            PayrollDtoExtensions.UpdatePassthroughValues(this);
        }

        public Guid PublicId { get; set; }

        public Guid BusinessPId { get; set; }


        public string CheckPayrollId { get; set; } = null!;

        public Guid? PaySchedulePId { get; set; }

        public string? CheckPayScheduleId { get; set; }

        public DateOnly PeriodStart { get; set; }

        public DateOnly PeriodEnd { get; set; }

        public DateTimeOffset Deadline { get; set; }

        public DateOnly Payday { get; set; }

        public CheckProcessingPeriod ProcessingPeriod { get; set; }

        public CheckPayrollType Type { get; set; }

        public CheckPayFrequency Frequency { get; set; }

        
        /// <summary>
        /// This is kept in step with Frequency by UpdatePassthroughValues. That happens in the
        /// constructor and whenever FrequencyInput is set.
        /// </summary>
        public PayrollOffCycleOptions OffCycleOptions { get; set; }

        [JsonIgnore]
        public PayrollDtoValidator Validator { get; } = new PayrollDtoValidator();

        [JsonIgnore]
        public ValidationResult ValidationResult => Validator.Validate(this);

        /// <summary>
        /// This runs the same validator as ValidationResult, so it currently returns the same
        /// errors.
        /// </summary>
        [JsonIgnore]
        public ValidationResult WarningsValidationResult => Validator.Validate(this);

        /// <summary>
        /// The Workplaces and Departments lists start empty rather than null, so callers can add to
        /// them without a null check.
        /// </summary>
        public List<PayrollWorkplace> Workplaces { get; set; } = new List<PayrollWorkplace>();
        public List<PayrollDepartment> Departments { get; set; } = new List<PayrollDepartment>();


        /// <summary>
        /// The employees that are part of this payroll.
        /// 
        /// Note that this has very simple data! Focused on presentation layer flattening
        /// </summary>
        public List<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployeeItemDto> EmployeeItems { get; set; } = new();

        /// <summary>
        /// Simple view into the contractor data. Likely overkill for Check Payrolls but useful for Check, E-Updates and Garridex/SuperSimple Serverside Payroll.
        /// </summary>
        public List<PRIVETEC.Shared.Payroll.Payroll.PayrollContractorItemDto> ContractorItems { get; set; } = new();


        /// <summary>
        /// AvailableEmployees and AvailableContractors hold the people who can be picked, separate
        /// from the items already on the run.
        /// </summary>
        public List<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee> AvailableEmployees { get; set; } = new();

        public List<PRIVETEC.Shared.Payroll.Payroll.PayrollContractor> AvailableContractors { get; set; } = new();


        /// <summary>
        /// Setting this updates Frequency and the passthrough values.
        /// 
        /// Backing property is Frequency.
        /// </summary>
        public CheckPayFrequency FrequencyInput
        {
            get => Frequency;
            set
            {
                Frequency = value;
                PayrollDtoExtensions.UpdatePassthroughValues(this);
            }
        }

        public List<EarningCodeDto> EarningCodes { get; set; } = new List<EarningCodeDto>();
    }
}
