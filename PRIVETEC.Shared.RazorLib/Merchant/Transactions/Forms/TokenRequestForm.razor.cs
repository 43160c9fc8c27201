/*
 * Renders a Blazor form for a token request: an optional customer picker with read-only customer
 * details, then editable cardholder fields that write straight into Request, then a submit button
 * that validates Request and calls OnSubmitAsync. Whenever parameters are set, a blank invoice
 * number is filled from the current UTC time, and the customer list is loaded from the customer
 * service if it has not been loaded yet. Choosing a customer stores its public id on Request and
 * copies the customer's contact details into the cardholder fields that are still null; the "Use
 * Customer Info" button copies them again, overwriting the fields. The selected customer is looked
 * up from Request.CustomerPId in the loaded list, so it reads as null until that list arrives.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Search;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

public class TokenRequestForm : ComponentBase
{
    /// <summary>
    /// When true, the customer heading, picker and details are not rendered, leaving only the
    /// cardholder section and the submit button.
    /// </summary>
    [CascadingParameter(Name = "CustomerRequest")] 
    public bool CustomerRequest { get; set; }
    
    [Parameter] [EditorRequired] public LightboxTokenRequest Request { get; set; } = null!;
    
    [Parameter] [EditorRequired] public Func<Task> OnSubmitAsync { get; set; } = null!;

    /// <summary>
    /// Each read searches Customers for a PublicId equal to Request.CustomerPId, so the result is
    /// null when the list is not loaded or has no match.
    /// </summary>
    private Customer? Customer
    {
        get => Customers?.FirstOrDefault(x => x.PublicId == Request.CustomerPId);
        set
        {
            // The id is written first because UseCustomerInformation reads the Customer getter,
            // which finds the new customer only through this id; a null value clears the id and
            // copies nothing.
            Request.CustomerPId = value?.PublicId;
            if (value == null)
                return;
            
            UseCustomerInformation(false);
        }
    }
    
    /// <summary>
    /// Null means "not loaded", and OnParametersSetAsync checks for it; if the query returns null
    /// Data, the next parameter set tries to load again.
    /// </summary>
    private List<Customer>? Customers { get; set; }
    
    /// <summary>
    /// Passed to the picker as its Loading flag while LoadCustomers waits on the service.
    /// </summary>
    private bool LoadingCustomers { get; set; }
    
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerService CustomerService { get; set; } = null!;
    
    [Parameter] [EditorRequired] public string ButtonText { get; set; } = string.Empty;

    /// <summary>
    /// Sequence numbers are fixed literals, so the diff stays stable whether or not the conditional
    /// customer block (1–9) is present.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        if (!CustomerRequest)
        {
            builder.OpenComponent<MudText>(1);
            builder.AddComponentParameter(2, "Class", "fw-bold");
            builder.AddComponentParameter(3, "Typo", Typo.subtitle1);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Customer Information")));
            builder.CloseComponent();

            builder.OpenComponent<MudDivider>(5);
            builder.AddComponentParameter(6, "Class", "mt-1 mb-4");
            builder.CloseComponent();

            builder.OpenComponent<MudGrid>(7);
            builder.AddComponentParameter(8, "Class", "mt-1 mb-12");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildCustomerSection);
            builder.CloseComponent();
        }

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex align-center gap-5");
        builder.OpenComponent<MudText>(12);
        builder.AddComponentParameter(13, "Class", "fw-bold");
        builder.AddComponentParameter(14, "Typo", Typo.subtitle1);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Cardholder Information")));
        builder.CloseComponent();
        builder.OpenComponent<MudSpacer>(16);
        builder.CloseComponent();
        builder.OpenComponent<MudButton>(17);
        // Calls the parameterless overload, which overwrites the cardholder fields instead of
        // filling only the null ones.
        builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UseCustomerInformation()));
        builder.AddComponentParameter(19, "Size", Size.Small);
        builder.AddComponentParameter(20, "Variant", Variant.Text);
        builder.AddComponentParameter(21, "Color", Color.Info);
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Use Customer Info")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudDivider>(23);
        builder.AddComponentParameter(24, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(25);
        builder.AddComponentParameter(26, "Class", "mb-12");
        builder.AddAttribute(27, "ChildContent", (RenderFragment)BuildCardholderSection);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "mt-auto");
        builder.OpenComponent<FormSubmissionButton>(30);
        // The validated object is the same Request that the text fields change, so submission
        // checks the values as they are currently entered.
        builder.AddComponentParameter(31, "ValidatableObject", Request);
        builder.AddComponentParameter(32, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(33, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The picker's Value and ValueChanged go through the Customer property, so picking or clearing
    /// a customer changes Request.CustomerPId directly.
    /// </summary>
    private void BuildCustomerSection(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<AutocompleteField<Customer>>(0);
            b.AddComponentParameter(1, "Label", "Selected Customer");
            b.AddComponentParameter(2, "SearchFunc", (Func<string, Task<IEnumerable<Customer>>>)SearchFunc);
            b.AddComponentParameter(3, "ToStringFunc", (Func<Customer, string?>)(x => x?.Name));
            b.AddComponentParameter(4, "RefreshFunc", (Func<Task>)LoadCustomers);
            b.AddComponentParameter(5, "Loading", LoadingCustomers);
            b.AddComponentParameter(6, "Disabled", CustomerRequest);
            b.AddComponentParameter(7, "IsRequired", true);
            b.AddComponentParameter(8, "Clearable", true);
            b.AddComponentParameter(9, "Value", Customer);
            b.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<Customer?>(this, value => Customer = value));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        // The detail items appear only once a customer has been resolved from the loaded list.
        if (Customer == null)
            return;

        BuildInfoItem(builder, 3, "Name", b => b.AddContent(0, Customer?.Name));
        BuildInfoItem(builder, 4, "Primary Email", b => b.AddContent(0, Customer?.PrimaryEmail?.Email));
        BuildInfoItem(builder, 5, "Primary Address", b =>
        {
            b.OpenElement(0, "div");
            // The address lines are read through the IAddress interface instead of the street
            // fields that the copy logic uses.
            b.AddContent(1, ((IAddress?)Customer?.PrimaryAddress)?.AddressLine1);
            b.CloseElement();
            b.OpenElement(2, "div");
            b.AddContent(3, ((IAddress?)Customer?.PrimaryAddress)?.AddressLine2);
            b.CloseElement();
        });
        BuildInfoItem(builder, 6, "Primary Phone", b => b.AddContent(0, Customer?.PrimaryPhone?.Phone));
    }

    /// <summary>
    /// Opening a region gives each item its own sequence scope, so the inner numbers 0–6 can repeat
    /// across calls while the caller's sequence keeps the items apart.
    /// </summary>
    private static void BuildInfoItem(RenderTreeBuilder builder, int sequence, string label, RenderFragment value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 6);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Class", "fw-bold");
            b.AddComponentParameter(2, "Typo", Typo.subtitle1);
            b.AddAttribute(3, "ChildContent", (RenderFragment)(t => t.AddContent(0, label)));
            b.CloseComponent();
            b.OpenComponent<MudText>(4);
            b.AddComponentParameter(5, "Typo", Typo.body1);
            b.AddAttribute(6, "ChildContent", value);
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The column widths add up per row at md: first and last name 6+6, street 6+6, and City 4 +
    /// State 5 + Zipcode 3 = 12; the email has no md, so it takes the full row.
    /// </summary>
    private void BuildCardholderSection(RenderTreeBuilder builder)
    {
        BuildTextField(builder, 0, "First Name", true, 6, Request.FirstName, value => Request.FirstName = value);
        BuildTextField(builder, 1, "Last Name", true, 6, Request.LastName, value => Request.LastName = value);
        BuildTextField(builder, 2, "Cardholder Email", true, null, Request.Email, value => Request.Email = value);
        BuildTextField(builder, 3, "Street 1", true, 6, Request.Street1, value => Request.Street1 = value);
        BuildTextField(builder, 4, "Street 2", false, 6, Request.Street2, value => Request.Street2 = value);
        BuildTextField(builder, 5, "City", true, 4, Request.City, value => Request.City = value);

        builder.OpenRegion(6);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 5);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b =>
        {
            // The state picker is built inline because it binds a USState? rather than a string,
            // so BuildTextField cannot be used; region 6 keeps its slot between City and Zipcode.
            b.OpenComponent<AutocompleteField<USState?>>(0);
            b.AddComponentParameter(1, "Label", "State");
            b.AddComponentParameter(2, "SearchFunc", (Func<string, Task<IEnumerable<USState?>>>)StateSearch.Search);
            b.AddComponentParameter(3, "ToStringFunc", (Func<USState?, string>)(x => x.Description()));
            b.AddComponentParameter(4, "IsRequired", true);
            b.AddComponentParameter(5, "Value", Request.State);
            b.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => Request.State = value));
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();

        BuildTextField(builder, 7, "Zipcode", true, 3, Request.Zipcode, value => Request.Zipcode = value);
    }

    private void BuildTextField(RenderTreeBuilder builder, int sequence, string label, bool isRequired, int? md, string? value, Action<string?> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        // When md is null the parameter is left out, so the MudItem keeps only xs 12 and spans the
        // row at every width.
        if (md.HasValue)
            builder.AddComponentParameter(1, "md", md.Value);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<TextField>(0);
            b.AddComponentParameter(1, "Label", label);
            // IsRequired is passed only when it is true; optional fields leave the component's
            // default in place.
            if (isRequired)
                b.AddComponentParameter(2, "IsRequired", true);
            b.AddComponentParameter(3, "Value", value);
            // The lambda passed by the caller writes into Request, so the next render sends the
            // updated value back through Value.
            b.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string?>(this, valueChanged));
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// This runs on every parameter set, but an invoice number that is already there is kept, and
    /// customers are fetched only once.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (string.IsNullOrWhiteSpace(Request.InvoiceNumber))
        {
            GenerateInvoiceNumber();
        }

        if (Customers != null)
            return;
        
        await LoadCustomers();
    }

    private async Task LoadCustomers()
    {
        LoadingCustomers = true;
        // Rendering before the await shows the loading indicator while the query is still pending.
        StateHasChanged();

        var request = new QueryCustomersRequest();
        var response = await CustomerService.Query(request);
        // The response goes to the snackbar handler before its Data is used, and Data is assigned
        // even when it is null.
        SnackbarErrorHandler.ShowResult(response);
        Customers = response.Data;
        
        LoadingCustomers = false;
        StateHasChanged();
    }
    
    private void GenerateInvoiceNumber()
    {
        // Gives 17 digits, from the year down to milliseconds in UTC, so two calls in the same
        // millisecond produce the same number.
        Request.InvoiceNumber = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
    }

    private Task<IEnumerable<Customer>> SearchFunc(string searchString)
    {
        // Filters the list that is already in memory, so typing in the picker does not call the
        // service.
        return Task.FromResult(CustomerSearch.Search(Customers!, searchString));
    }

    private void UseCustomerInformation()
    {
        UseCustomerInformation(true);
    }

    /// <summary>
    /// With forceReplace false, each field keeps its current value unless that value is null; for
    /// example, a City of "X" stays, while a null City takes the customer's city. An empty string
    /// is not null, so it is kept. Country is copied even though no field for it is rendered.
    /// </summary>
    private void UseCustomerInformation(bool forceReplace)
    {
        if (Customer == null)
            return;

        Request.Email = forceReplace ? Customer?.PrimaryEmail?.Email : Request.Email ?? Customer?.PrimaryEmail?.Email;
        Request.Street1 = forceReplace ? Customer?.PrimaryAddress?.Street1 : Request.Street1 ?? Customer?.PrimaryAddress?.Street1;
        Request.Street2 = forceReplace ? Customer?.PrimaryAddress?.Street2 : Request.Street2 ?? Customer?.PrimaryAddress?.Street2;
        Request.City = forceReplace ? Customer?.PrimaryAddress?.City : Request.City ?? Customer?.PrimaryAddress?.City;
        Request.State = forceReplace ? Customer?.PrimaryAddress?.State : Request.State ?? Customer?.PrimaryAddress?.State;
        Request.Zipcode = forceReplace ? Customer?.PrimaryAddress?.Zipcode : Request.Zipcode ?? Customer?.PrimaryAddress?.Zipcode;
        Request.Country = forceReplace ? Customer?.PrimaryAddress?.Country : Request.Country ?? Customer?.PrimaryAddress?.Country;

        // A business customer, or a missing one (the ?? true), stops here, so the name fields are
        // left as they were.
        if (Customer?.IsBusiness ?? true)
            return;

        // Only a name that splits into exactly two parts is used: "First Last" gives FirstName
        // "First" and LastName "Last", while a three-part name changes neither field. The names
        // are overwritten whatever forceReplace is.
        var name = Customer.Name.Split(' ');
        if (name.Length != 2)
            return;

        Request.FirstName = name[0];
        Request.LastName = name[1];
    }
}
