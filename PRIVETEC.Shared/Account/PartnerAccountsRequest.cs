/*
 * Request body holding nullable partner identifiers; the list defaults to empty rather than null.
 */
namespace PRIVETEC.Shared.Account;

public class PartnerAccountsRequest
{
    #region Public Properties

    public List<Guid?> PartnerPIds { get; set; } = new List<Guid?>();

    #endregion
}
