/*
 * Request holding one email string, initialized empty so it is non-null by default.
 */
namespace PRIVETEC.Shared.Account;

public class PasswordRecoveryLinkRequest
{
    #region Public Properties

    public string Email { get; set; } = string.Empty;

    #endregion
}
