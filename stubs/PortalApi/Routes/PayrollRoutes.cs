// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;

namespace PortalApi.Routes;

/// <summary>
/// The Payroll controller as 006's PayrollService calls it, for the part that needs no payroll
/// engine: a payroll is created (the portal's PayrollDto with the provider's CheckPayroll beside it, as
/// a draft), read with the business's active workers and earning codes, given its workers (employee
/// and contractor items), listed, changed while a draft,
/// approved (pending, computed by PayrollEngineRoutes) and reopened, copied and deleted. Paper checks
/// need the provider's check printing, which the stand-in has not; that route stays in RecordRoutes and
/// answers 501.
/// </summary>
public static class PayrollRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapPost("Payroll/Add", (AddPayrollRequest request, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) =>
            {
                request.BusinessPId = me.Profile.BusinessPId ?? Guid.Empty;
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The payroll has errors", errors);
                var payroll = NewPayroll(store, me, request.PeriodStart, request.PeriodEnd, request.Deadline, request.Payday,
                    request.ProcessingPeriod, request.Type ?? CheckPayrollType.Regular, request.Frequency, request.OffCycleOptions, request.PaySchedule?.PublicId, request.PaySchedule?.CheckPayScheduleId);
                payroll.Dto.Workplaces = request.Workplaces ?? [];
                payroll.Dto.Departments = request.Departments ?? [];
                payrolls[payroll.Check.Id] = payroll;
                return Answers.Ok(new AddPayrollResponse(payroll.Dto, payroll.Check));
            }));

        // The payroll with the business's workers that can be put on it and its earning codes.
        api.MapGet("Payroll/Get", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            WithPayroll(context, store, checkPayrollId, payroll =>
            {
                payroll.Dto.AvailableEmployees = PayrollEmployees(store, payroll.Dto.BusinessPId).ToList();
                payroll.Dto.AvailableContractors = PayrollContractors(store, payroll.Dto.BusinessPId).ToList();
                payroll.Dto.EarningCodes = Records<EarningCodeDto>(store, payroll.Dto.BusinessPId, "EarningCode").ToList();
                return Answers.Ok(payroll.Dto);
            }));

        api.MapGet("Payroll/GetCheckPayroll", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            WithPayroll(context, store, checkPayrollId, payroll =>
            {
                var business = payroll.Dto.BusinessPId;
                var employees = PayrollEmployees(store, business).ToList();
                var contractors = PayrollContractors(store, business).ToList();
                var earningCodes = Records<EarningCodeDto>(store, business, "EarningCode").ToList();
                return Answers.Ok(new FetchCheckPayrollResponse(payroll.Dto.PublicId, payroll.Check, employees, contractors, earningCodes));
            }));

        api.MapGet("Payroll/GetCheckPayrollStatus", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            WithPayroll(context, store, checkPayrollId, payroll => Answers.Ok(payroll.Check.Status)));
        api.MapGet("Payroll/GetStatus", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            WithPayroll(context, store, checkPayrollId, payroll => Answers.Ok(payroll.Check.Status)));

        api.MapPost("Payroll/GetAllCheckPayrolls", (GetAllPayrollRequest? request, HttpContext context, PortalStore store) => List(request, context, store));
        api.MapPost("Payroll/GetCheckPayrolls", (GetAllPayrollRequest? request, HttpContext context, PortalStore store) => List(request, context, store));

        api.MapPost("Payroll/Update", (UpdatePayrollRequest request, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) =>
            {
                var payroll = payrolls.Values.FirstOrDefault(p => p.Dto.PublicId == request.PublicId);
                if (payroll is null) return Answers.NotFound("The payroll");
                if (payroll.Check.Status != CheckPayrollStatus.Draft) return Answers.BadRequest("Only a draft payroll can be changed");
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The payroll has errors", errors);
                Set(payroll, request.PeriodStart, request.PeriodEnd, request.Deadline, request.Payday, request.ProcessingPeriod,
                    request.Type ?? payroll.Dto.Type, request.Frequency, request.OffCycleOptions, request.PaySchedule?.PublicId, request.PaySchedule?.CheckPayScheduleId);
                return Answers.Ok(new UpdatePayrollResponse
                {
                    PublicId = payroll.Dto.PublicId, PeriodStart = payroll.Dto.PeriodStart, PeriodEnd = payroll.Dto.PeriodEnd,
                    Deadline = payroll.Dto.Deadline, Payday = payroll.Dto.Payday, ProcessingPeriod = payroll.Dto.ProcessingPeriod,
                    Type = payroll.Dto.Type, Frequency = payroll.Dto.Frequency, OffCycleOptions = payroll.Dto.OffCycleOptions,
                });
            }));

        // Approving takes the ApprovePayroll role; the client sends the id in the query (GET) or as the body (POST).
        api.MapGet("Payroll/Approve", (string? checkPayrollId, HttpContext context, PortalStore store) => Approve(checkPayrollId, context, store));
        api.MapPost("Payroll/Approve", ([Microsoft.AspNetCore.Mvc.FromBody] string checkPayrollId, HttpContext context, PortalStore store) => Approve(checkPayrollId, context, store));

        api.MapGet("Payroll/Reopen", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            WithPayroll(context, store, checkPayrollId, payroll =>
            {
                if (payroll.Check.Status != CheckPayrollStatus.Pending) return Answers.BadRequest("Only an approved payroll that has not been processed can be reopened");
                payroll.Check.Status = CheckPayrollStatus.Draft;
                payroll.Check.ApprovedAt = null;
                return Answers.Ok(payroll.Check);
            }));

        api.MapGet("Payroll/Copy", (string? checkPayrollId, HttpContext context, PortalStore store) => Copy(checkPayrollId, context, store));
        api.MapPost("Payroll/Copy", ([Microsoft.AspNetCore.Mvc.FromBody] string checkPayrollId, HttpContext context, PortalStore store) => Copy(checkPayrollId, context, store));

        // A draft payroll's workers (006's EmployeeItemService and ContractorItemService).
        api.MapPost("EmployeeItem/Add", (AddEmployeeItemRequest request, HttpContext context, PortalStore store) =>
            WithDraft(context, store, request?.PayrollPId, (me, payroll) =>
            {
                var employee = PayrollEmployees(store, payroll.Dto.BusinessPId).FirstOrDefault(e => e.EmployeePId == request!.EmployeePId);
                if (employee is null) return Answers.NotFound("The employee");
                if (payroll.Dto.EmployeeItems.Any(i => i.Employee?.EmployeePId == employee.EmployeePId)) return Answers.BadRequest("The employee is already on this payroll");
                var paymentMethod = Records<EmployeeDto>(store, payroll.Dto.BusinessPId, "Employee").First(e => e.PublicId == employee.EmployeePId).PaymentMethod;
                var item = new PayrollEmployeeItemDto { PublicId = Guid.NewGuid(), PayrollPId = payroll.Dto.PublicId, Employee = employee, PaymentMethod = paymentMethod ?? default };
                // The item starts with one payment at the employee's first workplace and default wage, the
                // line the payroll tables show and take hours on.
                var payment = new PayrollEmployeePaymentDto { PublicId = Guid.NewGuid(), EmployeeItemPId = item.PublicId, Workplace = employee.Workplaces.FirstOrDefault() };
                item.LoadWageInformation(payment);
                item.AddEmployeePayment(payment);
                payroll.Dto.EmployeeItems.Add(item);
                return Answers.Ok(item);
            }));
        api.MapPost("EmployeeItem/Update", (UpdateEmployeeItemsRequest request, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) =>
                Replace(payrolls, request?.EmployeeItems ?? [], i => i.PayrollPId, i => i.PublicId, p => p.Dto.EmployeeItems)));
        api.MapDelete("EmployeeItem/Remove", (Guid? employeeItemPId, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) => Remove(payrolls, employeeItemPId, p => p.Dto.EmployeeItems, i => i.PublicId)));
        api.MapGet("EmployeeItem/Remove", (Guid? employeeItemPId, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) => Remove(payrolls, employeeItemPId, p => p.Dto.EmployeeItems, i => i.PublicId)));

        api.MapPost("ContractorItem/Add", (AddContractorItemRequest request, HttpContext context, PortalStore store) =>
            WithDraft(context, store, request?.PayrollPId, (me, payroll) =>
            {
                var contractor = PayrollContractors(store, payroll.Dto.BusinessPId).FirstOrDefault(c => c.ContractorPId == request!.ContractorPId);
                if (contractor is null) return Answers.NotFound("The contractor");
                if (payroll.Dto.ContractorItems.Any(i => i.Contractor?.ContractorPId == contractor.ContractorPId)) return Answers.BadRequest("The contractor is already on this payroll");
                var paymentMethod = Records<ContractorDto>(store, payroll.Dto.BusinessPId, "Contractor").First(c => c.PublicId == contractor.ContractorPId).PaymentMethod;
                var item = new PayrollContractorItemDto
                {
                    PublicId = Guid.NewGuid(), PayrollPId = payroll.Dto.PublicId, Contractor = contractor, Workplace = contractor.Workplaces.FirstOrDefault(),
                    PaymentMethod = paymentMethod ?? default, PayRate = contractor.DefaultPayRate, Frequency = payroll.Dto.Frequency,
                };
                payroll.Dto.ContractorItems.Add(item);
                return Answers.Ok(item);
            }));
        api.MapPost("ContractorItem/Update", (UpdateContractorItemsRequest request, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) =>
                Replace(payrolls, request?.ContractorItems ?? [], i => i.PayrollPId, i => i.PublicId, p => p.Dto.ContractorItems)));
        api.MapDelete("ContractorItem/Remove", (Guid? contractorItemPId, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) => Remove(payrolls, contractorItemPId, p => p.Dto.ContractorItems, i => i.PublicId)));
        api.MapGet("ContractorItem/Remove", (Guid? contractorItemPId, HttpContext context, PortalStore store) =>
            WithPayrolls(context, store, (me, payrolls) => Remove(payrolls, contractorItemPId, p => p.Dto.ContractorItems, i => i.PublicId)));

        api.MapDelete("Payroll/Delete", (Guid? payrollPId, HttpContext context, PortalStore store) => Delete(payrollPId, context, store));
        api.MapGet("Payroll/Delete", (Guid? payrollPId, HttpContext context, PortalStore store) => Delete(payrollPId, context, store));
    }

    /// <summary>The business's active employees as a payroll lists them.</summary>
    internal static IEnumerable<PayrollEmployee> PayrollEmployees(PortalStore store, Guid business) =>
        Records<EmployeeDto>(store, business, "Employee")
            .Where(e => e.Active && e.PublicId is not null)
            .Select(e => new PayrollEmployee(e.PublicId!.Value, e.CheckEmployeeId, $"{e.FirstName} {e.LastName}".Trim(), e.Email, e.Residence,
                e.WageDetails?.PayRate, e.WageDetails?.WagePeriod, e.Department?.PublicId is null ? null : e.Department.ToPayrollDepartment(),
                (e.Workplaces ?? []).Where(w => w.PublicId is not null).Select(w => w.ToPayrollWorkplace()).ToList()));

    /// <summary>The business's contractors as a payroll lists them.</summary>
    internal static IEnumerable<PayrollContractor> PayrollContractors(PortalStore store, Guid business) =>
        Records<ContractorDto>(store, business, "Contractor")
            .Where(c => c.PublicId is not null)
            .Select(c => new PayrollContractor(c.PublicId!.Value, c.CheckContractorId, $"{c.FirstName} {c.LastName}".Trim(), c.BusinessName, c.Email, c.Address,
                c.WageDetails?.PayRate, c.WageDetails?.WagePeriod, c.Department?.PublicId is null ? null : c.Department.ToPayrollDepartment(),
                (c.Workplaces ?? []).Where(w => w.PublicId is not null).Select(w => w.ToPayrollWorkplace()).ToList()));

    /// <summary>
    /// The records RecordRoutes keeps for the business, read as the shared DTO they were sent as (one
    /// that does not read as it is left out).
    /// </summary>
    internal static IEnumerable<T> Records<T>(PortalStore store, Guid business, string collection)
    {
        foreach (var record in store.Collection($"{business}/{collection}").Values)
        {
            T? item;
            try { item = record.Deserialize<T>(Json.Options); }
            catch (JsonException) { continue; }
            if (item is not null) yield return item;
        }
    }

    /// <summary>Replaces each sent item in its draft payroll, answering with the items as stored.</summary>
    private static IResult Replace<T>(Dictionary<string, PayrollRecord> payrolls, List<T> sent, Func<T, Guid> payrollId, Func<T, Guid> id, Func<PayrollRecord, List<T>> items)
    {
        foreach (var item in sent)
        {
            var payroll = payrolls.Values.FirstOrDefault(p => p.Dto.PublicId == payrollId(item));
            if (payroll is null) return Answers.NotFound("The payroll");
            if (payroll.Check.Status != CheckPayrollStatus.Draft) return Answers.BadRequest("Only a draft payroll can be changed");
            var list = items(payroll);
            var index = list.FindIndex(x => id(x) == id(item));
            if (index < 0) return Answers.NotFound("The payroll item");
            list[index] = item;
        }
        return Answers.Ok(sent);
    }

    private static IResult Remove<T>(Dictionary<string, PayrollRecord> payrolls, Guid? itemId, Func<PayrollRecord, List<T>> items, Func<T, Guid> id)
    {
        var payroll = payrolls.Values.FirstOrDefault(p => items(p).Any(x => id(x) == itemId));
        if (payroll is null) return Answers.NotFound("The payroll item");
        if (payroll.Check.Status != CheckPayrollStatus.Draft) return Answers.BadRequest("Only a draft payroll can be changed");
        items(payroll).RemoveAll(x => id(x) == itemId);
        return Answers.Ok();
    }

    internal static IResult WithDraft(HttpContext context, PortalStore store, Guid? payrollPId, Func<UserAccount, PayrollRecord, IResult> answer) =>
        WithPayrolls(context, store, (me, payrolls) =>
        {
            var payroll = payrolls.Values.FirstOrDefault(p => p.Dto.PublicId == payrollPId);
            if (payroll is null) return Answers.NotFound("The payroll");
            return payroll.Check.Status == CheckPayrollStatus.Draft ? answer(me, payroll) : Answers.BadRequest("Only a draft payroll can be changed");
        });

    private static IResult List(GetAllPayrollRequest? request, HttpContext context, PortalStore store) =>
        WithPayrolls(context, store, (me, payrolls) => Answers.Ok(payrolls.Values
            .Select(p => p.Check)
            .Where(c => request?.Type is null || c.Type == request.Type)
            .Where(c => request?.PaydayAfter is null || c.Payday >= request.PaydayAfter)
            .Where(c => request?.PaydayBefore is null || c.Payday <= request.PaydayBefore)
            .Where(c => request?.Managed is null || c.Managed == request.Managed)
            .OrderByDescending(c => c.Payday)
            .ToList()));

    private static IResult Approve(string? checkPayrollId, HttpContext context, PortalStore store) =>
        WithPayroll(context, store, checkPayrollId, payroll =>
        {
            if (SignedInUser.Of(context)!.Profile.Roles?.Contains(AuthRole.ApprovePayroll) != true) return Answers.Forbidden();
            if (payroll.Check.Status != CheckPayrollStatus.Draft) return Answers.BadRequest("Only a draft payroll can be approved");
            if (payroll.Check.ApprovalDeadline is { } deadline && deadline < DateTime.UtcNow) return Answers.BadRequest("The approval deadline for this payroll has passed");
            payroll.Check.Status = CheckPayrollStatus.Pending;
            PayrollEngineRoutes.Compute(store, payroll);
            payroll.Check.ApprovedAt = DateTime.UtcNow;
            return Answers.Ok(payroll.Check);
        });

    private static IResult Copy(string? checkPayrollId, HttpContext context, PortalStore store) =>
        WithPayrolls(context, store, (me, payrolls) =>
        {
            if (checkPayrollId is null || !payrolls.TryGetValue(checkPayrollId, out var source)) return Answers.NotFound("The payroll");
            var copy = NewPayroll(store, me, source.Dto.PeriodStart, source.Dto.PeriodEnd, source.Dto.Deadline, source.Dto.Payday, source.Dto.ProcessingPeriod,
                source.Dto.Type, source.Dto.Frequency, source.Dto.OffCycleOptions, source.Dto.PaySchedulePId, source.Dto.CheckPayScheduleId);
            copy.Dto.Workplaces = [.. source.Dto.Workplaces];
            copy.Dto.Departments = [.. source.Dto.Departments];
            payrolls[copy.Check.Id] = copy;
            return Answers.Ok(new AddPayrollResponse(copy.Dto, copy.Check));
        });

    private static IResult Delete(Guid? payrollPId, HttpContext context, PortalStore store) =>
        WithPayrolls(context, store, (me, payrolls) =>
        {
            var payroll = payrolls.Values.FirstOrDefault(p => p.Dto.PublicId == payrollPId);
            if (payroll is null) return Answers.NotFound("The payroll");
            if (payroll.Check.Status != CheckPayrollStatus.Draft) return Answers.BadRequest("Only a draft payroll can be deleted");
            payrolls.Remove(payroll.Check.Id);
            return Answers.Ok();
        });

    private static PayrollRecord NewPayroll(PortalStore store, UserAccount me, DateOnly? periodStart, DateOnly? periodEnd, DateTimeOffset? deadline, DateOnly? payday,
        CheckProcessingPeriod processingPeriod, CheckPayrollType type, CheckPayFrequency? frequency, PayrollOffCycleOptions? offCycle, Guid? paySchedulePId, string? checkPayScheduleId)
    {
        store.Businesses.TryGetValue(me.Profile.BusinessPId ?? Guid.Empty, out var business);
        var payroll = new PayrollRecord(
            new PayrollDto { PublicId = Guid.NewGuid(), BusinessPId = me.Profile.BusinessPId ?? Guid.Empty, CheckPayrollId = $"pay_{Guid.NewGuid():N}"[..24] },
            new CheckPayroll { Company = business?.CheckCompanyId, Status = CheckPayrollStatus.Draft, Managed = true });
        payroll.Check.Id = payroll.Dto.CheckPayrollId;
        Set(payroll, periodStart, periodEnd, deadline, payday, processingPeriod, type, frequency, offCycle, paySchedulePId, checkPayScheduleId);
        return payroll;
    }

    private static void Set(PayrollRecord payroll, DateOnly? periodStart, DateOnly? periodEnd, DateTimeOffset? deadline, DateOnly? payday,
        CheckProcessingPeriod processingPeriod, CheckPayrollType type, CheckPayFrequency? frequency, PayrollOffCycleOptions? offCycle, Guid? paySchedulePId, string? checkPayScheduleId)
    {
        var dto = payroll.Dto;
        var check = payroll.Check;
        if (periodStart is not null) dto.PeriodStart = periodStart.Value;
        if (periodEnd is not null) dto.PeriodEnd = periodEnd.Value;
        if (deadline is not null) dto.Deadline = deadline.Value;
        // None sent (the off-cycle form sends none): it can be approved until the end of its payday, no later.
        else if (payday is not null) dto.Deadline = new DateTimeOffset(payday.Value.ToDateTime(TimeOnly.MaxValue), TimeSpan.Zero);
        if (payday is not null) dto.Payday = payday.Value;
        dto.ProcessingPeriod = processingPeriod;
        dto.Type = type;
        if (frequency is not null) dto.Frequency = frequency.Value;
        dto.OffCycleOptions = offCycle ?? dto.OffCycleOptions;
        dto.PaySchedulePId = paySchedulePId ?? dto.PaySchedulePId;
        dto.CheckPayScheduleId = checkPayScheduleId ?? dto.CheckPayScheduleId;

        check.PeriodStart = dto.PeriodStart.ToDateTime(TimeOnly.MinValue);
        check.PeriodEnd = dto.PeriodEnd.ToDateTime(TimeOnly.MinValue);
        check.Payday = dto.Payday.ToDateTime(TimeOnly.MinValue);
        check.ApprovalDeadline = dto.Deadline.UtcDateTime;
        check.ProcessingPeriod = dto.ProcessingPeriod;
        check.Type = dto.Type;
        check.PayFrequency = dto.Frequency;
        check.PaySchedule = dto.CheckPayScheduleId;
        check.OffCycleOptions = dto.OffCycleOptions is null ? null : new CheckOffCycleOptions
        {
            ForceSupplementalWithholding = dto.OffCycleOptions.ForceSupplementalWithholdings,
            ApplyBenefits = dto.OffCycleOptions.ApplyBenefits,
            ApplyPostTaxDeductions = dto.OffCycleOptions.ApplyDeductions,
        };
    }

    internal static IResult WithPayrolls(HttpContext context, PortalStore store, Func<UserAccount, Dictionary<string, PayrollRecord>, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
        {
            var key = me.Profile.BusinessPId ?? Guid.Empty;
            if (!store.Payrolls.TryGetValue(key, out var payrolls))
                store.Payrolls[key] = payrolls = new Dictionary<string, PayrollRecord>();
            // The provider pays an approved payroll on its payday (the reports count paid payrolls only).
            foreach (var paid in payrolls.Values.Where(p => p.Check.Status == CheckPayrollStatus.Pending && p.Check.Payday <= DateTime.UtcNow.Date))
            {
                paid.Check.Status = CheckPayrollStatus.Paid;
                paid.Check.Items.ForEach(i => i.Status = CheckPayrollStatus.Paid);
                paid.Check.ContractorPayments.ForEach(c => c.Status = CheckPayrollStatus.Paid);
            }
            return answer(me, payrolls);
        }
    }

    internal static IResult WithPayroll(HttpContext context, PortalStore store, string? checkPayrollId, Func<PayrollRecord, IResult> answer) =>
        WithPayrolls(context, store, (me, payrolls) =>
            checkPayrollId is not null && payrolls.TryGetValue(checkPayrollId, out var payroll) ? answer(payroll) : Answers.NotFound("The payroll"));
}

/// <summary>A payroll as the portal keeps it (PayrollDto) and as the provider keeps it (CheckPayroll).</summary>
public record PayrollRecord(PayrollDto Dto, CheckPayroll Check);
