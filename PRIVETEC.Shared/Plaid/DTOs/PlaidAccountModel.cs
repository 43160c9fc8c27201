namespace PRIVETEC.Shared.Plaid.DTOs;

/// <summary>
/// One bank account of a Plaid item. VerificationStatus is null once the account is verified;
/// any other value means verification is still required.
/// </summary>
public class PlaidAccountModel
{
    public Guid? PlaidItemId { get; set; }
    public string? AccountName { get; set; }
    public bool AccountActive { get; set; }
    public string? VerificationStatus { get; set; }

    /// <summary>
    /// The account the business's billing statements are drawn from.
    /// </summary>
    public bool IsBillingAccount { get; set; }
}
