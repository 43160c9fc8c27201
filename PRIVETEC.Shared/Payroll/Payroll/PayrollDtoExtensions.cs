/*
 * Extension methods that keep a payroll DTO's employee and contractor item lists in step with the
 * payroll, and map the payroll to and from outbound shapes. Adding items or replacing a list
 * pushes the payroll's pay frequency down to every item through UpdatePassthroughValues. Removing
 * items does not. ToCheckPayroll refreshes the items first, then fills a new or existing
 * CheckPayroll and reuses its matching items. ToRequest and FromUpdateResponse copy the header
 * fields out and back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums.Check;
using NodaTime;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Models.Payroll;
using PRIVETEC.Shared.Payroll.Wage;
using PRIVETEC.Shared.DTOs.Check.Payroll;

namespace PRIVETEC.Shared.Payroll.Payroll;

public static class PayrollDtoExtensions
{
    /// <summary>
    /// Appends without checking for an existing PublicId, then refreshes every item, not only the
    /// new one.
    /// </summary>
    public static void AddEmployeeItem(this PayrollDto payroll, PayrollEmployeeItemDto employeeItem)
    {
        payroll.EmployeeItems.Add(employeeItem);
        UpdatePassthroughValues(payroll);
    }

    /// <summary>
    /// Replaces the list reference itself, so the caller's list becomes the payroll's list and
    /// later changes to it show here.
    /// </summary>
    public static void UpdateEmployeeItems(this PayrollDto payroll, List<PayrollEmployeeItemDto> employeeItems)
    {
        payroll.EmployeeItems = employeeItems;
        UpdatePassthroughValues(payroll);
    }

    /// <summary>
    /// Removes every item that shares the given item's PublicId and returns how many were removed,
    /// 0 when none match; the remaining items are not refreshed.
    /// </summary>
    public static int RemoveEmployeeItem(this PayrollDto payroll, PayrollEmployeeItemDto employeeItem)
    {
        int count = payroll.EmployeeItems.RemoveAll(x => x.PublicId == employeeItem.PublicId);
        return count;
    }

    /// <summary>
    /// Same removal, keyed by a bare id for callers that hold only the PublicId.
    /// </summary>
    public static int RemoveEmployeeItem(this PayrollDto payroll, Guid employeeItemPId)
    {
        int count = payroll.EmployeeItems.RemoveAll(x => x.PublicId == employeeItemPId);
        return count;
    }

    public static void AddContractorItem(this PayrollDto payroll, PayrollContractorItemDto contractorItem)
    {
        payroll.ContractorItems.Add(contractorItem);
        UpdatePassthroughValues(payroll);
    }

    public static void UpdateContractorItems(this PayrollDto payroll, List<PayrollContractorItemDto> contractorItems)
    {
        payroll.ContractorItems = contractorItems;
        UpdatePassthroughValues(payroll);
    }

    public static int RemoveContractorItem(this PayrollDto payroll, PayrollContractorItemDto contractorItem)
    {
        int count = payroll.ContractorItems.RemoveAll(x => x.PublicId == contractorItem.PublicId);
        return count;
    }

    public static int RemoveContractorItem(this PayrollDto payroll, Guid contractorItemPId)
    {
        int count = payroll.ContractorItems.RemoveAll(x => x.PublicId == contractorItemPId);
        return count;
    }

    public static void UpdatePassthroughValues(this PayrollDto payroll)
    {
        payroll.EmployeeItems.ForEach(employeeItem =>
        {
            // Setting Frequency already runs the item's own refresh through its setter, and the
            // explicit call below runs it once more.
            employeeItem.Frequency = payroll.Frequency;
            employeeItem.UpdatePassthroughValues();
        });

        // Contractor items only receive the frequency; no further refresh is called for them.
        payroll.ContractorItems.ForEach(x =>
        {
            x.Frequency = payroll.Frequency;
        });
    }

    public static void LoadTimesheets(this PayrollDto payroll, List<EmployeeTimesheetModel> timesheets)
    {
        timesheets.ForEach(t =>
        {
            // Matches on the employee's public id; a timesheet with no matching item is skipped,
            // and only the first match is loaded.
            var item = payroll.EmployeeItems.FirstOrDefault(e => e.Employee.EmployeePId == t.Employee.PublicId);
            
            if (item == null) return;

            item.LoadTimesheet(t);
        });
    }

    public static CheckPayroll ToCheckPayroll(this PayrollDto payroll, string checkCompanyId, CheckPayroll checkPayroll = null)
    {
        // Refreshes first so that every item carries the payroll's current frequency before it is
        // mapped.
        payroll.UpdatePassthroughValues();

        checkPayroll ??= new CheckPayroll();

        // Keeps a company already set on a passed-in CheckPayroll; the id argument is used only
        // when none is set.
        checkPayroll.Company ??= checkCompanyId;
        checkPayroll.PaySchedule = payroll.CheckPayScheduleId;
        checkPayroll.Type = payroll.Type;
        checkPayroll.PeriodStart = payroll.PeriodStart.ToDateTimeZeroed();
        checkPayroll.PeriodEnd = payroll.PeriodEnd.ToDateTimeZeroed();
        checkPayroll.Payday = payroll.Payday.ToDateTimeZeroed();
        checkPayroll.PayFrequency = payroll.Frequency;

        // Off-cycle options are built only for OffCycle payrolls and read payroll.OffCycleOptions,
        // so that must be set in that case; every other type sends null.
        checkPayroll.OffCycleOptions = payroll.Type switch
        {
            CheckPayrollType.OffCycle => new CheckOffCycleOptions
            {
                ForceSupplementalWithholding = payroll.OffCycleOptions.ForceSupplementalWithholdings,
                ApplyBenefits = payroll.OffCycleOptions.ApplyBenefits,
                ApplyPostTaxDeductions = payroll.OffCycleOptions.ApplyDeductions,
            },
            _ => null,
        };

        // Each employee item is mapped onto the existing Check item with the same Check employee
        // id, if there is one; items with no earnings and no reimbursements are dropped, so an
        // employee paid nothing is left out.
        checkPayroll.Items = payroll.EmployeeItems
            .Select(x => x.ToCheckPayrollItem(checkPayroll.Id, checkPayroll.Items?.FirstOrDefault(i => i.EmployeeId == x.Employee.CheckEmployeeId)))
            .Where(x => x.Earnings.Any() || x.Reimbursements.Any())
            .ToList();

        // A contractor payment is kept only when NetPay is above zero; for example, a NetPay of 0
        // or a negative amount drops the payment.
        checkPayroll.ContractorPayments = payroll.ContractorItems
            .Select(x => x.ToCheckContractorPayment(checkPayroll.Id, checkPayroll.ContractorPayments?.FirstOrDefault(p => p.ContractorId == x.Contractor.CheckContractorId)))
            .Where(x => x.NetPay > 0)
            .ToList();

        return checkPayroll;
    }

    /// <summary>
    /// Carries only header fields; no employee or contractor items go into the request.
    /// </summary>
    public static UpdatePayrollRequest ToRequest(this PayrollDto payroll)
    {
        return new UpdatePayrollRequest
        {
            PublicId = payroll.PublicId,

            PeriodStart = payroll.PeriodStart,
            PeriodEnd = payroll.PeriodEnd,
            Deadline = payroll.Deadline,
            Payday = payroll.Payday,
            ProcessingPeriod = payroll.ProcessingPeriod,
            Type = payroll.Type,
            Frequency = payroll.Frequency,

            OffCycleOptions = payroll.OffCycleOptions
        };
    }

    /// <summary>
    /// Copies the header back but not PublicId, and does not call UpdatePassthroughValues, so a
    /// frequency changed by the response reaches the items only on the next refresh.
    /// </summary>
    public static void FromUpdateResponse(this PayrollDto payroll, UpdatePayrollResponse response)
    {
        payroll.PeriodStart = response.PeriodStart;
        payroll.PeriodEnd = response.PeriodEnd;
        payroll.Deadline = response.Deadline;
        payroll.Payday = response.Payday;
        payroll.ProcessingPeriod = response.ProcessingPeriod;
        payroll.Type = response.Type;
        payroll.Frequency = response.Frequency;

        payroll.OffCycleOptions = response.OffCycleOptions;
    }
}
