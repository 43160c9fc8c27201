/*
 * Maps one payroll record to and from snake_case JSON, with the four calendar dates read and
 * written through JsonCheckDateConverter, and carries its own CheckPayrollValidator. Three Copy
 * overloads build new payrolls from an existing one: one is a full clone, and two are templates
 * for a new payroll that keep the setup and line items but drop identity, status and totals. A
 * deprecated pay frequency is still read from JSON, but it is written back only when no pay
 * schedule is set.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.JsonConverters;
using PRIVETEC.Shared.Enums.Check;
using FluentValidation;
using FluentValidation.Results;
using System.Linq;

namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckPayroll
    {
        /// <summary>
        /// The parameterless constructor leaves every property at its default, except Items and
        /// ContractorPayments, which start as empty lists.
        /// </summary>
        public CheckPayroll() { }

        /// <summary>
        /// Only Company is set; the caller must still supply Type, the dates and either a pay
        /// schedule or off-cycle options for the payroll to pass validation.
        /// </summary>
        public CheckPayroll(string companyId)
        {
            Company = companyId;
        }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("company")]
        public string Company { get; set; }

        [JsonPropertyName("pay_schedule")]
        public string PaySchedule { get; set; }

        [JsonPropertyName("type")]
        public CheckPayrollType? Type { get; set; }

        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("period_start")]
        public DateTime? PeriodStart { get; set; }

        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("period_end")]
        public DateTime? PeriodEnd { get; set; }

        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("payday")]
        public DateTime? Payday { get; set; }

        [JsonConverter(typeof(JsonCheckDateConverter))]
        [JsonPropertyName("approval_deadline")]
        public DateTime? ApprovalDeadline { get; set; }

        /// <summary>
        /// The key is left out of the output when null, which is the state the validator expects
        /// for a Regular payroll.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonPropertyName("off_cycle_options")]
        public CheckOffCycleOptions OffCycleOptions { get; set; }

        /// <summary>
        /// This is deprecated.
        /// To be left in place until all front-end code has been revised.
        /// </summary>
        [JsonIgnore]
        public CheckPayFrequency? PayFrequency { get; set; }

        [JsonPropertyName("approved_at")]
        public DateTime? ApprovedAt { get; set; }

        /// <summary>
        /// Items starts as an empty list, so "items": [] is written unless a caller sets the list
        /// to null, in which case the key is dropped.
        /// </summary>
        [JsonPropertyName("items")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<CheckPayrollItem> Items { get; set; } = new();

        [JsonPropertyName("contractor_payments")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<CheckContractorPayment> ContractorPayments { get; set; } = new();

        [JsonPropertyName("totals")]
        public CheckTotals Totals { get; set; }

        [JsonPropertyName("status")]
        public CheckPayrollStatus Status { get; set; }

        [JsonPropertyName("is_void")]
        public bool IsVoid { get; set; }

        [JsonPropertyName("managed")]
        public bool Managed { get; set; }

        [JsonPropertyName("processing_period")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public CheckProcessingPeriod? ProcessingPeriod { get; set; }

        /// <summary>
        /// This is deprecated and should only be used for legacy payrolls.
        /// To be left in place until all legacy payrolls have been revised.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonPropertyName("pay_frequency")]
        public CheckPayFrequency? PayFrequency_Internal
        {
            // The value is serialized only when PaySchedule is null or whitespace, for example a
            // payroll with PaySchedule "" and PayFrequency set writes pay_frequency. When a
            // schedule is present the getter returns null and WhenWritingNull omits the key.
            get => string.IsNullOrWhiteSpace(PaySchedule) ? PayFrequency : null;
            // Deserializing pay_frequency lands here and is stored in PayFrequency, which is
            // itself excluded from JSON.
            set => PayFrequency = value;
        }

        /// <summary>
        /// Each payroll gets its own validator, built when the object is created.
        /// </summary>
        [JsonIgnore]
        public CheckPayrollValidator Validator { get; } = new();

        /// <summary>
        /// A Void payroll can never be copied; any other status needs Managed to be true and a Type
        /// other than Adjustment, so a managed payroll with a null Type qualifies.
        /// </summary>
        [JsonIgnore]
        public bool CanCopyToNewPayroll => Status switch
        {
            CheckPayrollStatus.Void => false,
            _ => Managed && Type != CheckPayrollType.Adjustment
        };

        /// <summary>
        /// Runs every rule again on each read, so the result reflects the current property values.
        /// </summary>
        [JsonIgnore]
        public ValidationResult ValidationResult => Validator.Validate(this);

        public CheckPayroll Copy()
        {
            // Items and contractor payments are rebuilt through each element's own Copy, and a
            // null list becomes empty. Totals, OffCycleOptions and ProcessingPeriod are assigned
            // as they stand rather than copied.
            var copy = new CheckPayroll
            {
                Id = Id,
                Company = Company,
                OffCycleOptions = OffCycleOptions,
                PayFrequency = PayFrequency,
                PaySchedule = PaySchedule,
                Type = Type,
                PeriodStart = PeriodStart,
                PeriodEnd = PeriodEnd,
                Payday = Payday,
                ApprovalDeadline = ApprovalDeadline,
                ProcessingPeriod = ProcessingPeriod,
                ApprovedAt = ApprovedAt,
                Items = Items?.Select(x => x.Copy())?.ToList() ?? [],
                Totals = Totals,
                ContractorPayments = ContractorPayments?.Select(x => x.Copy())?.ToList() ?? [],
                Status = Status,
                IsVoid = IsVoid,
                Managed = Managed
            };

            return copy;
        }

        public CheckPayroll Copy(Company.CheckPayday? payday)
        {
            // Id, Status, IsVoid, Managed, ApprovedAt, Totals and ProcessingPeriod are left at
            // their defaults, so the result is a new unsubmitted payroll. All four dates come from
            // payday when it is given, otherwise from this payroll.
            var copy = new CheckPayroll
            {
                Company = Company,
                Type = Type,
                PaySchedule = PaySchedule,
                PayFrequency = PayFrequency,
                OffCycleOptions = OffCycleOptions,
                ApprovalDeadline = payday != null ? payday.ApprovalDeadline : ApprovalDeadline,
                PeriodStart = payday != null ? payday.PeriodStart : PeriodStart,
                PeriodEnd = payday != null ? payday.PeriodEnd : PeriodEnd,
                Payday = payday != null ? payday.Payday : Payday,
                Items = Items?.Select(x => x.Copy())?.ToList() ?? [],
                ContractorPayments = ContractorPayments?.Select(x => x.Copy())?.ToList() ?? []
            };

            return copy;
        }

        public CheckPayroll Copy(
            DateTime? approvalDeadline,
            DateTime? periodStart,
            DateTime? periodEnd,
            DateTime? payday)
        {
            // The four dates are taken exactly as passed, so a null argument leaves that date
            // empty and fails its required rule. Everything else matches the payday overload.
            var copy = new CheckPayroll
            {
                Company = Company,
                Type = Type,
                PaySchedule = PaySchedule,
                PayFrequency = PayFrequency,
                OffCycleOptions = OffCycleOptions,
                ApprovalDeadline = approvalDeadline,
                PeriodStart = periodStart,
                PeriodEnd = periodEnd,
                Payday = payday,
                Items = Items?.Select(x => x.Copy())?.ToList() ?? [],
                ContractorPayments = ContractorPayments?.Select(x => x.Copy())?.ToList() ?? []
            };

            return copy;
        }
    }
}
