namespace PRIVETEC.Shared.Plaid.DTOs;

/// <summary>
/// One bank login linked through Plaid (a Plaid item) with the accounts it gives access to.
/// </summary>
public class PlaidItemModel
{
    public Guid? Id { get; set; }
    public string? InstitutionName { get; set; }
    public List<PlaidAccountModel> PlaidAccounts { get; set; } = new();
}
