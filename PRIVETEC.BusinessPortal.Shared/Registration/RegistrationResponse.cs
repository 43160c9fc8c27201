/*
 * Holds the created business, its user, and the access and refresh tokens returned by
 * registration.
 */
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public record RegistrationResponse(
	BusinessModel Business,
	BusinessUserModel BusinessUser,
	string AccessToken,
	string RefreshToken);
