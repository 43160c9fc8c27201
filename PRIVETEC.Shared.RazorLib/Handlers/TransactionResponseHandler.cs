/*
 * Shows a snackbar for a transaction's response status, coloured by outcome; a null transaction or
 * null status shows nothing.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant;
using PRIVETEC.Shared.Merchant.Transactions;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Handlers;

public class TransactionResponseHandler : ITransactionResponseHandler
{
    private readonly ISnackbar _snackbar;
    
    public TransactionResponseHandler(ISnackbar snackbar)
    {
        _snackbar = snackbar;
    }

    public void ShowResponse(ITransaction? transaction, bool showSuccess = true)
    {
        if (transaction is null)
            return;
        
        ShowResponse(transaction.ResponseStatus(), showSuccess);
    }
    
    public void ShowResponse(TransactionResponseStatus? status, bool showSuccess = true)
    {
        if (status is null)
            return;
        
        // Approved maps to success, Declined to warning, and every other status to error.
        var severity = status switch
        {
            TransactionResponseStatus.Approved => Severity.Success,
            TransactionResponseStatus.Declined => Severity.Warning,
            _ => Severity.Error
        };

        // Errors are shown even when showSuccess is false; approvals and declines are suppressed
        // in that case.
        if (severity == Severity.Error || showSuccess)
            _snackbar.Add(status.Description(), severity);
    }
}
