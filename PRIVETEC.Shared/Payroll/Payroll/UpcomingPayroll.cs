/*
 * Describes a payroll due for a business on a pay schedule's payday. RecentPayroll can be attached
 * after construction.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Payroll.PaySchedule;
using System;

namespace PRIVETEC.Shared.Payroll.Payroll;

public record UpcomingPayroll(BusinessModel Business, PayScheduleDto PaySchedule, CheckPayday Payday)
{
    /// <summary>
    /// A fresh Guid is generated for each instance, so two records with the same business, schedule
    /// and payday still compare unequal.
    /// </summary>
    public Guid Id { get; init; } = Guid.NewGuid();
    public CheckPayroll? RecentPayroll { get; set; }
}
