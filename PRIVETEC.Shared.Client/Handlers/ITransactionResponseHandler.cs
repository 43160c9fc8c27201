/*
 * Declares reporting of a transaction outcome from either the transaction or a nullable status,
 * with a flag to skip success reporting.
 */
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Transactions;

namespace PRIVETEC.Shared.Client.Handlers;

public interface ITransactionResponseHandler
{
    void ShowResponse(ITransaction transaction, bool showSuccess = true);

    void ShowResponse(TransactionResponseStatus? status, bool showSuccess = true);
}
