// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Models.General;

namespace PortalApi.Routes;

/// <summary>
/// Address/, Email/ and Phone/ Create, Update and Delete (003's AddressService, EmailService and
/// PhoneService): the addresses, e-mails and phones of the signed-in user's business.
/// </summary>
public static class ContactDetailRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        MapList(api, "Address", "addressPId", b => b.Addresses, a => a.Id, (a, id) => a.Id = id, (a, b) => a.BusinessId = b);
        MapList(api, "Email", "emailPId", b => b.Emails, e => e.Id, (e, id) => e.Id = id, (e, b) => e.BusinessId = b);
        MapList(api, "Phone", "phonePId", b => b.Phones, p => p.Id, (p, id) => p.Id = id, (p, b) => p.BusinessId = b);
    }

    private static void MapList<T>(RouteGroupBuilder api, string controller, string idParameter,
        Func<BusinessModel, List<T>> list, Func<T, Guid?> id, Action<T, Guid?> setId, Action<T, Guid?> setBusiness)
        where T : class
    {
        api.MapPost($"{controller}/Create", (T request, HttpContext context, PortalStore store) =>
            BusinessRoutes.WithBusiness(context, store, business =>
            {
                var errors = Checks.Annotations(request);
                if (errors.Count > 0) return Answers.BadRequest($"The {controller.ToLowerInvariant()} has errors", errors);
                setId(request, Guid.NewGuid());
                setBusiness(request, business.PublicId);
                list(business).Add(request);
                return Answers.Ok(request);
            }));

        api.MapPost($"{controller}/Update", (T request, HttpContext context, PortalStore store) =>
            BusinessRoutes.WithBusiness(context, store, business =>
            {
                var errors = Checks.Annotations(request);
                if (errors.Count > 0) return Answers.BadRequest($"The {controller.ToLowerInvariant()} has errors", errors);
                var items = list(business);
                var index = items.FindIndex(x => id(x) == id(request));
                if (id(request) is null || index < 0) return Answers.NotFound($"The {controller.ToLowerInvariant()}");
                setBusiness(request, business.PublicId);
                items[index] = request;
                return Answers.Ok(request);
            }));

        api.MapDelete($"{controller}/Delete", (HttpContext context, PortalStore store) =>
            BusinessRoutes.WithBusiness(context, store, business =>
            {
                var wanted = Guid.TryParse(context.Request.Query[idParameter], out var parsed) ? parsed : (Guid?)null;
                var removed = wanted is not null && list(business).RemoveAll(x => id(x) == wanted) > 0;
                return removed ? Answers.Ok() : Answers.NotFound($"The {controller.ToLowerInvariant()}");
            }));
    }
}
