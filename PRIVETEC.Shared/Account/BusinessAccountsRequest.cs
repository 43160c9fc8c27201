/*
 * Request body holding nullable business identifiers; the list defaults to empty rather than null.
 */
namespace PRIVETEC.Shared.Account;

public class BusinessAccountsRequest
{
    #region Public Properties

    public List<Guid?> BusinessPIds { get; set; } = new List<Guid?>();

    #endregion
}
