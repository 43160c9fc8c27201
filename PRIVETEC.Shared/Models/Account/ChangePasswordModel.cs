namespace PRIVETEC.Shared.Models.Account;

/// <summary>
/// The signed-in user's current password and the new one, typed twice, sent to change the
/// password.
/// </summary>
public class ChangePasswordModel
{
    public string CurrentPassword { get; set; } = string.Empty;
    public string NewPassword { get; set; } = string.Empty;
    public string ConfirmNewPassword { get; set; } = string.Empty;
}
