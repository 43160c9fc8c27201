// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.Account;

namespace PortalApi.Routes;

/// <summary>
/// The BusinessUser controller as 003's BusinessUserService calls it: the users of the signed-in user's
/// business. Adding, changing and removing users takes the Admin or SuperAdmin role. A user who is added
/// has no password yet: they are mailed a link to /password-reset to set one.
/// </summary>
public static class BusinessUserRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("BusinessUser/GetAll", (HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
                return Answers.Ok(store.Users.Values.Where(u => u.Profile.BusinessPId == me.Profile.BusinessPId).Select(u => u.Profile).ToList());
        });

        api.MapGet("BusinessUser/Get", (string? businessUserId, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
            {
                var user = AccountRoutes.SameBusiness(store, me, businessUserId);
                return user is null ? Answers.NotFound("The business user") : Answers.Ok(user.Profile);
            }
        });

        api.MapPost("BusinessUser/Add", (BusinessUserModel request, HttpContext context, PortalStore store, Outbox outbox) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            if (!IsAdmin(me)) return Answers.Forbidden();
            if (request is not null) request.BusinessPId ??= me.Profile.BusinessPId;
            var errors = Checks.Fluent(request.Validator.Validate(request));
            if (errors.Count > 0) return Answers.BadRequest("The user has errors", errors);
            lock (store.Gate)
            {
                if (store.FindByEmail(request.Email) is not null)
                    return Answers.BadRequest("An account with this email already exists");
                var user = new UserAccount(new BusinessUserModel(me.Profile.BusinessPId)
                {
                    Id = Guid.NewGuid().ToString(),
                    CheckCompanyId = me.Profile.CheckCompanyId,
                    FirstName = request.FirstName,
                    LastName = request.LastName,
                    Email = request.Email.Trim(),
                    Phone = request.Phone,
                    Roles = request.Roles?.Distinct().ToList() ?? [],
                });
                store.Users[user.Profile.Id] = user;
                AccountRoutes.SendPasswordLink(context, store, outbox, user, "You have been added to the portal: set your password");
                return Answers.Ok(user.Profile);
            }
        });

        api.MapPost("BusinessUser/Update", (BusinessUserModel request, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            if (!IsAdmin(me)) return Answers.Forbidden();
            if (request is not null) request.BusinessPId ??= me.Profile.BusinessPId;
            var errors = Checks.Fluent(request.Validator.Validate(request));
            if (errors.Count > 0) return Answers.BadRequest("The user has errors", errors);
            lock (store.Gate)
            {
                var user = AccountRoutes.SameBusiness(store, me, request.Id);
                if (user is null) return Answers.NotFound("The business user");
                var sameEmail = store.FindByEmail(request.Email);
                if (sameEmail is not null && sameEmail != user)
                    return Answers.BadRequest("An account with this email already exists");
                user.Profile.FirstName = request.FirstName;
                user.Profile.LastName = request.LastName;
                user.Profile.Phone = request.Phone;
                if (!string.Equals(user.Profile.Email, request.Email?.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    user.Profile.Email = request.Email!.Trim();
                    user.Profile.EmailConfirmed = false;
                }
                user.Profile.Roles = request.Roles?.Distinct().ToList() ?? [];
                return Answers.Ok(user.Profile);
            }
        });

        api.MapDelete("BusinessUser/Delete", (string? businessUserId, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            if (!IsAdmin(me)) return Answers.Forbidden();
            lock (store.Gate)
            {
                var user = AccountRoutes.SameBusiness(store, me, businessUserId);
                if (user is null) return Answers.NotFound("The business user");
                if (user == me) return Answers.BadRequest("You cannot remove yourself");
                store.Users.Remove(user.Profile.Id);
                return Answers.Ok();
            }
        });
    }

    public static bool IsAdmin(UserAccount user) =>
        user.Profile.Roles?.Any(r => r is AuthRole.Admin or AuthRole.SuperAdmin) == true;
}
