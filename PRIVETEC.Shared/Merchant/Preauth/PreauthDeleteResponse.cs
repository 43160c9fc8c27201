/*
 * Returns the ID of a deleted preauthorization as an immutable record.
 */
namespace PRIVETEC.Shared.Merchant.Preauth;

public record PreauthDeleteResponse(string TransactionId);
