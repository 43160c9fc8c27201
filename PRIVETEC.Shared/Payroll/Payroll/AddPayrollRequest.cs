/*
 * Gathers the input for creating a payroll and keeps derived fields in step with the objects they
 * come from. Setting PaySchedule copies its frequency into Frequency, and setting CheckPayday
 * fills in the period dates, deadline and payday. Both setters overwrite values that were set
 * earlier, so set them before any manual changes to those fields. Validation runs on demand
 * through the attached validator.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.Enums.Check;
using FluentValidation.Results;
using System;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Payroll.Payroll;

public class AddPayrollRequest : IPayrollRequest
{
	private PayScheduleDto _paySchedule;
	private CheckPayday _checkPayday;

	public Guid BusinessPId { get; set; }
	public DateOnly? PeriodStart { get; set; }
	public DateOnly? PeriodEnd { get; set; }
	public DateTimeOffset? Deadline { get; set; }
	public DateOnly? Payday { get; set; }
	public CheckProcessingPeriod ProcessingPeriod { get; set; }
	public CheckPayrollType? Type { get; set; }
	public CheckPayFrequency? Frequency { get; set; }
	public PayrollOffCycleOptions OffCycleOptions { get; set; }
	public List<PayrollWorkplace> Workplaces { get; set; } = [];
	public List<PayrollDepartment> Departments { get; set; } = [];

	public PayScheduleDto PaySchedule
	{
		get => _paySchedule;
		set
		{
			_paySchedule = value;

			// Automatically apply payfrequency from schedule if defined
			Frequency = value is null ? Frequency : value.Frequency;
		}
	}

	[JsonIgnore]
	public CheckPayday CheckPayday
	{
		get => _checkPayday;
		set
		{
			_checkPayday = value;

			// Assigning a null payday clears all four date fields.
			PeriodStart = value?.PeriodStart.ToDateOnly();
			PeriodEnd = value?.PeriodEnd.ToDateOnly();
			Deadline = value?.ApprovalDeadline.Date;
			Payday = value?.Payday.ToDateOnly();
		}
	}

	[JsonIgnore]
	public ValidationResult ValidationResult => Validator.Validate(this);
	[JsonIgnore]
	public PayrollRequestValidator Validator { get; } = new();
}
