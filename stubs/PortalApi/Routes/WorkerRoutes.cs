// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json;
using System.Text.Json.Nodes;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;

namespace PortalApi.Routes;

/// <summary>
/// The payroll provider's side of the workers, and the paystubs portal they sign in to, answered from
/// what the stand-in holds.
///
/// Details: the employee or contractor as the provider keeps it (CheckEmployee, CheckContractor), made
/// from the worker the portal sent, with its onboard status. The worker fills in what the provider needs
/// from them (an employee's SSN and withholdings, a contractor's SSN or, for a business, EIN, and a bank
/// account for direct deposit) in the provider's onboarding component opened from the worker's
/// onboarding link, whose Done (PayrollEngineRoutes) marks those steps done. The payment method step is
/// done by a manual payment method too; until it is done it blocks payroll, the other steps need attention.
///
/// Paystubs portal: the portal where workers read their paystubs is another program. The workers who
/// have an account there are put in as records `PaystubsUser` ({checkId}: the worker's provider id);
/// CheckPaystubsAccount and CheckForUser answer from them. A registration link is mailed to the worker's
/// address through the Outbox.
/// </summary>
public static class WorkerRoutes
{
    public static void Map(WebApplication app)
    {
        var api = app.MapGroup("/api");
        api.MapPost("PaystubsAccount/CheckPaystubsAccount", (CheckPaystubsAccountRequest request, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(new CheckPaystubsAccountResponse(HasAccount(store, business, request.CheckId)))));
        api.MapGet("PaystubsUser/CheckForUser", (string? checkId, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(HasAccount(store, business, checkId))));
        api.MapPost("PaystubsAccount/EmployeeRegistrationLink", (PaystubsAccountEmployeeRegistrationLinkRequest request, HttpContext context, PortalStore store) =>
            SendRegistrationLink(context, store, "Employee", request.EmployeePId));
        api.MapPost("PaystubsAccount/ContractorRegistrationLink", (PaystubsAccountContractorRegistrationLinkRequest request, HttpContext context, PortalStore store) =>
            SendRegistrationLink(context, store, "Contractor", request.ContractorPId));

        app.MapGet("/stand-in/paystubs-portal/register/{checkId}", (string checkId) =>
            Results.Text($"Stand-in for the paystubs portal's registration of {checkId} (that portal is another program).", "text/plain"));
    }

    /// <summary>An Employee or Contractor record with its provider details filled in (other records as they are).</summary>
    internal static JsonObject WithDetails(PortalStore store, string business, string? collection, JsonObject record)
    {
        if (collection is not ("Employee" or "Contractor")) return record;
        var company = store.Collection($"{business}/Company").Values.FirstOrDefault()?["id"]?.ToString();
        var onboarded = store.Collection($"{business}/OnboardStep").ContainsKey(record["publicId"]?.ToString() ?? "");
        if (collection == "Employee")
        {
            var employee = record.Deserialize<EmployeeDto>(Json.Options)!;
            record["details"] = JsonSerializer.SerializeToNode(
                new CheckEmployee(employee, company!) { Onboard = Onboard(onboarded, employee.PaymentMethod, "ssn", "withholdings") }, Json.Options);
            return record;
        }
        var contractor = record.Deserialize<ContractorDto>(Json.Options)!;
        record["details"] = JsonSerializer.SerializeToNode(new CheckContractor
        {
            Id = contractor.CheckContractorId, Company = company, Type = contractor.Type, PaymentMethod = contractor.PaymentMethod,
            StartDate = contractor.StartDate, DOB = contractor.DateOfBirth, Active = contractor.Active,
            FirstName = contractor.FirstName, MiddleName = contractor.MiddleName, LastName = contractor.LastName,
            BusinessName = contractor.BusinessName, Email = contractor.Email, Address = new(contractor.Address),
            Onboard = Onboard(onboarded, contractor.PaymentMethod, contractor.Type == CheckContractorType.Business ? "ein" : "ssn"),
        }, Json.Options);
        return record;
    }

    /// <summary>The business that holds the worker with this publicId, if any.</summary>
    internal static Guid? EmployerOf(PortalStore store, string workerPId) =>
        store.Businesses.Keys.Cast<Guid?>().FirstOrDefault(b =>
            store.Collection($"{b}/Employee").ContainsKey(workerPId) || store.Collection($"{b}/Contractor").ContainsKey(workerPId));

    private static CheckOnboard Onboard(bool onboarded, CheckPaymentMethod? paymentMethod, params string[] workerSteps)
    {
        var remaining = onboarded ? [] : workerSteps.ToList();
        List<string> blocking = onboarded || paymentMethod == CheckPaymentMethod.Manual ? [] : ["payment_method"];
        remaining.AddRange(blocking);
        return new CheckOnboard
        {
            Status = blocking.Count > 0 ? CheckOnboardStatus.Blocking : remaining.Count > 0 ? CheckOnboardStatus.NeedsAttention : CheckOnboardStatus.Completed,
            BlockingSteps = blocking, RemainingSteps = remaining,
        };
    }

    private static bool HasAccount(PortalStore store, Guid business, string? checkId) =>
        !string.IsNullOrWhiteSpace(checkId) && store.Collection($"{business}/PaystubsUser").Values.Any(u => u["checkId"]?.ToString() == checkId);

    private static IResult SendRegistrationLink(HttpContext context, PortalStore store, string collection, Guid? workerPId) =>
        WithBusiness(context, store, business =>
        {
            var what = $"The {collection.ToLowerInvariant()}";
            if (workerPId is null || !store.Collection($"{business}/{collection}").TryGetValue(workerPId.Value.ToString(), out var worker)) return Answers.NotFound(what);
            var email = worker["email"]?.ToString();
            if (string.IsNullOrWhiteSpace(email)) return Answers.BadRequest($"{what} has no email");
            var checkId = worker[collection == "Employee" ? "checkEmployeeId" : "checkContractorId"]?.ToString();
            context.RequestServices.GetRequiredService<Outbox>().Send(email, "Create your paystubs account",
                $"{context.Request.Scheme}://{context.Request.Host}/stand-in/paystubs-portal/register/{Uri.EscapeDataString(checkId ?? "")}");
            return Answers.Ok();
        });

    private static IResult WithBusiness(HttpContext context, PortalStore store, Func<Guid, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
            return answer(me.Profile.BusinessPId ?? Guid.Empty);
    }
}
