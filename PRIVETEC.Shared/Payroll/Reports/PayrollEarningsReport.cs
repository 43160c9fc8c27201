/*
 * Builds a CSV earnings report from payrolls. The columns are a fixed set of fields, then one
 * column per hour header and one per earning header, both taken from the payrolls and earning
 * codes. Each employee payroll item becomes one row per workplace and pay-rate group. After all
 * employee rows, each contractor payment adds one row. Hour and earning cells are filled in the
 * same order as their headers, so each value lands under its own column. Header names are escaped
 * with PayrollSummaryReport.EscapeCsv, and each row builds its own line through GetRowString.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Reports.Headers;
using PRIVETEC.Shared.Payroll.Reports.Rows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIVETEC.Shared.Payroll.Reports;

public static class PayrollEarningsReport
{
	public static string ToCsvString(IEnumerable<CheckPayroll> payrolls, IEnumerable<WorkplaceDto> workplaces, IEnumerable<EarningCodeDto> earningCodes)
	{
		var hourHeaders = ReportHeaderUtilities.GetHourHeaders(payrolls, earningCodes);
		var earningHeaders = ReportHeaderUtilities.GetEarningHeaders(payrolls, earningCodes);

		List<string> headers = new()
		{
			"Payroll Id",
			"Worker Id",
			"Name",
			"Period Start",
			"Period End",
			"Payday",
			"Workplace",
			"Workplace Address",
			"Rate",
			"Gross",
		};

		headers.AddRange(hourHeaders.Select(x => x.Description));
		headers.AddRange(earningHeaders.Select(x => x.Description));

		// The same hourHeaders and earningHeaders that named the columns are passed on here, so
		// each row's cells line up with those columns.
		var paymentRows = GetPaymentRows(hourHeaders, earningHeaders, payrolls, workplaces);

		var headerRow = string.Join(",", headers.Select(PayrollSummaryReport.EscapeCsv));
		var paymentRowsRows = paymentRows.Select(x => x.GetRowString());

		// If there are no rows, string.Join gives an empty string, so the result is just the
		// header line followed by "\n".
		return headerRow + "\n" + string.Join("\n", paymentRowsRows);
	}

	private static IEnumerable<EarningsDetailsPaymentRow> GetPaymentRows(IEnumerable<EarningHeader> hourHeaders, IEnumerable<EarningHeader> earningHeaders, IEnumerable<CheckPayroll> payrolls, IEnumerable<WorkplaceDto> workplaces)
	{
		var rows = new List<EarningsDetailsPaymentRow>();

		foreach (var payroll in payrolls)
		{
			foreach (var payrollItem in payroll.Items)
			{
				var employee = payrollItem.EmployeeDetails;

				// The anonymous-type key compares Workplace and PayRate by value, so earnings at
				// the same workplace and rate fall into one group. Groups are sorted by workplace,
				// then by rate.
				var earningsGroupedByWorkplaceAndPayRate = payrollItem.Earnings
					.GroupBy(x => new { x.Workplace, x.PayRate })
					.OrderBy(x => x.Key.Workplace)
					.ThenBy(x => x.Key.PayRate);

				// Groups that have a pay rate are written first, with the rate as text. The
				// workplace is looked up by CheckWorkplaceId; if none matches it is null and the
				// workplace cells stay null.
				rows.AddRange(
					earningsGroupedByWorkplaceAndPayRate
						.Where(x => x.Key.PayRate != null)
						.Select(group => new { group, payRate = group.Key.PayRate.ToString() })
						.Select(x => (x, workplace: workplaces.FirstOrDefault(workplace => workplace.CheckWorkplaceId == x.group.Key.Workplace)))
						.Select(x => ConstructEmployeePaymentRow(hourHeaders, earningHeaders, x.x.group, payroll, x.workplace, employee!.PublicId, employee.Name, x.x.payRate))
				);

				// Groups without a pay rate come after the rated ones, with an empty Rate. For
				// example, earnings at (W1, 20), (W2, 15) and (W1, null) give rows W1/20, W2/15,
				// then W1 with no rate.
				rows.AddRange(
					earningsGroupedByWorkplaceAndPayRate
						.Where(x => x.Key.PayRate == null)
						.Select(group => new { group, workplace = workplaces.FirstOrDefault(workplace => workplace.CheckWorkplaceId == group.Key.Workplace) })
						.Select(x => ConstructEmployeePaymentRow(hourHeaders, earningHeaders, x.group, payroll, x.workplace, employee!.PublicId, employee.Name, ""))
				);
			}
		}

		// Contractor rows from every payroll come after all employee rows, not next to their own
		// payroll's employees.
		var contractorPaymentRows = payrolls
			.SelectMany(payroll => payroll.ContractorPayments, (payroll, payment) => new { payroll, payment })
			.Select(x => new { x, contractor = x.payment.ContractorDetails })
			.Select(x => ConstructContractorPaymentRow(x.x.payroll, x.x.payment, x.contractor.PublicId, x.contractor.Name))
			.ToList();

		return rows.Concat(contractorPaymentRows);
	}

	private static EarningsDetailsPaymentRow ConstructEmployeePaymentRow(
		IEnumerable<EarningHeader> hourHeaders,
		IEnumerable<EarningHeader> earningHeaders,
		IEnumerable<CheckEarning> earnings,
		CheckPayroll payroll,
		WorkplaceDto workplace,
		Guid? employeePId,
		string? employeeName,
		string rate)
	{
		var row = new EarningsDetailsPaymentRow()
		{
			PayrollId = payroll.Id,
			WorkerId = employeePId.ToString(),
			WorkerName = employeeName,
			PeriodStart = payroll.PeriodStart?.ToString("yyyy-MM-dd"),
			PeriodEnd = payroll.PeriodEnd?.ToString("yyyy-MM-dd"),
			Payday = payroll.Payday?.ToString("yyyy-MM-dd"),
			Workplace = workplace?.Name,
			WorkplaceAddress = workplace?.Address!.FullAddress,
			Rate = rate,
			Gross = earnings.Sum(x => x.Amount)?.ToString(),
			HourCells = ConstructHours(hourHeaders, earnings), // Ensure same ordering of columns as headers
			EarningCells = ConstructEarnings(earningHeaders, earnings),
		};

		return row;
	}

	/// <summary>
	/// A contractor row has no workplace fields and no earning cells. Its only hour cell holds the
	/// payment's Hours, and Rate and Gross come straight from the payment.
	/// </summary>
	private static EarningsDetailsPaymentRow ConstructContractorPaymentRow(CheckPayroll payroll, CheckContractorPayment payment, Guid? contractorPId, string? contractorName)
	{
		var row = new EarningsDetailsPaymentRow()
		{
			PayrollId = payroll.Id,
			WorkerId = contractorPId.ToString(),
			WorkerName = contractorName,
			PeriodStart = payroll.PeriodStart?.ToString("yyyy-MM-dd"),
			PeriodEnd = payroll.PeriodEnd?.ToString("yyyy-MM-dd"),
			Payday = payroll.Payday?.ToString("yyyy-MM-dd"),
			Rate = payment.PayRate?.ToString(),
			Gross = payment.Amount?.ToString(),
			HourCells = new() { payment.Hours?.ToString() },
		};

		return row;
	}

	/// <summary>
	/// Gives one cell per hour header, in header order. A header with a Code matches earnings with
	/// that code. A header without one matches earnings of the same Type that have no code. The
	/// cell is the sum of Hours over the matches.
	/// </summary>
	private static List<string?> ConstructHours(IEnumerable<EarningHeader> hourHeaders, IEnumerable<CheckEarning> earnings)
	{
		var cells = new List<string?>();

		foreach (var earningHeader in hourHeaders)
		{
			cells.Add(earnings
					.Where(x => earningHeader.Code != null
								? x.EarningCode == earningHeader.Code
								: x.Type == earningHeader.Type && x.EarningCode == null) // hour headers of a unit earning type have code = null
					.Sum(x => x.Hours)
					?.ToString());
		}

		return cells;
	}

	/// <summary>
	/// Works like ConstructHours, but sums Amount over the earnings that match each earning header.
	/// </summary>
	private static List<string?> ConstructEarnings(IEnumerable<EarningHeader> earningHeaders, IEnumerable<CheckEarning> earnings)
	{
		var cells = new List<string?>();

		foreach (var earningHeader in earningHeaders)
		{
			cells.Add(earnings
					.Where(x => earningHeader.Code != null
								? x.EarningCode == earningHeader.Code
								: x.Type == earningHeader.Type && x.EarningCode == null) // earning headers of a some earning types have code = null
					.Sum(x => x.Amount)
					?.ToString());
		}

		return cells;
	}
}
