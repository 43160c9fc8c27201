/*
 * Code-behind for a Blazor form that edits a recurring payment request, or an installment request
 * when one is passed. Each time parameters are set, it fills in a missing invoice number and loads
 * the customer list if it is not loaded yet. That list backs the customer search and the
 * selected-customer property. Picking a customer fills empty contact fields from that customer,
 * while the parameterless UseCustomerInformation overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Search;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Forms;

public partial class RecurringForm : ComponentBase
{
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }

    [Parameter]
    [EditorRequired]
    public IRecurringPaymentRequest RecurringRequest { get; set; }
    
    [Parameter]
    [EditorRequired]
    public IInstallmentPaymentRequest? InstallmentRequest { get; set; }

    [Parameter]
    [EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; }
    
    [Parameter]
    public Func<Task>? OnCancelAsync { get; set; }
    
    [Parameter]
    [EditorRequired]
    public string ButtonText { get; set; } = string.Empty;
    
    [Parameter]
    public bool FromStoredCard { get; set; }
    
    [Parameter]
    public bool UpdateRequest { get; set; }

    private bool IsInstallmentRequest => InstallmentRequest is not null;

    /// <summary>
    /// The total is the amount plus sales tax, with a null tax counted as zero. For example, amount
    /// 100 and tax 8 append the currency form of 108 in parentheses.
    /// </summary>
    private string SubmitText =>
        RecurringRequest.Amount.HasValue
            ? ButtonText + $" ({(RecurringRequest.Amount + (RecurringRequest.SalesTax.GetValueOrDefault())).ToCurrency()})"
            : ButtonText;

    private bool IsSemimonthly => RecurringRequest.BillingCycle == BillingCyclePeriod.Semimonthly;
    
    /// <summary>
    /// A non-null InstallmentRequest decides this by its own validation. The recurring request's
    /// validation is used only when there is no installment request.
    /// </summary>
    private bool CanSubmit => InstallmentRequest?.ValidationResult.IsValid ?? RecurringRequest.ValidationResult.IsValid;

    private DateOnly? NextPaymentDate
    {
        get => RecurringRequest.NextPaymentDate?.ToDateOnly();
        // Setting null clears the request's date.
        set => RecurringRequest.NextPaymentDate = value?.ToDateTimeZeroed();
    }

    private Customer? Customer
    {
        // Derived by looking up CustomerPId, so it is null while the customer list is unloaded or
        // when no customer has that id.
        get => Customers?.FirstOrDefault(x => x.PublicId == RecurringRequest.CustomerPId);
        set
        {
            RecurringRequest.CustomerPId = value?.PublicId;

            if (value is null)
                return;
            
            // Passing false keeps values already on the request and fills only the null ones.
            // Clearing the selection leaves the contact fields as they were.
            UseCustomerInformation(false);
        }
    }

    private List<Customer>? Customers { get; set; }

    private bool LoadingCustomers { get; set; }
    
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; }
    
    [Inject]
    private ICustomerService CustomerService { get; set; }
    
    protected override async Task OnParametersSetAsync()
    {
        if (string.IsNullOrWhiteSpace(RecurringRequest.InvoiceNumber))
            GenerateInvoiceNumber();

        // After a successful load, later parameter updates skip the query. A response with null
        // Data leaves Customers null, so the next update queries again.
        if (Customers != null) return;
        await LoadCustomers();
    }

    private async Task LoadCustomers()
    {
        LoadingCustomers = true;
        // Rendering before the await lets the loading state show while the query runs.
        StateHasChanged();
        
        var request = new QueryCustomersRequest();
        var response = await CustomerService.Query(request);
        // Data is assigned even when the response carries an error.
        SnackbarErrorHandler.ShowResult(response);

        Customers = response.Data;
        LoadingCustomers = false;
        StateHasChanged();
    }

    private void GenerateInvoiceNumber()
        => (RecurringRequest as ISaleRequest)?.GenerateInvoiceNumber();
    
    private Task<IEnumerable<Customer>> SearchFunc(string searchString) 
        => Task.FromResult(CustomerSearch.Search(Customers, searchString));

    /// <summary>
    /// Forces replacement, so a customer without an email or address also clears those fields on
    /// the request.
    /// </summary>
    private void UseCustomerInformation() => UseCustomerInformation(true);
    
    private void UseCustomerInformation(bool forceReplace)
    {
        // The ?? only tests for null, so an empty string already on the request is kept when not
        // forcing.
        RecurringRequest.Email = forceReplace
            ? Customer?.PrimaryEmail?.Email
            : RecurringRequest.Email ?? Customer?.PrimaryEmail?.Email;

        RecurringRequest.Street1 = forceReplace
            ? Customer?.PrimaryAddress?.Street1
            : RecurringRequest.Street1 ?? Customer?.PrimaryAddress?.Street1;
        
        RecurringRequest.Street2 = forceReplace
            ? Customer?.PrimaryAddress?.Street2
            : RecurringRequest.Street2 ?? Customer?.PrimaryAddress?.Street2;
        
        RecurringRequest.City = forceReplace
            ? Customer?.PrimaryAddress?.City
            : RecurringRequest.City ?? Customer?.PrimaryAddress?.City;

        RecurringRequest.State = forceReplace
            ? Customer?.PrimaryAddress?.State
            : RecurringRequest.State ?? Customer?.PrimaryAddress?.State;

        RecurringRequest.Zipcode = forceReplace
            ? Customer?.PrimaryAddress?.Zipcode
            : RecurringRequest.Zipcode ?? Customer?.PrimaryAddress?.Zipcode;

        RecurringRequest.Country = forceReplace
            ? Customer?.PrimaryAddress?.Country
            : RecurringRequest.Country ?? Customer?.PrimaryAddress?.Country;

        // Business customers and an empty selection stop here, so only individuals have their name
        // split.
        if (Customer?.IsBusiness ?? true)
            return;

        var nameSplit = Customer.Name.Split(" ");

        // Only a name with exactly two space-separated parts is used: "Ann Lee" gives Ann and Lee.
        // "Mary Ann Lee", a one-word name, or a double space leaves the names unchanged.
        if (nameSplit.Length != 2)
            return;
        
        RecurringRequest.FirstName = nameSplit[0];
        RecurringRequest.LastName = nameSplit[1];
    }
}
