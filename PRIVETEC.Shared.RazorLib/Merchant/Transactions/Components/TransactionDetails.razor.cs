/*
 * Defines a Blazor component whose only input is the transaction its parent passes in.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Transactions;

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Components
{
    public partial class TransactionDetails
        : ComponentBase
    {
        /// <summary>
        /// EditorRequired only makes the tooling warn when the parent omits it, so Transaction can
        /// still be null at runtime.
        /// </summary>
        [Parameter, EditorRequired]
        public ITransaction Transaction { get; set; }

    }
}
