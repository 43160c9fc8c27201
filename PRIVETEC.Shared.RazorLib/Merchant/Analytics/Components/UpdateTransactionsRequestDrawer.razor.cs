/*
 * Renders a side drawer that holds a transactions filter form over a loading overlay, and applies
 * the edited filter. OpenDrawer stores request.Copy() from the caller, and holding that request is
 * what makes the drawer open. TransactionsRequestForm edits the stored object and calls Search on
 * submit. Search dispatches an UpdateTransactionsRequestAction, runs the transactions query and
 * closes the drawer only if the query succeeded.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Analytics;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
#pragma warning disable 1591

namespace PRIVETEC.Shared.RazorLib.Merchant.Analytics.Components
{
    public class UpdateTransactionsRequestDrawer : ComponentBase
    {
        [Inject]
        private MerchantAnalyticsQueries MerchantAnalyticsQueries { get; set; } = null!;
        [Inject]
        private IDispatcher Dispatcher { get; set; } = null!;

        /// <summary>
        /// The request bound to the form. It stays null while the drawer is closed.
        /// </summary>
        private TransactionsRequest? TransactionsRequestCopy { get; set; }
        /// <summary>
        /// Controls the LoadingOverlay during the query in Search.
        /// </summary>
        private bool LoadOverlay { get; set; }
        /// <summary>
        /// Open state follows TransactionsRequestCopy. Assigning true leaves the held request
        /// unchanged, so it cannot open an empty drawer. Assigning false discards the request.
        /// </summary>
        private bool IsOpen
        {
            get 
            {
                return TransactionsRequestCopy is not null;
            }
            set 
            {
                TransactionsRequestCopy = value ? TransactionsRequestCopy : null;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Drawer>(0);
            builder.AddComponentParameter(1, "Open", IsOpen);
            // Invoked when the Drawer closes itself. Because the callback's receiver is this
            // component, it re-renders once the request is cleared.
            builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
            builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
            {
                header.OpenElement(4, "div");
                header.AddAttribute(5, "class", "w-100");
                header.OpenComponent<MudText>(6);
                header.AddComponentParameter(7, "Class", "fw-bold");
                header.AddComponentParameter(8, "Typo", Typo.h5);
                header.AddAttribute(9, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(10, "\n                Transactions Filter\n            ");
                }));
                header.CloseComponent();
                header.CloseElement();
            }));
            builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content =>
            {
                content.OpenElement(12, "div");
                content.AddAttribute(13, "class", "d-flex flex-column h-100");
                // With no request held, the drawer content is an empty container and no form is
                // created.
                if (TransactionsRequestCopy is not null)
                {
                    content.OpenComponent<TransactionsRequestForm>(14);
                    content.AddComponentParameter(15, "TransactionsRequest", TransactionsRequestCopy);
                    content.AddComponentParameter(16, "OnSubmitAsync", new Func<Task>(Search));
                    content.AddComponentParameter(17, "ButtonText", "Apply Filter");
                    content.AddComponentParameter(18, "ShowBusinesses", false);
                    content.CloseComponent();
                }
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\n\n");
            builder.OpenComponent<LoadingOverlay>(20);
            builder.AddComponentParameter(21, "Loading", LoadOverlay);
            builder.CloseComponent();
        }

        public void OpenDrawer(TransactionsRequest request)
        {
            TransactionsRequestCopy = request.Copy();

            // OpenDrawer is called from outside this component's event handlers, so a re-render
            // has to be requested explicitly.
            StateHasChanged();
        }

        private async Task Search()
        {
            if (TransactionsRequestCopy is null)
                return;

            LoadOverlay = true;
            
            // Re-render now so the overlay is visible while the query is awaited.
            StateHasChanged();

            Dispatcher.Dispatch(new UpdateTransactionsRequestAction(TransactionsRequestCopy));
            
            var response = await MerchantAnalyticsQueries.Transactions(TransactionsRequestCopy, false, true);

            // A failed query leaves the drawer open with the edited request, so the filter can be
            // adjusted and submitted again.
            if (response.Succeeded)
                IsOpen = false;

            LoadOverlay = false;

            StateHasChanged();
        }
    }
}
#pragma warning restore 1591
