// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;

namespace PortalApi.Routes;

/// <summary>
/// The Authorization controller as 003's AuthorizationService calls it: a user's roles, the roles there
/// are, and changes to a user's roles (Admin or SuperAdmin only), each answered with the user's roles
/// after the change. A changed role reaches that user's token at their next sign-in or refresh.
/// </summary>
public static class AuthorizationRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("Authorization/Get", (string? userId, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
            {
                var user = AccountRoutes.SameBusiness(store, me, userId);
                return user is null ? Answers.NotFound("The user") : Answers.Ok(user.Profile.Roles.ToList());
            }
        });

        api.MapGet("Authorization/GetAll", (HttpContext context) =>
            SignedInUser.Of(context) is null ? Answers.Unauthorized() : Answers.Ok(Enum.GetValues<AuthRole>().ToList()));

        api.MapPost("Authorization/AddRoles", (UserRolesPair request, HttpContext context, PortalStore store) =>
            Change(request, context, store, (roles, given) => roles.Union(given)));
        api.MapPost("Authorization/RemoveRoles", (UserRolesPair request, HttpContext context, PortalStore store) =>
            Change(request, context, store, (roles, given) => roles.Except(given)));
        api.MapPost("Authorization/UpdateRoles", (UserRolesPair request, HttpContext context, PortalStore store) =>
            Change(request, context, store, (roles, given) => given.Distinct()));
    }

    private static IResult Change(UserRolesPair request, HttpContext context, PortalStore store, Func<IEnumerable<AuthRole>, IEnumerable<AuthRole>, IEnumerable<AuthRole>> change)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        if (!BusinessUserRoutes.IsAdmin(me)) return Answers.Forbidden();
        var errors = Checks.Annotations(request);
        if (errors.Count > 0) return Answers.BadRequest("The request has errors", errors);
        lock (store.Gate)
        {
            var user = AccountRoutes.SameBusiness(store, me, request.UserId);
            if (user is null) return Answers.NotFound("The user");
            user.Profile.Roles = change(user.Profile.Roles ?? [], request.Roles!).ToList();
            return Answers.Ok(user.Profile.Roles.ToList());
        }
    }
}
