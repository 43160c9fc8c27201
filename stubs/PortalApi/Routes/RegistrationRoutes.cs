// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Models.General;

namespace PortalApi.Routes;

/// <summary>
/// Registration/Register: stores the new user and business, signs the user in, and mails the link that
/// confirms the account.
/// </summary>
public static class RegistrationRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapPost("Registration/Register", (RegistrationBody request, HttpContext context, PortalStore store, TokenIssuer tokens, Outbox outbox) =>
        {
            if (request?.User is null || request.Business is null)
                return Answers.BadRequest("The registration is incomplete");

            var businessId = Guid.NewGuid();
            var business = new BusinessModel
            {
                PublicId = businessId,
                LegalName = request.Business.LegalName,
                DBAName = request.Business.DbaName,
                ReferralCode = request.ReferralCode,
                Status = BusinessStatus.Active,
                DateCreatedUTC = DateTime.UtcNow,
                Emails = [new EmailModel(true, request.Business.Email) { Id = Guid.NewGuid(), BusinessId = businessId }],
                Phones = [new PhoneModel(true, request.Business.Phone) { Id = Guid.NewGuid(), BusinessId = businessId }],
            };
            var address = request.Business.Address ?? new AddressModel();
            address.Id = Guid.NewGuid();
            address.BusinessId = businessId;
            address.IsPrimary = true;
            business.Addresses = [address];

            // The user side is checked with the shared models' own rules: User's annotations and the
            // password validators of PRIVETEC.Shared.Account.
            var user = new User(businessId)
            {
                FirstName = request.User.FirstName,
                LastName = request.User.LastName,
                Email = request.User.Email,
                PhoneNumber = request.User.Phone,
            };
            var errors = Checks.Annotations(user)
                .Concat(Checks.Fluent(new PasswordValidator().Validate(request.User)))
                .Concat(Checks.Fluent(new ConfirmPasswordValidator().Validate(request.User)))
                .Concat(Checks.Annotations(business).Select(e => Under("Business", e)))
                .Concat(business.Emails.Concat<object>(business.Phones).Concat(business.Addresses).SelectMany(Checks.Annotations).Select(e => Under("Business", e)))
                .ToList();
            if (!request.User.TermsAccepted)
                errors.Add(new InputError(nameof(RegistrationUserBody.TermsAccepted), "You must agree to the Terms & Conditions before continuing"));
            if (errors.Count > 0)
                return Answers.BadRequest("The registration has errors", errors);

            lock (store.Gate)
            {
                if (store.FindByEmail(user.Email) is not null)
                    return Answers.BadRequest("An account with this email already exists");

                var account = new UserAccount(new BusinessUserModel(businessId)
                {
                    Id = Guid.NewGuid().ToString(),
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    Email = user.Email!.Trim(),
                    Phone = user.PhoneNumber,
                    Roles = AuthenticationRoutes.OwnerRoles(),
                });
                account.SetPassword(request.User.Password);
                store.Businesses[businessId] = business;
                store.Users[account.Profile.Id] = account;

                AccountRoutes.SendConfirmationLink(context, store, outbox, account);
                return Answers.Ok(AuthenticationRoutes.SignIn(store, tokens, account, business));
            }
        });
    }

    private static InputError Under(string parent, InputError error) =>
        new([parent, .. error.FieldPath], error.Field, error.Message);
}
