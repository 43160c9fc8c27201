/*
 * Login result carrying the business, the signed-in user and the access and refresh token pair.
 */
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public record AuthenticationResponse(BusinessModel Business, BusinessUserModel BusinessUser, string AccessToken, string RefreshToken);
