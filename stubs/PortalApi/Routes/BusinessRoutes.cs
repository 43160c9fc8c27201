// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Models.General;

namespace PortalApi.Routes;

/// <summary>
/// The Business controller as 003's BusinessService calls it: the signed-in user's business (the token
/// names it; the businessPId the client may hold is not sent).
/// </summary>
public static class BusinessRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("Business/Get", (HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(business)));

        // The business portal's user sees one business: theirs, when it passes the filter.
        api.MapPost("Business/GetAll", (BusinessFilter? filter, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(new[] { business }
                .Where(b => filter?.Status is null || b.Status == filter.Status)
                .Where(b => filter?.CheckOnboardingStep is null || b.CheckOnboardingStep == filter.CheckOnboardingStep)
                .Where(b => filter?.CreatedAfterDateUtc is null || b.DateCreatedUTC >= filter.CreatedAfterDateUtc)
                .Where(b => filter?.CreatedBeforeDateUtc is null || b.DateCreatedUTC <= filter.CreatedBeforeDateUtc)
                .ToList())));

        // Businesses are added under a corporation or accountant, which the business portal's users are not.
        api.MapPost("Business/Add", (HttpContext context) =>
            SignedInUser.Of(context) is null ? Answers.Unauthorized() : Answers.Forbidden());

        api.MapPost("Business/Update", (BusinessModel request, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business =>
            {
                if (request is null || request.PublicId != business.PublicId)
                    return Answers.BadRequest("This is not your business");
                var errors = Checks.Annotations(request);
                if (errors.Count > 0) return Answers.BadRequest("The business has errors", errors);
                store.Businesses[business.PublicId!.Value] = request;
                return Answers.Ok(request);
            }));

        api.MapPost("Business/UpdateRequest", (UpdateBusinessRequest request, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business =>
            {
                if (request is null || request.BusinessPId != business.PublicId)
                    return Answers.BadRequest("This is not your business");
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The business has errors", errors);

                business.LegalName = request.LegalName;
                business.DBAName = request.DbaName;
                if (request.PrimaryEmail is { } email)
                {
                    var old = business.PrimaryEmail;
                    business.Emails.Remove(old);
                    email.Id ??= old?.Id ?? Guid.NewGuid();
                    email.BusinessId = business.PublicId;
                    email.IsPrimary = true;
                    business.Emails.Insert(0, email);
                }
                if (request.PrimaryPhone is { } phone)
                {
                    var old = business.PrimaryPhone;
                    business.Phones.Remove(old);
                    phone.Id ??= old?.Id ?? Guid.NewGuid();
                    phone.BusinessId = business.PublicId;
                    phone.IsPrimary = true;
                    business.Phones.Insert(0, phone);
                }
                if (request.PrimaryAddress is { } address)
                {
                    var old = business.PrimaryAddress;
                    business.Addresses.Remove(old);
                    address.Id ??= old?.Id ?? Guid.NewGuid();
                    address.BusinessId = business.PublicId;
                    address.IsPrimary = true;
                    business.Addresses.Insert(0, address);
                }
                return Answers.Ok(business);
            }));

        api.MapPost("Business/UpdatePayrollStep", (UpdatePayrollStepRequest request, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business =>
            {
                if (request is null || request.BusinessPId != business.PublicId)
                    return Answers.BadRequest("This is not your business");
                business.CheckOnboardingStep = request.Step;
                if (request.Step == PRIVETEC.Shared.Enums.CheckOnboardingStep.Completed)
                    business.PayrollOnboardingCompletedDate ??= DateTime.UtcNow;
                return Answers.Ok(business);
            }));
    }

    /// <summary>
    /// 006's TimekeepingService: PATCH {businessId}/timekeeping/code gives the business a new
    /// six-digit time-clock code (BusinessModel.TimekeepingCode) and answers with it.
    /// </summary>
    public static void MapTimekeepingCode(WebApplication app)
    {
        app.MapPatch("/api/{businessId:guid}/timekeeping/code", (Guid businessId, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business =>
            {
                if (business.PublicId != businessId) return Answers.Forbidden();
                var taken = store.Businesses.Values.Select(b => b.TimekeepingCode).ToHashSet();
                string code;
                do code = System.Security.Cryptography.RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
                while (taken.Contains(code));
                business.TimekeepingCode = code;
                return Answers.Ok(code);
            }));
    }

    /// <summary>Runs the answer with the signed-in user's business, under the store's lock.</summary>
    public static IResult WithBusiness(HttpContext context, PortalStore store, Func<BusinessModel, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
        {
            return store.Businesses.TryGetValue(me.Profile.BusinessPId ?? Guid.Empty, out var business)
                ? answer(business)
                : Answers.NotFound("The business");
        }
    }
}
