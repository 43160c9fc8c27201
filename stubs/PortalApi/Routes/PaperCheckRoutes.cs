// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Globalization;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Responses.Payroll;

namespace PortalApi.Routes;

/// <summary>
/// Stand-in for the payroll provider's paper checks (006's PayrollService.PaperChecks, PayrollItemService and
/// ContractorPaymentService): the check number the portal enters is kept on the payroll's item or contractor
/// payment, and a check is a one-page PDF of text (as DocumentRoutes makes) with the worker, the payday, the
/// check number and the net amount the stand-in computed. Payroll/PaperChecks answers a link (as the provider
/// does) to a PDF of all the payroll's items and contractor payments paid by paper check; the link is served
/// here, without sign-in, as the page opens it in a new tab.
/// </summary>
public static class PaperCheckRoutes
{
    public static void Map(WebApplication app)
    {
        var api = app.MapGroup("/api");

        api.MapGet("Payroll/PaperChecks", (string? checkPayrollId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayroll(context, store, checkPayrollId, payroll =>
                !Checks(payroll.Check).Any() ? Answers.BadRequest("This payroll has no workers paid by paper check")
                    : Answers.Ok(new CheckLink { Url = $"{context.Request.Scheme}://{context.Request.Host}/stand-in/paper-checks/{payroll.Check.Id}" })));

        app.MapGet("/stand-in/paper-checks/{checkPayrollId}", (string checkPayrollId, PortalStore store) =>
        {
            lock (store.Gate)
            {
                var payroll = store.Payrolls.Values.SelectMany(p => p.Values).FirstOrDefault(p => p.Check.Id == checkPayrollId);
                if (payroll is null) return Results.NotFound();
                return Results.File(DocumentRoutes.Pdf(Checks(payroll.Check).SelectMany(check => check).ToList()), "application/pdf");
            }
        });

        api.MapGet("PayrollItem/PaperCheck", (string? payrollItemId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                var payroll = payrolls.Values.FirstOrDefault(p => p.Check.Items.Any(i => i.Id == payrollItemId));
                var item = payroll?.Check.Items.First(i => i.Id == payrollItemId);
                return item is null ? Answers.NotFound("The payroll item")
                    : Answers.Ok(new FileData(DocumentRoutes.Pdf(Check(payroll!.Check, item))));
            }));

        api.MapPost("PayrollItem/UpdateCheckNumber", (UpdatePayrollItemCheckNumberRequest request, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                var item = payrolls.Values.SelectMany(p => p.Check.Items).FirstOrDefault(i => i.Id == request?.PayrollItemId);
                if (item is null) return Answers.NotFound("The payroll item");
                item.PaperCheckNumber = request!.CheckNumber;
                return Answers.Ok(new UpdatePayrollItemCheckNumberResponse(item.Payroll!, item.Id!, item.PaperCheckNumber));
            }));

        api.MapGet("ContractorPayment/PaperCheck", (string? contractorPaymentId, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                var payroll = payrolls.Values.FirstOrDefault(p => p.Check.ContractorPayments.Any(c => c.Id == contractorPaymentId));
                var payment = payroll?.Check.ContractorPayments.First(c => c.Id == contractorPaymentId);
                return payment is null ? Answers.NotFound("The contractor payment")
                    : Answers.Ok(new FileData(DocumentRoutes.Pdf(Check(payroll!.Check, payment))));
            }));

        api.MapPost("ContractorPayment/UpdateCheckNumber", (UpdateContractorPaymentCheckNumberRequest request, HttpContext context, PortalStore store) =>
            PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
            {
                var payment = payrolls.Values.SelectMany(p => p.Check.ContractorPayments).FirstOrDefault(c => c.Id == request?.ContractorPaymentId);
                if (payment is null) return Answers.NotFound("The contractor payment");
                payment.PaperCheckNumber = request!.CheckNumber;
                return Answers.Ok(new UpdateContractorPaymentCheckNumberResponse(payment.Payroll!, payment.Id!, payment.PaperCheckNumber));
            }));
    }

    /// <summary>The text of each check the payroll pays by paper: its items first, then its contractor payments.</summary>
    private static IEnumerable<List<string>> Checks(CheckPayroll check) =>
        check.Items.Where(i => i.PaymentMethod == CheckPaymentMethod.Manual)
            .Select(i => Check(check, i))
            .Concat(check.ContractorPayments.Where(c => c.PaymentMethod == CheckPaymentMethod.Manual).Select(c => Check(check, c)));

    /// <summary>An employee's check pays the net pay and reimbursements; a contractor's the amount and reimbursement.</summary>
    private static List<string> Check(CheckPayroll check, CheckPayrollItem item) =>
        Check(check, item.EmployeeDetails?.Name, item.PaperCheckNumber, (item.NetPay ?? 0) + (item.Reimbursements?.Sum(r => r.Amount ?? 0) ?? 0));

    private static List<string> Check(CheckPayroll check, CheckContractorPayment payment) =>
        Check(check, payment.ContractorDetails?.Name, payment.PaperCheckNumber, (payment.Amount ?? 0) + (payment.Reimbursement ?? 0));

    private static List<string> Check(CheckPayroll check, string? payee, string? checkNumber, decimal amount) =>
    [
        $"Check No. {checkNumber ?? "(none)"}",
        $"Date: {check.Payday?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}",
        $"Pay to the order of: {payee}",
        $"Amount: {amount.ToString("$#,##0.00", CultureInfo.InvariantCulture)}",
        $"Pay period: {check.PeriodStart?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)} to {check.PeriodEnd?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}",
        "",
    ];
}
