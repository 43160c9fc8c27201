// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Net;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Users;

namespace PortalApi.Routes;

/// <summary>
/// The Account controller as 003's AccountService and LoggedInUserService call it: the signed-in user,
/// the users of the business, account confirmation, password reset and change, e-mail change. Links are
/// mailed to the Outbox and lead to the client's /account-confirmation, /password-reset and
/// /account-email-update pages with tokenId (the user id) and token in the query.
/// </summary>
public static class AccountRoutes
{
    public const string ConfirmPurpose = "ConfirmEmail";
    public const string ResetPurpose = "ResetPassword";
    public const string EmailPurpose = "UpdateEmail";
    public const string InvalidLink = "This link is invalid or has expired";

    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("Account/GetLoggedInUser", (HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
                return Answers.Ok(new LoggedInUser(me.Profile.Id, me.Profile.FirstName, me.Profile.LastName, me.Profile.Email, me.Profile.Phone, me.Title));
        });

        api.MapGet("Account/Get", (string? userId, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
            {
                var user = SameBusiness(store, me, userId);
                return user is null ? Answers.NotFound("The user") : Answers.Ok(ToUser(user));
            }
        });

        api.MapGet("Account/GetAll", (HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
                return Answers.Ok(store.Users.Values.Where(u => u.Profile.BusinessPId == me.Profile.BusinessPId).Select(ToUser).ToList());
        });

        // AccountService.Delete sends DELETE to Account/Delete.
        api.MapDelete("Account/Delete", (string? userId, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
            {
                var user = SameBusiness(store, me, userId);
                if (user is null) return Answers.NotFound("The user");
                if (user == me) return Answers.BadRequest("You cannot delete your own account");
                store.Users.Remove(user.Profile.Id);
                return Answers.Ok();
            }
        });

        api.MapPost("Account/Create", (NewAccount request, HttpContext context, PortalStore store, Outbox outbox) =>
        {
            var errors = Checks.Annotations(request);
            if (request?.User is not null) errors.AddRange(Checks.Annotations(request.User));
            if (request?.Business is not null) errors.AddRange(Checks.Annotations(request.Business));
            if (errors.Count > 0) return Answers.BadRequest("The account has errors", errors);

            lock (store.Gate)
            {
                if (store.FindByEmail(request.User.Email) is not null)
                    return Answers.BadRequest("An account with this email already exists");
                var businessId = Guid.NewGuid();
                request.Business.PublicId = businessId;
                request.Business.Status = BusinessStatus.Active;
                request.Business.DateCreatedUTC = DateTime.UtcNow;
                var account = new UserAccount(new BusinessUserModel(businessId)
                {
                    Id = Guid.NewGuid().ToString(),
                    FirstName = request.User.FirstName,
                    LastName = request.User.LastName,
                    Email = request.User.Email!.Trim(),
                    Phone = request.User.PhoneNumber,
                    Roles = AuthenticationRoutes.OwnerRoles(),
                });
                account.SetPassword(request.Password);
                store.Businesses[businessId] = request.Business;
                store.Users[account.Profile.Id] = account;
                SendConfirmationLink(context, store, outbox, account);
                return Answers.Ok(ToUser(account));
            }
        });

        api.MapPost("Account/Update", (User request, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            var errors = Checks.Annotations(request);
            if (errors.Count > 0) return Answers.BadRequest("The account has errors", errors);
            lock (store.Gate)
            {
                var user = SameBusiness(store, me, request.Id);
                if (user is null) return Answers.NotFound("The user");
                // The e-mail changes only through the confirmation link (UpdateEmail).
                user.Profile.FirstName = request.FirstName;
                user.Profile.LastName = request.LastName;
                user.Profile.Phone = request.PhoneNumber;
                return Answers.Ok(ToUser(user));
            }
        });

        api.MapGet("Account/SendConfirmEmailLink", (HttpContext context, PortalStore store, Outbox outbox) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            lock (store.Gate)
            {
                if (me.Profile.EmailConfirmed) return Answers.BadRequest("This account is already confirmed");
                SendConfirmationLink(context, store, outbox, me);
                return Answers.Ok();
            }
        });

        api.MapPost("Account/ConfirmEmail", (EmailConfirmationData request, PortalStore store) =>
        {
            var errors = Checks.Annotations(request);
            if (errors.Count > 0) return Answers.BadRequest(InvalidLink, errors);
            lock (store.Gate)
            {
                var token = store.RedeemLinkToken(request.TokenId, ConfirmPurpose, request.Token);
                if (token is null || !store.Users.TryGetValue(token.UserId, out var user))
                    return Answers.BadRequest(InvalidLink);
                user.Profile.EmailConfirmed = true;
                return Answers.Ok();
            }
        });

        // Answers alike whether or not the e-mail has an account, as the page's wording expects.
        api.MapPost("Account/SendResetPasswordLink", (SendPasswordResetLinkData request, HttpContext context, PortalStore store, Outbox outbox) =>
        {
            var errors = Checks.Annotations(request);
            if (errors.Count > 0) return Answers.BadRequest("Enter a valid email", errors);
            lock (store.Gate)
            {
                var user = store.FindByEmail(request.Email);
                if (user is not null)
                    SendPasswordLink(context, store, outbox, user, "Reset your password");
                return Answers.Ok();
            }
        });

        api.MapPost("Account/ResetPassword", (ResetPasswordData request, PortalStore store) =>
        {
            var errors = Checks.Annotations(request);
            if (request is not null)
                errors.AddRange(Checks.Fluent(new PasswordValidator().Validate(new UpdatePasswordRequest { Password = request.Password })));
            if (errors.Count > 0) return Answers.BadRequest("The new password is not valid", errors);
            lock (store.Gate)
            {
                var token = store.RedeemLinkToken(request.TokenId, ResetPurpose, request.Token);
                if (token is null || !store.Users.TryGetValue(token.UserId, out var user))
                    return Answers.BadRequest(InvalidLink);
                user.SetPassword(request.Password);
                // The link went to the user's address, which confirms it too.
                user.Profile.EmailConfirmed = true;
                return Answers.Ok();
            }
        });

        api.MapPost("Account/UpdatePassword", (NewPassword request, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            var errors = Checks.Annotations(request);
            if (request is not null)
                errors.AddRange(Checks.Fluent(new PasswordValidator().Validate(new UpdatePasswordRequest { Password = request.Password })));
            if (errors.Count > 0) return Answers.BadRequest("The new password is not valid", errors);
            lock (store.Gate)
            {
                if (!me.PasswordMatches(request.OldPassword))
                    return Answers.BadRequest("The current password is incorrect");
                me.SetPassword(request.Password);
                return Answers.Ok();
            }
        });

        api.MapPost("Account/SendUpdateEmailConfirmation", (NewEmail request, HttpContext context, PortalStore store, Outbox outbox) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            var errors = Checks.Annotations(request);
            if (errors.Count > 0) return Answers.BadRequest("The new email is not valid", errors);
            lock (store.Gate)
            {
                if (!me.PasswordMatches(request.Password))
                    return Answers.BadRequest("The password is incorrect");
                if (store.FindByEmail(request.UpdatedEmail) is not null)
                    return Answers.BadRequest("An account with this email already exists");
                var newEmail = request.UpdatedEmail.Trim();
                var token = store.IssueLinkToken(me.Profile.Id, EmailPurpose, newEmail);
                outbox.Send(newEmail, "Confirm your new email",
                    $"{ClientOrigin(context)}/account-email-update?tokenId={Uri.EscapeDataString(me.Profile.Id)}&token={Uri.EscapeDataString(token.Token)}&email={Uri.EscapeDataString(newEmail)}");
                return Answers.Ok();
            }
        });

        api.MapPost("Account/UpdateEmail", (NewEmailConfirmation request, PortalStore store) =>
        {
            var errors = Checks.Annotations(request);
            if (errors.Count > 0) return Answers.BadRequest("The confirmation is incomplete", errors);
            lock (store.Gate)
            {
                if (!store.Users.TryGetValue(request.TokenId, out var user) || !user.PasswordMatches(request.Password))
                    return Answers.BadRequest("The password is incorrect");
                if (!store.LinkTokens.TryGetValue((request.TokenId, EmailPurpose), out var issued)
                    || !string.Equals(issued.NewEmail, request.Email?.Trim(), StringComparison.OrdinalIgnoreCase))
                    return Answers.BadRequest(InvalidLink);
                if (store.RedeemLinkToken(request.TokenId, EmailPurpose, request.Token) is null)
                    return Answers.BadRequest(InvalidLink);
                if (store.FindByEmail(issued.NewEmail) is not null)
                    return Answers.BadRequest("An account with this email already exists");
                user.Profile.Email = issued.NewEmail;
                user.Profile.EmailConfirmed = true;
                return Answers.Ok();
            }
        });
    }

    public static User ToUser(UserAccount account) => new(account.Profile.BusinessPId ?? Guid.Empty)
    {
        Id = account.Profile.Id,
        CheckCompanyId = account.Profile.CheckCompanyId,
        FirstName = account.Profile.FirstName,
        LastName = account.Profile.LastName,
        Email = account.Profile.Email,
        PhoneNumber = account.Profile.Phone,
    };

    public static UserAccount? SameBusiness(PortalStore store, UserAccount me, string? userId) =>
        userId is not null && store.Users.TryGetValue(userId, out var user) && user.Profile.BusinessPId == me.Profile.BusinessPId
            ? user
            : null;

    public static void SendConfirmationLink(HttpContext context, PortalStore store, Outbox outbox, UserAccount user)
    {
        var token = store.IssueLinkToken(user.Profile.Id, ConfirmPurpose);
        outbox.Send(user.Profile.Email, "Confirm your account",
            $"{ClientOrigin(context)}/account-confirmation?tokenId={Uri.EscapeDataString(user.Profile.Id)}&token={Uri.EscapeDataString(token.Token)}");
    }

    public static void SendPasswordLink(HttpContext context, PortalStore store, Outbox outbox, UserAccount user, string subject)
    {
        var token = store.IssueLinkToken(user.Profile.Id, ResetPurpose);
        outbox.Send(user.Profile.Email, subject,
            $"{ClientOrigin(context)}/password-reset?tokenId={Uri.EscapeDataString(user.Profile.Id)}&token={Uri.EscapeDataString(token.Token)}");
    }

    /// <summary>
    /// Where the client's pages are: ClientUrl when configured, else the calling page's origin (the
    /// browser sends it), else the DevServer's default address.
    /// </summary>
    public static string ClientOrigin(HttpContext context)
    {
        var configured = context.RequestServices.GetRequiredService<IConfiguration>()["ClientUrl"];
        if (!string.IsNullOrWhiteSpace(configured)) return configured.TrimEnd('/');
        var origin = context.Request.Headers.Origin.ToString();
        return string.IsNullOrWhiteSpace(origin) ? "http://localhost:5000" : origin.TrimEnd('/');
    }
}
