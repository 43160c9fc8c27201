/*
 * Maps a gateway result message to an approval status. ResponseStatus passes a transaction's
 * ResultMessage to TransactionStatus, which compares it against the constants below.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Merchant;

public static class TransactionExtensions
{
    public const string SUCCESS = "SUCCESS";
    public const string APPROVAL = "APPROVAL";
    public const string APPROBAT = "APPROBAT";
    public const string PARTIAL_APPROVAL = "PARTIAL APPROVAL";

    public static TransactionResponseStatus ResponseStatus(this ITransaction transaction)
        => TransactionStatus(transaction.ResultMessage);

    /// <summary>
    /// Matching is exact and case-sensitive. For example, "Approval", an empty string and a null
    /// message all fall through to Declined, and only "PARTIAL APPROVAL" gives Partial.
    /// </summary>
    public static TransactionResponseStatus TransactionStatus(this string resultMessage) => resultMessage switch
    {
        SUCCESS => TransactionResponseStatus.Approved,
        APPROVAL => TransactionResponseStatus.Approved,
        APPROBAT => TransactionResponseStatus.Approved,
        PARTIAL_APPROVAL => TransactionResponseStatus.Partial,
        _ => TransactionResponseStatus.Declined
    };
}
