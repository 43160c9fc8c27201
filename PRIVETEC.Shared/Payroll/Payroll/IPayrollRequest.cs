/*
 * Defines the members shared by payroll requests and converts a request into a CheckPayroll.
 * ToCheckPayroll copies the dates, frequency and processing period, and turns each DateOnly into a
 * DateTime through ToDateTimeZeroed. It includes the schedule id only for regular payrolls and the
 * off-cycle options only for off-cycle payrolls. The interface's default ValidationResult runs the
 * validator again each time it is read.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.PaySchedule;
using FluentValidation.Results;
using NodaTime;
using System;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.Payroll;

public interface IPayrollRequest
{
	#region Properties

	DateOnly? PeriodStart { get; set; }
	DateOnly? PeriodEnd { get; set; }
	DateTimeOffset? Deadline { get; set; }
	DateOnly? Payday { get; set; }
	CheckProcessingPeriod ProcessingPeriod { get; set; }
	CheckPayrollType? Type { get; set; }
	CheckPayFrequency? Frequency { get; set; }
	PayrollOffCycleOptions OffCycleOptions { get; set; }
	PayScheduleDto PaySchedule { get; set; }
	[JsonIgnore]
	CheckPayday CheckPayday { get; set; }
	[JsonIgnore]
	PayrollRequestValidator Validator { get; }
	[JsonIgnore]
	ValidationResult ValidationResult => Validator.Validate(this);

	#endregion
}

public static class IPayrollRequestExtensions
{
	#region Methods

	public static CheckPayroll ToCheckPayroll(this IPayrollRequest request, string companyId)
	{
		var checkPayroll = new CheckPayroll
		{
			Company = companyId,
			PaySchedule = request.Type == CheckPayrollType.Regular ? request.PaySchedule?.CheckPayScheduleId : null,
			Type = request.Type,
			PeriodStart = request.PeriodStart?.ToDateTimeZeroed(),
			PeriodEnd = request.PeriodEnd?.ToDateTimeZeroed(),
			Payday = request.Payday?.ToDateTimeZeroed(),
			PayFrequency = request.Frequency,
			ProcessingPeriod = request.ProcessingPeriod,
			OffCycleOptions = request.Type != CheckPayrollType.OffCycle ? null :
				new()
				{
					ForceSupplementalWithholding = request.OffCycleOptions.ForceSupplementalWithholdings,
					ApplyBenefits = request.OffCycleOptions.ApplyBenefits,
					ApplyPostTaxDeductions = request.OffCycleOptions.ApplyDeductions,
				}
		};

		return checkPayroll;
	}

	#endregion
}
