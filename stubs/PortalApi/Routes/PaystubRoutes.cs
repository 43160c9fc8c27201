// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Globalization;
using System.Text.Json;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models;

namespace PortalApi.Routes;

/// <summary>
/// Stand-in for the payroll provider's paystubs (Employee/Paystubs, Employee/PaystubPdf,
/// Contractor/Paystubs, Contractor/PaystubPdf as 006's EmployeeService and 003's ContractorService call
/// them). A paystub is read from the business's approved payrolls (any that is no longer a draft): the
/// worker's item or contractor payment as PayrollEngineRoutes computed it at approval, with year-to-date
/// sums over the same worker's paystubs of that calendar year up to its payday, on the summary and on each
/// line (an employee's earnings, reimbursements, benefits and deductions); each names the payroll
/// company the stand-in holds. No tax is computed (as in PayrollEngineRoutes), so the tax lists are empty
/// and count as 0. The PDF is a one-page text PDF of the paystub's lines.
/// </summary>
public static class PaystubRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("Employee/Paystubs", (Guid? employeePId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
                EmployeeExists(store, me, employeePId) ? Answers.Ok(EmployeePaystubs(payrolls.Values, employeePId, Company(store, me))) : Answers.NotFound("The employee")));

        api.MapGet("Employee/PaystubPdf", (Guid? employeePId, string? payrollId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                if (!EmployeeExists(store, me, employeePId)) return Answers.NotFound("The employee");
                var stub = EmployeePaystubs(payrolls.Values, employeePId, Company(store, me)).FirstOrDefault(p => p.PayrollId == payrollId);
                if (stub is null) return Answers.NotFound("The paystub");
                var s = stub.Summary;
                var lines = new List<string> { "Paystub", "", $"Employee: {Name(payrolls.Values, payrollId, employeePId)}" };
                lines.AddRange(Dates(stub));
                lines.AddRange(stub.Earnings.Select(e => $"{e.Description ?? e.Type}: {Money(e.Amount)} ({e.Hours?.ToString(CultureInfo.InvariantCulture) ?? "-"} h)"));
                lines.AddRange(stub.Reimbursements.Select(r => $"Reimbursement {r.Description}: {Money(r.Amount)}"));
                lines.AddRange(stub.EmployeeBenefits.Select(b => $"Benefit {b.Description ?? b.Type?.ToString()}: {Money(b.Amount)}"));
                lines.AddRange(stub.Deductions.Select(d => $"Deduction {d.Description ?? d.Type?.ToString()}: {Money(d.Amount)}"));
                lines.Add("");
                lines.Add($"Gross pay: {Money(s.Earnings)}   YTD {Money(s.EarningsYTD)}");
                lines.Add($"Employee taxes: {Money(s.EmployeeTaxes)} (not computed by the stand-in)");
                lines.Add($"Net pay: {Money(s.NetPay)}   YTD {Money(s.NetPayYTD)}");
                return Answers.Ok(new FileData(DocumentRoutes.Pdf(lines)));
            }));

        api.MapGet("Contractor/Paystubs", (Guid? contractorPId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
                ContractorExists(store, me, contractorPId) ? Answers.Ok(ContractorPaystubs(payrolls.Values, contractorPId, Company(store, me))) : Answers.NotFound("The contractor")));

        api.MapGet("Contractor/PaystubPdf", (Guid? contractorPId, string? payrollId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                if (!ContractorExists(store, me, contractorPId)) return Answers.NotFound("The contractor");
                var stub = ContractorPaystubs(payrolls.Values, contractorPId, Company(store, me)).FirstOrDefault(p => p.PayrollId == payrollId);
                if (stub is null) return Answers.NotFound("The paystub");
                var name = payrolls.Values.Where(p => p.Check.Id == payrollId).SelectMany(p => p.Check.ContractorPayments)
                    .FirstOrDefault(c => c.ContractorDetails?.PublicId == contractorPId)?.ContractorDetails?.Name;
                var lines = new List<string> { "Contractor payment", "", $"Contractor: {name}" };
                lines.AddRange(Dates(stub));
                lines.Add($"Amount: {Money(stub.Amount)}   YTD {Money(stub.AmountYTD)}");
                lines.Add($"Reimbursement: {Money(stub.Reimbursement)}   YTD {Money(stub.ReimbursementYTD)}");
                lines.Add($"Net pay: {Money(stub.NetPay)}   YTD {Money(stub.NetPayYTD)}");
                return Answers.Ok(new FileData(DocumentRoutes.Pdf(lines)));
            }));
    }

    /// <summary>The employee's paystubs, newest payday first.</summary>
    private static List<CheckEmployeePaystub> EmployeePaystubs(IEnumerable<PayrollRecord> payrolls, Guid? employeePId, CheckCompany company)
    {
        var stubs = new List<CheckEmployeePaystub>();
        foreach (var payroll in Approved(payrolls))
        {
            var item = payroll.Check.Items.FirstOrDefault(i => i.EmployeeDetails?.PublicId == employeePId);
            if (item is null) continue;
            var earlier = stubs.Where(s => s.Payday.Year == payroll.Check.Payday!.Value.Year).ToList();
            var earnings = item.Earnings.Select(e => new CheckEmployeePaystub.PaystubEarning
            {
                Type = e.Type is null ? null : JsonSerializer.Serialize(e.Type, Json.Options).Trim('"'), EarningCode = e.EarningCode,
                Amount = e.Amount, Hours = (double?)e.Hours, Description = e.Description, Rate = e.PayRate,
            }).ToList();
            var benefits = (item.Benefits ?? []).Select(b => new CheckEmployeePaystub.PaystubBenefit { Type = b.Type, Amount = b.EmployeeContribution, Description = b.Description }).ToList();
            var stub = new CheckEmployeePaystub
            {
                PayrollId = payroll.Check.Id, Payday = payroll.Check.Payday!.Value, Company = company,
                PeriodStart = payroll.Check.PeriodStart ?? default, PeriodEnd = payroll.Check.PeriodEnd ?? default,
                Earnings = earnings,
                Reimbursements = (item.Reimbursements ?? []).Select(r => new CheckEmployeePaystub.PaystubReimbursement { Code = r.Code, Amount = r.Amount, Description = r.Description }).ToList(),
                EmployeeBenefits = benefits,
                CompanyBenefits = (item.Benefits ?? []).Select(b => new CheckEmployeePaystub.PaystubBenefit { Type = b.Type, Amount = b.CompanyContribution, Description = b.Description }).ToList(),
                Deductions = (item.Deductions ?? []).Select(d => new CheckEmployeePaystub.PaystubDeduction { Type = d.Type, Amount = d.Amount, Description = d.Description }).ToList(),
                TotalHours = (double)item.Earnings.Sum(e => e.Hours ?? 0),
            };
            var s = stub.Summary = new CheckEmployeePaystub.PaystubSummary
            {
                Earnings = earnings.Sum(e => e.Amount ?? 0),
                Reimbursements = stub.Reimbursements.Sum(r => r.Amount ?? 0),
                EmployeeTaxes = 0, CompanyTaxes = 0,
                EmployeeBenefit = benefits.Sum(b => b.Amount ?? 0),
                CompanyBenefit = stub.CompanyBenefits.Sum(b => b.Amount ?? 0),
                Deduction = stub.Deductions.Sum(d => d.Amount ?? 0),
                NetPay = item.NetPay,
            };
            s.EarningsYTD = s.Earnings + earlier.Sum(p => p.Summary.Earnings ?? 0);
            s.ReimbursementsYTD = s.Reimbursements + earlier.Sum(p => p.Summary.Reimbursements ?? 0);
            s.EmployeeTaxesYTD = 0;
            s.CompanyTaxesYTD = 0;
            s.EmployeeBenefitYTD = s.EmployeeBenefit + earlier.Sum(p => p.Summary.EmployeeBenefit ?? 0);
            s.CompanyBenefitYTD = s.CompanyBenefit + earlier.Sum(p => p.Summary.CompanyBenefit ?? 0);
            s.DeductionYTD = s.Deduction + earlier.Sum(p => p.Summary.Deduction ?? 0);
            s.NetPayYTD = (s.NetPay ?? 0) + earlier.Sum(p => p.Summary.NetPay ?? 0);
            // A line's YTD adds the same line (same type, or a reimbursement's code, and description) on the year's earlier paystubs.
            foreach (var e in earnings)
            {
                var same = earlier.SelectMany(p => p.Earnings).Where(x => x.Type == e.Type && x.Description == e.Description).ToList();
                (e.AmountYTD, e.HoursYTD) = ((e.Amount ?? 0) + same.Sum(x => x.Amount ?? 0), (e.Hours ?? 0) + same.Sum(x => x.Hours ?? 0));
            }
            foreach (var r in stub.Reimbursements) r.AmountYTD = (r.Amount ?? 0) + earlier.SelectMany(p => p.Reimbursements).Where(x => x.Code == r.Code && x.Description == r.Description).Sum(x => x.Amount ?? 0);
            foreach (var b in benefits) b.AmountYTD = (b.Amount ?? 0) + earlier.SelectMany(p => p.EmployeeBenefits).Where(x => x.Type == b.Type && x.Description == b.Description).Sum(x => x.Amount ?? 0);
            foreach (var b in stub.CompanyBenefits) b.AmountYTD = (b.Amount ?? 0) + earlier.SelectMany(p => p.CompanyBenefits).Where(x => x.Type == b.Type && x.Description == b.Description).Sum(x => x.Amount ?? 0);
            foreach (var d in stub.Deductions) d.AmountYTD = (d.Amount ?? 0) + earlier.SelectMany(p => p.Deductions).Where(x => x.Type == d.Type && x.Description == d.Description).Sum(x => x.Amount ?? 0);
            stubs.Add(stub);
        }
        stubs.Reverse();
        return stubs;
    }

    /// <summary>The contractor's paystubs (one per payment), newest payday first.</summary>
    private static List<CheckContractorPaystub> ContractorPaystubs(IEnumerable<PayrollRecord> payrolls, Guid? contractorPId, CheckCompany company)
    {
        var stubs = new List<CheckContractorPaystub>();
        foreach (var payroll in Approved(payrolls))
        {
            var payment = payroll.Check.ContractorPayments.FirstOrDefault(c => c.ContractorDetails?.PublicId == contractorPId);
            if (payment is null) continue;
            var earlier = stubs.Where(s => s.Payday.Year == payroll.Check.Payday!.Value.Year).ToList();
            stubs.Add(new CheckContractorPaystub
            {
                PayrollId = payroll.Check.Id, Payday = payroll.Check.Payday!.Value, Company = company,
                PeriodStart = payroll.Check.PeriodStart ?? default, PeriodEnd = payroll.Check.PeriodEnd ?? default,
                Amount = payment.Amount ?? 0, AmountYTD = (payment.Amount ?? 0) + earlier.Sum(p => p.Amount ?? 0),
                Reimbursement = payment.Reimbursement ?? 0, ReimbursementYTD = (payment.Reimbursement ?? 0) + earlier.Sum(p => p.Reimbursement ?? 0),
                // A contractor has nothing withheld: the net pay is the amount.
                NetPay = payment.Amount ?? 0, NetPayYTD = (payment.Amount ?? 0) + earlier.Sum(p => p.NetPay ?? 0),
            });
        }
        stubs.Reverse();
        return stubs;
    }

    /// <summary>The payrolls that are no longer drafts, oldest payday first.</summary>
    private static IEnumerable<PayrollRecord> Approved(IEnumerable<PayrollRecord> payrolls) =>
        payrolls.Where(p => p.Check.Status != CheckPayrollStatus.Draft && p.Check.Payday is not null).OrderBy(p => p.Check.Payday);

    /// <summary>The payroll company the stand-in holds for the business, which each paystub names.</summary>
    private static CheckCompany Company(PortalStore store, UserAccount me) =>
        PayrollRoutes.Records<CheckCompany>(store, me.Profile.BusinessPId ?? Guid.Empty, "Company").FirstOrDefault() ?? new();

    private static bool EmployeeExists(PortalStore store, UserAccount me, Guid? employeePId) =>
        PayrollRoutes.Records<EmployeeDto>(store, me.Profile.BusinessPId ?? Guid.Empty, "Employee").Any(e => e.PublicId == employeePId);

    private static bool ContractorExists(PortalStore store, UserAccount me, Guid? contractorPId) =>
        PayrollRoutes.Records<ContractorDto>(store, me.Profile.BusinessPId ?? Guid.Empty, "Contractor").Any(c => c.PublicId == contractorPId);

    private static string? Name(IEnumerable<PayrollRecord> payrolls, string? payrollId, Guid? employeePId) =>
        payrolls.Where(p => p.Check.Id == payrollId).SelectMany(p => p.Check.Items).FirstOrDefault(i => i.EmployeeDetails?.PublicId == employeePId)?.EmployeeDetails?.Name;

    private static IEnumerable<string> Dates(CheckPaystub stub) =>
    [
        $"Payday: {stub.Payday.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}",
        $"Period: {stub.PeriodStart.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)} to {stub.PeriodEnd.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}",
        "",
    ];

    private static string Money(decimal? amount) => (amount ?? 0).ToString("$#,##0.00", CultureInfo.InvariantCulture);
}
