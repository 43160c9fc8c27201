/*
 * Holds the editable fields of an existing payroll and validates them with
 * PayrollRequestValidator. Setting PaySchedule copies the schedule's frequency only when Type is
 * already Regular, so Type must be set first. Setting CheckPayday overwrites the period, deadline
 * and payday together. The helper and validator properties are left out of JSON.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.PaySchedule;
using FluentValidation.Results;
using System;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class UpdatePayrollRequest : IPayrollRequest
    {
        private PayScheduleDto _paySchedule;
        private CheckPayday _checkPayday;

        public Guid PublicId { get; set; }
        public DateOnly? PeriodStart { get; set; }
        public DateOnly? PeriodEnd { get; set; }
        public DateTimeOffset? Deadline { get; set; }
        public DateOnly? Payday { get; set; }
        public CheckProcessingPeriod ProcessingPeriod { get; set; }
        public CheckPayrollType? Type { get; set; }
        public CheckPayFrequency? Frequency { get; set; }
        public PayrollOffCycleOptions OffCycleOptions { get; set; }

        public PayScheduleDto PaySchedule
        {
            get => _paySchedule;
            set
            {
                _paySchedule = value;
                // With Type OffCycle the existing frequency stays. A null schedule on a Regular
                // payroll clears Frequency.
                Frequency = Type == CheckPayrollType.Regular ? value?.Frequency : Frequency;
            }
        }

        [JsonIgnore]
        public CheckPayday CheckPayday
        {
            get => _checkPayday;
            set
            {
                _checkPayday = value;

                // A null payday sets all four derived fields to null.
                PeriodStart = value?.PeriodStart.ToDateOnly();
                PeriodEnd = value?.PeriodEnd.ToDateOnly();
                // Only the date part of the approval deadline is kept, so its time of day becomes
                // midnight.
                Deadline = (DateTimeOffset?)value?.ApprovalDeadline.Date;
                Payday = value?.Payday.ToDateOnly();
            }
        }

        /// <summary>
        /// The validator runs again on every read, so the result reflects the current field values.
        /// </summary>
        [JsonIgnore]
        public ValidationResult ValidationResult => Validator.Validate(this);

        [JsonIgnore]
        public PayrollRequestValidator Validator { get; } = new PayrollRequestValidator();
    }
}
