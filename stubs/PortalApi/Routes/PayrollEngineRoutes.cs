// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json;
using System.Text.Json.Nodes;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Reports.Responses;
using PRIVETEC.Shared.Requests.Payroll;

namespace PortalApi.Routes;

/// <summary>
/// Stand-in for the part of the payroll provider (Check) that computes: a payroll's items, contractor
/// payments and totals (Payroll/Preview, and again when it is approved), the payroll reports, and the company's onboarding and implementation status.
///
/// The provider's tax engine is not rebuilt: no tax is computed (every item's taxes are empty and count
/// as 0). Gross pay is what the portal's own conversion (ToCheckPayrollItem, ToCheckContractorPayment)
/// makes of the hours, rates and amounts entered; an employee's benefits take their per-period employee
/// and company amounts, the post-tax deductions their amount (or percent of gross, capped by a child
/// support order's max percent); net = gross - employee benefits - deductions - taxes (0).
///
/// The provider's onboarding component (a stand-in in the browser, stubs/BrowserSdks/check-onboard.js)
/// posts to the link it was opened with when the user presses Done; that marks the link's onboarding
/// steps done. The company's onboard status is completed once bank account, tax setup and filing
/// authorization are done; its implementation needs attention until the business has completed the
/// portal's onboarding steps, and is live after that (the provider's review team is not stood in for).
/// </summary>
public static class PayrollEngineRoutes
{
    /// <summary>The company onboarding steps the provider lists, and the links that complete them.</summary>
    private static readonly string[] CompanySteps = ["bank_account", "setup_parameters", "filing_authorization"];

    private static readonly Dictionary<string, string[]> StepsOfLink = new(StringComparer.OrdinalIgnoreCase)
    {
        ["GetCompanyOnboardLink"] = CompanySteps,
        ["GetBankAccountSetupLink"] = ["bank_account"], ["GetCompanyBankAccountSetupLink"] = ["bank_account"],
        ["GetCompanyTaxSetupLink"] = ["setup_parameters"],
        ["GetFilingAuthorizationLink"] = ["filing_authorization"], ["GetCompanyFilingAuthorizationLink"] = ["filing_authorization"],
    };

    public static void Map(WebApplication app)
    {
        var api = app.MapGroup("/api");

        api.MapGet("Company/Get", (HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
            {
                var business = me.Profile.BusinessPId ?? Guid.Empty;
                var company = store.Collection($"{business}/Company").Values.FirstOrDefault();
                if (company is null) return Answers.Ok<JsonObject?>(null);
                var done = store.Collection($"{business}/OnboardStep").Keys;
                var remaining = CompanySteps.Where(s => !done.Contains(s)).ToList();
                company["onboard"] = JsonSerializer.SerializeToNode(new PRIVETEC.Shared.DTOs.Check.Onboard.CheckOnboard
                {
                    Status = remaining.Count == 0 ? CheckOnboardStatus.Completed : CheckOnboardStatus.Blocking,
                    RemainingSteps = remaining, BlockingSteps = remaining,
                }, Json.Options);
                store.Businesses.TryGetValue(business, out var model);
                var live = model?.CheckOnboardingStep == PRIVETEC.Shared.Enums.CheckOnboardingStep.Completed;
                company["implementation"] = JsonSerializer.SerializeToNode(new PRIVETEC.Shared.DTOs.Check.Company.CheckCompany.CheckImplementation
                {
                    Status = live ? CheckImplementationStatus.Completed : CheckImplementationStatus.NeedsAttention,
                    RemainingSteps = new() { KYB = new() { Status = remaining.Count == 0 ? CheckKYBStatus.TwoDayApproved : CheckKYBStatus.NotInitiated } },
                }, Json.Options);
                return Answers.Ok(company);
            }
        });

        // The browser's onboarding component stand-in posts here when the user presses Done.
        app.MapPost("/stand-in/component/{controller}/{action}/{subject}", (string controller, string action, string subject, PortalStore store) =>
        {
            lock (store.Gate)
            {
                // A worker's onboarding link names the worker: their steps (WorkerRoutes) are done.
                if (WorkerRoutes.EmployerOf(store, subject) is { } employer)
                    store.Collection($"{employer}/OnboardStep")[subject] = new JsonObject { ["worker"] = subject, ["doneUTC"] = DateTime.UtcNow };
                if (!Guid.TryParse(subject, out var business) || !store.Businesses.ContainsKey(business))
                    return Answers.Ok();
                foreach (var step in StepsOfLink.GetValueOrDefault(action) ?? [])
                    store.Collection($"{business}/OnboardStep")[step] = new JsonObject { ["step"] = step, ["doneUTC"] = DateTime.UtcNow };
                return Answers.Ok();
            }
        });

        api.MapGet("Payroll/Preview", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayroll(context, store, checkPayrollId, payroll =>
            {
                var business = payroll.Dto.BusinessPId;
                if (payroll.Check.Status == CheckPayrollStatus.Draft) Compute(store, payroll);
                return Answers.Ok(new FetchCheckPayrollResponse(payroll.Dto.PublicId, payroll.Check,
                    PayrollRoutes.PayrollEmployees(store, business).ToList(), PayrollRoutes.PayrollContractors(store, business).ToList(),
                    PayrollRoutes.Records<EarningCodeDto>(store, business, "EarningCode").ToList()));
            }));

        // A draft payroll's earnings lines and reimbursements (006's EmployeePaymentService, EmployeeReimbursementService).
        api.MapPost("EmployeePayment/Add", (AddEmployeePaymentRequest request, HttpContext context, PortalStore store) =>
            WithItem(context, store, request?.EmployeeItemPId, item =>
            {
                var payment = new PayrollEmployeePaymentDto { PublicId = Guid.NewGuid(), EmployeeItemPId = item.PublicId, Workplace = item.Employee?.Workplaces.FirstOrDefault() };
                if (item.Employee is not null) item.LoadWageInformation(payment);
                item.AddEmployeePayment(payment);
                return Answers.Ok(payment);
            }));
        foreach (var verb in new[] { "GET", "DELETE" })
            api.MapMethods("EmployeePayment/Remove", [verb], (Guid? employeePaymentPId, HttpContext context, PortalStore store) =>
                WithItem(context, store, null, item => { item.RemoveEmployeePayment(employeePaymentPId ?? Guid.Empty); return Answers.Ok(); },
                    item => item.Payments.Any(p => p.PublicId == employeePaymentPId)));
        foreach (var path in new[] { "EmployeeReimbursement/Add", "Reimbursement/Add" })
            api.MapPost(path, (AddEmployeeReimbursementRequest request, HttpContext context, PortalStore store) =>
                WithItem(context, store, request?.EmployeeItemPId, item =>
                {
                    var reimbursement = new PayrollEmployeeReimbursementDto { PublicId = Guid.NewGuid(), EmployeeItemPId = item.PublicId };
                    item.AddEmployeeReimbursement(reimbursement);
                    return Answers.Ok(reimbursement);
                }));
        foreach (var (path, verb) in new[] { ("EmployeeReimbursement/Remove", "GET"), ("Reimbursement/Remove", "DELETE") })
            api.MapMethods(path, [verb], (Guid? reimbursementPId, Guid? employeeReimbursementPId, HttpContext context, PortalStore store) =>
            {
                var id = reimbursementPId ?? employeeReimbursementPId;
                return WithItem(context, store, null, item => { item.RemoveEmployeeReimbursement(id ?? Guid.Empty); return Answers.Ok(); },
                    item => item.Reimbursements.Any(r => r.PublicId == id));
            });

        // Reports read the business's payrolls that are no longer drafts.
        api.MapPost("PayrollReport/Payrolls", (GetAllPayrollRequest? request, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) => Answers.Ok(payrolls.Values
                .Where(p => p.Check.Status != CheckPayrollStatus.Draft)
                .Select(p => p.Check)
                .Where(c => request?.Type is null || c.Type == request.Type)
                .Where(c => request?.PaydayAfter is null || c.Payday >= request.PaydayAfter)
                .Where(c => request?.PaydayBefore is null || c.Payday <= request.PaydayBefore)
                .OrderBy(c => c.Payday)
                .ToList())));

        api.MapGet("PayrollReport/EmployeeEarnings", (Guid? employeePId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                var employee = PayrollRoutes.Records<EmployeeDto>(store, me.Profile.BusinessPId ?? Guid.Empty, "Employee").FirstOrDefault(e => e.PublicId == employeePId);
                if (employee is null) return Answers.NotFound("The employee");
                return Answers.Ok(new EmployeeEarningsReportResponse(payrolls.Values
                    .Where(p => p.Check.Status != CheckPayrollStatus.Draft)
                    .OrderBy(p => p.Check.Payday)
                    .SelectMany(p => p.Check.Items.Where(i => i.EmployeeId == employee.CheckEmployeeId))
                    .ToList()));
            }));
    }

    /// <summary>
    /// Works out the payroll's items, contractor payments and totals from its entries and the
    /// business's employee benefits and deductions, as the provider would (without taxes).
    /// </summary>
    public static void Compute(PortalStore store, PayrollRecord payroll)
    {
        var business = payroll.Dto.BusinessPId;
        var benefits = PayrollRoutes.Records<CheckBenefit>(store, business, "EmployeeBenefit").ToList();
        var deductions = PayrollRoutes.Records<CheckDeduction>(store, business, "EmployeeDeduction").ToList();
        var check = payroll.Check;
        var payday = check.Payday ?? DateTime.UtcNow.Date;
        bool Effective(DateTime? start, DateTime? end) => (start is null || start <= payday) && (end is null || end >= payday);
        var offCycle = check.Type == CheckPayrollType.OffCycle ? check.OffCycleOptions : null;

        check.Items = payroll.Dto.EmployeeItems.Where(i => i.Employee is not null).Select(entry =>
        {
            var item = entry.ToCheckPayrollItem(check.Id);
            item.Id = $"itm_{entry.PublicId:N}"[..24];
            item.EmployeeDetails = new CheckPayrollItem.Employee(entry.Employee!.EmployeePId, entry.Employee.Name, entry.Employee.Email ?? string.Empty);
            item.Status = check.Status;
            var gross = item.Earnings.Sum(e => e.Amount ?? 0);
            item.Benefits = offCycle?.ApplyBenefits == false ? [] : benefits
                .Where(b => b.Employee == entry.Employee!.CheckEmployeeId && Effective(b.EffectiveStart, b.EffectiveEnd))
                .Select(b => new CheckPayrollItemBenefit
                {
                    Id = b.Id, Description = b.Description, Type = b.BenefitTypeSerialized,
                    EmployeeContribution = b.EmployeePeriodAmount ?? b.EmployeeContributionAmount ?? Percent(gross, b.EmployeeContributionPercent),
                    CompanyContribution = b.CompanyPeriodAmount ?? b.CompanyContributionAmount ?? Percent(gross, b.CompanyContributionPercent),
                }).ToList();
            item.Deductions = offCycle?.ApplyPostTaxDeductions == false ? [] : deductions
                .Where(d => d.Employee == entry.Employee!.CheckEmployeeId && Effective(d.EffectiveStart, d.EffectiveEnd))
                .Select(d => new CheckPayrollItemDeduction
                {
                    Id = d.Id, Type = d.SerializedType, Managed = d.Managed ?? false, Description = d.Description,
                    Amount = d.ChildSupport is { } order
                        ? Math.Min(order.Amount ?? 0, Percent(gross, order.MaxPercent) ?? decimal.MaxValue)
                        : d.Miscellaneous?.Amount ?? Percent(gross, d.Miscellaneous?.Percent) ?? 0,
                }).ToList();
            item.Taxes = [];
            item.NetPay = gross - item.Benefits.Sum(b => b.EmployeeContribution ?? 0) - item.Deductions.Sum(d => d.Amount ?? 0);
            return item;
        }).ToList();

        check.ContractorPayments = payroll.Dto.ContractorItems.Where(i => i.Contractor is not null).Select(entry =>
        {
            var payment = entry.ToCheckContractorPayment(check.Id);
            payment.Id = $"ctp_{entry.PublicId:N}"[..24];
            payment.ContractorDetails = new CheckContractorPayment.Contractor(entry.Contractor.ContractorPId, entry.Contractor.Name, entry.Contractor.Email ?? string.Empty);
            payment.WorkplaceId = entry.Workplace?.CheckWorkplaceId;
            payment.Status = check.Status;
            return payment;
        }).ToList();

        check.Totals = Totals(check);
    }

    /// <summary>The payroll's totals, summed from its items and contractor payments.</summary>
    public static CheckTotals Totals(CheckPayroll check)
    {
        var totals = new CheckTotals
        {
            EmployeeGross = check.Items.Sum(i => i.Earnings?.Sum(e => e.Amount ?? 0) ?? 0),
            EmployeeReimbursements = check.Items.Sum(i => i.Reimbursements?.Sum(r => r.Amount ?? 0) ?? 0),
            EmployeeTaxes = check.Items.Sum(i => i.Taxes?.Where(t => t.Payer == CheckTaxPayer.Employee).Sum(t => t.Amount) ?? 0),
            EmployeeBenefits = check.Items.Sum(i => i.Benefits?.Sum(b => b.EmployeeContribution ?? 0) ?? 0),
            PostTaxDeductions = check.Items.Sum(i => i.Deductions?.Sum(d => d.Amount ?? 0) ?? 0),
            CompanyTaxes = check.Items.Sum(i => i.Taxes?.Where(t => t.Payer == CheckTaxPayer.Company).Sum(t => t.Amount) ?? 0),
            CompanyBenefits = check.Items.Sum(i => i.Benefits?.Sum(b => b.CompanyContribution ?? 0) ?? 0),
            ContractorGross = check.ContractorPayments.Sum(p => p.Amount ?? 0),
            ContractorReimbursements = check.ContractorPayments.Sum(p => p.Reimbursement ?? 0),
        };
        totals.EmployeeNet = totals.EmployeeGross - totals.EmployeeTaxes - totals.EmployeeBenefits - totals.PostTaxDeductions;
        totals.ContractorNet = totals.ContractorGross;
        // Liability is all the payroll costs the company; the cash withdrawn leaves out what it pays itself: paper
        // checks, benefits (no benefit is managed by the provider here) and unmanaged deductions.
        totals.Liability = totals.EmployeeNet + totals.EmployeeReimbursements + totals.ContractorNet + totals.ContractorReimbursements
            + totals.EmployeeTaxes + totals.CompanyTaxes + totals.EmployeeBenefits + totals.CompanyBenefits + totals.PostTaxDeductions;
        totals.CashRequirement = totals.Liability - totals.EmployeeBenefits - totals.CompanyBenefits
            - check.Items.Sum(i => i.Deductions?.Where(d => !d.Managed).Sum(d => d.Amount ?? 0) ?? 0)
            - check.Items.Where(i => i.PaymentMethod == CheckPaymentMethod.Manual).Sum(i => (i.NetPay ?? 0) + (i.Reimbursements?.Sum(r => r.Amount ?? 0) ?? 0))
            - check.ContractorPayments.Where(p => p.PaymentMethod == CheckPaymentMethod.Manual).Sum(p => (p.Amount ?? 0) + (p.Reimbursement ?? 0));
        return totals;
    }

    private static decimal? Percent(decimal gross, double? percent) =>
        percent is null ? null : Math.Round(gross * (decimal)percent.Value / 100m, 2);

    /// <summary>Runs the answer with the draft payroll employee item that has the id, or that matches.</summary>
    private static IResult WithItem(HttpContext context, PortalStore store, Guid? itemPId, Func<PayrollEmployeeItemDto, IResult> answer, Func<PayrollEmployeeItemDto, bool>? matches = null) =>
        PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
        {
            var payroll = payrolls.Values.FirstOrDefault(p => p.Dto.EmployeeItems.Any(i => matches?.Invoke(i) ?? i.PublicId == itemPId));
            if (payroll is null) return Answers.NotFound("The payroll item");
            if (payroll.Check.Status != CheckPayrollStatus.Draft) return Answers.BadRequest("Only a draft payroll can be changed");
            return answer(payroll.Dto.EmployeeItems.First(i => matches?.Invoke(i) ?? i.PublicId == itemPId));
        });
}
