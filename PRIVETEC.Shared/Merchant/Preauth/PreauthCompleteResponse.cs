/*
 * Returns the ID of a completed preauthorization as an immutable record.
 */
namespace PRIVETEC.Shared.Merchant.Preauth;

public record PreauthCompleteResponse(string TransactionId);
