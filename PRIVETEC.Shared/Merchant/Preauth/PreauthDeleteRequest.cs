/*
 * Names a preauthorized transaction to delete and an optional terminal ID.
 */
namespace PRIVETEC.Shared.Merchant.Preauth;

public class PreauthDeleteRequest
{
    public Guid? TerminalPId { get; set; }
    public string TransactionId { get; set; } = null!;
}
