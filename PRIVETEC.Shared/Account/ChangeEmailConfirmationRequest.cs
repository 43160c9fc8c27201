/*
 * Request pairing a password with an optional change-email link identifier; both may be null.
 */
namespace PRIVETEC.Shared.Account;

public class ChangeEmailConfirmationRequest  : IPassword
{
    public string? Password { get; set; }
    public Guid? ChangeEmailLinkPId { get; set; }
}
