/*
 * Lists the bank connections held by the Plaid service and lets the user add or refresh them
 * through Plaid Link. Loading fetches all items and flattens their accounts for display. Adding
 * and updating each work in two steps. First a button handler gets a link token from the server
 * and passes it to a JavaScript interop function, along with a reference to this component and a
 * callback name. Then the script calls the matching JSInvokable method with a public token, which
 * is exchanged on the server before the list reloads.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.BusinessPortal.Shared.Api.Plaid.Interfaces;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Plaid.DTOs.Responses;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.BusinessPortal.Client.Pages.Billing.Tables
{
    public partial class BankAccountsTable
    {
        #region Injects

        [Inject]
        public IJSRuntime JS { get; set; }

        [Inject]
        public IPlaidService PlaidService { get; set; }

        [Inject]
        public IPlaidLinkService PlaidLinkService { get; set; }

        [Inject]
        public IPlaidItemService PlaidItemService { get; set; }

        [Inject]
        public IErrorHandler ErrorHandler { get; set; }

        #endregion Injects

        #region Properties

        #region Table

        public List<PlaidItemModel> PlaidItems { get; set; }

        /// <summary>
        /// Written by UpdateBankAccount(Guid) and read later by the update callback, so the
        /// callback depends on that handler having run first; starting another update before the
        /// callback arrives overwrites it.
        /// </summary>
        public Guid PlaidItemIdToUpdate { get; set; }

        public bool LoadingData { get; set; } = false;
        #endregion

        #region Client Only

        /// <summary>
        /// Rebuilt on every read. LoadData assigns an empty list before its first await, so
        /// rendering during initialization does not see a null PlaidItems.
        /// </summary>
        public List<PlaidAccountModel> PlaidAccounts => PlaidItems
            .SelectMany(x => x.PlaidAccounts)
            .ToList();

        #endregion

        #endregion

        #region Lifecycle

        protected override async Task OnInitializedAsync()
        {
            await LoadData();

            await base.OnInitializedAsync();
        }

        #endregion

        #region Load Data

        public async Task LoadData()
        {
            // Cleared to an empty list first so a failed fetch shows no items rather than stale
            // ones.
            LoadingData = true;

            // Array Initialize
            PlaidItems = new List<PlaidItemModel>();

            // Get Data
            await GetPlaidItems();

            LoadingData = false;
        }

        public async Task GetPlaidItems()
        {
            var httpResponseResult = await PlaidService.GetAll();
            // Reports the outcome whether or not the call succeeded.
            ErrorHandler.ShowResult_Snackbar(httpResponseResult);

            if (httpResponseResult.Succeeded)
            {
                // A successful response with null Data still yields an empty list.
                PlaidItems = httpResponseResult.Data ?? new List<PlaidItemModel>();
            }
        }

        #endregion

        #region Button Events

        public async Task CreateBankAccount()
        {
            var createTokenResponse = await PlaidLinkService.CreateToken();
            ErrorHandler.ShowResult_Snackbar(createTokenResponse);

            if (createTokenResponse.Succeeded)
            {
                // Lets the script call back into this component instance; the callback name must
                // equal the JSInvokable identifier below.
                var reference = DotNetObjectReference.Create(this);
                string CallbackMethod = "PlaidOnSuccessCallbackEdit";
                await JS.InvokeVoidAsync("PlaidInterop.intializeLink", reference, CallbackMethod, createTokenResponse.Data.LinkToken);
            }
        }

        /// <summary>
        /// Called from JavaScript rather than by Blazor's event system, so Blazor will not
        /// re-render on its own afterwards.
        /// </summary>
        [JSInvokable("PlaidOnSuccessCallbackEdit")]
        public async Task CreateBankAccount(string publicToken, LinkMetadata metadata)
        {
            var requestModel = new ExchangeTokenRequest(publicToken, metadata);

            var httpResponseResult = await PlaidItemService.ExchangeToken(requestModel);
            ErrorHandler.ShowResult_Snackbar(httpResponseResult, showSuccess: true, successMessage: "Bank account added successfully");

            if (httpResponseResult.Succeeded)
            {
                await LoadData();
                // A manual re-render is needed because this runs from a JS interop callback.
                StateHasChanged();
            }
        }

        public async Task UpdateBankAccount(Guid plaidItemId)
        {
            PlaidItemIdToUpdate = plaidItemId;

            var createTokenResponse = await PlaidLinkService.UpdateToken(PlaidItemIdToUpdate);
            ErrorHandler.ShowResult_Snackbar(createTokenResponse);

            if (createTokenResponse.Succeeded)
            {
                var reference = DotNetObjectReference.Create(this);
                // Selects the update callback, which pairs the public token with
                // PlaidItemIdToUpdate instead of creating a new item.
                string CallbackMethod = "PlaidOnSuccessCallbackUpdate";
                await JS.InvokeVoidAsync("PlaidInterop.intializeLink", reference, CallbackMethod, createTokenResponse.Data.LinkToken);
            }
        }

        [JSInvokable("PlaidOnSuccessCallbackUpdate")]
        public async Task UpdateBankAccount(string publicToken, LinkMetadata metadata)
        {
            // Uses the id stored by UpdateBankAccount(Guid); the script supplies only the token
            // and metadata.
            var requestModel = new UpdateExchangeTokenRequest(PlaidItemIdToUpdate, publicToken, metadata);

            var httpResponseResult = await PlaidItemService.ExchangeUpdateToken(requestModel);
            ErrorHandler.ShowResult_Snackbar(httpResponseResult, showSuccess: true, successMessage: "Bank account updated successfully");

            if (httpResponseResult.Succeeded)
            {
                await LoadData();
                StateHasChanged();
            }
        }

        #endregion

    }
}
