/*
 * Renders a customer search form with two optional filters, status and customer type, plus a
 * submit button. The filters write straight into the caller's QueryCustomersRequest, and the
 * button is bound to that same request. Status maps directly to Request.Status. Type goes through
 * a private enum that is translated to and from the request's nullable IsBusiness flag, so the
 * dropdown shows a named choice while the request keeps a three-state boolean. The submit button
 * receives the request as IValidatable together with the caller's OnSubmitAsync callback.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.RazorLib.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

public class QueryCustomersForm : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        builder.OpenComponent<MudText>(1);
        builder.AddComponentParameter(2, "Class", "fw-bold");
        builder.AddComponentParameter(3, "Typo", Typo.subtitle1);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(title => title.AddContent(5, "Customer Information")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(6);
        builder.AddComponentParameter(7, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(8);
        builder.AddComponentParameter(9, "Class", "mb-12");
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(11);
            grid.AddComponentParameter(12, "md", 6);
            grid.AddComponentParameter(13, "xs", 12);
            grid.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DropdownControl<CustomerStatus?>>(15);
                item.AddComponentParameter(16, "Label", "Status");
                // The values are cast to the nullable type so the list matches the dropdown's item
                // type and a cleared selection can be held as null.
                item.AddComponentParameter(17, "Items", Enum.GetValues<CustomerStatus>().Cast<CustomerStatus?>().ToList());
                item.AddComponentParameter(18, "DisplayFunc", new Func<CustomerStatus?, string>(x => ((Enum)x!).Description()));
                item.AddComponentParameter(19, "Clearable", true);
                item.AddComponentParameter(20, "Value", Request.Status);
                item.AddComponentParameter(21, "ValueChanged",
                    EventCallback.Factory.Create<CustomerStatus?>(this, value => Request.Status = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(22);
            grid.AddComponentParameter(23, "md", 6);
            grid.AddComponentParameter(24, "xs", 12);
            grid.AddAttribute(25, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DropdownControl<CustomerType?>>(26);
                item.AddComponentParameter(27, "Label", "Type");
                item.AddComponentParameter(28, "Items", Enum.GetValues<CustomerType>().Cast<CustomerType?>().ToList());
                item.AddComponentParameter(29, "DisplayFunc", new Func<CustomerType?, string>(x => ((Enum)x!).Description()));
                item.AddComponentParameter(30, "Clearable", true);
                // This binds to the computed SearchType rather than to a stored field, so the
                // shown choice is derived from Request.IsBusiness on every render.
                item.AddComponentParameter(31, "Value", SearchType);
                item.AddComponentParameter(32, "ValueChanged",
                    EventCallback.Factory.Create<CustomerType?>(this, value => SearchType = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "mt-auto");
        builder.OpenComponent<FormSubmissionButton>(35);
        // The same Request instance that the dropdowns mutate is passed here, so the button works
        // with the filters as they are currently chosen.
        builder.AddComponentParameter(36, "ValidatableObject", (IValidatable)Request);
        builder.AddComponentParameter(37, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(38, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }

    [Parameter, EditorRequired]
    public QueryCustomersRequest Request { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    /// <summary>
    /// Example: IsBusiness true reads as Business, false reads as Individual, and null reads as no
    /// selection. In the other direction, setting Business stores true, Individual stores false,
    /// and clearing (null) stores null, so each of the three states round-trips unchanged.
    /// </summary>
    private CustomerType? SearchType
    {
        get => Request.IsBusiness is { } isBusiness
            ? isBusiness ? CustomerType.Business : CustomerType.Individual
            : null;

        set => Request.IsBusiness = value switch
        {
            CustomerType.Individual => false,
            CustomerType.Business => true,
            _ => null
        };
    }

    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;

    /// <summary>
    /// Only the member names matter here: the switch in SearchType maps each member explicitly, so
    /// the members' numeric values are not relied on.
    /// </summary>
    private enum CustomerType
    {
        Individual,
        Business
    }
}
