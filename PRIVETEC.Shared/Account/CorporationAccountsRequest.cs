/*
 * Request body holding nullable corporation identifiers; the list defaults to empty rather than
 * null.
 */
namespace PRIVETEC.Shared.Account;

public class CorporationAccountsRequest
{
    #region Public Properties

    public List<Guid?> CorporationPIds { get; set; } = new List<Guid?>();

    #endregion
}
