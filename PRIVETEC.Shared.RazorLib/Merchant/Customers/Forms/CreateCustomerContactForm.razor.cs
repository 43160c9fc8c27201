/*
 * Renders a customer-contact entry form whose inputs write directly into the parent-supplied
 * request object: a name section with first and last name, and a second section with email, phone,
 * two street lines, city, state and zipcode. Each input reads its current value from the request
 * and writes edits back through a callback. Submission is handed to a separate button component
 * that receives the same request and the parent's submit delegate, so this component never submits
 * anything itself.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Utilities.Search;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

/// <summary>
/// Builds its markup by hand in BuildRenderTree rather than from a template, so every element,
/// component and attribute carries a literal sequence number that Blazor uses to match frames
/// between renders.
/// </summary>
public class CreateCustomerContactForm : ComponentBase
{
    /// <summary>
    /// Shared, mutable object that every input writes into; it and its PrimaryEmail, PrimaryPhone
    /// and PrimaryAddress members must be non-null before the first render, because rendering
    /// dereferences them without checks.
    /// </summary>
    [Parameter, EditorRequired]
    public CreateCustomerContactRequest Request { get; set; } = null!;
    /// <summary>
    /// Passed through unchanged to the submission button; this component never invokes it.
    /// </summary>
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;
    /// <summary>
    /// Forwarded as-is to the submission button as its label.
    /// </summary>
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;

    /// <summary>
    /// Sequence numbers run from 0 to 124 and rise in source order. When adding or moving frames,
    /// give them new unique literal numbers rather than renumbering existing ones, so Blazor's
    /// diffing keeps matching unchanged frames to their old positions.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // This outer div wraps both field sections and is closed before the submit area starts, so
        // the button renders as a sibling after it.
        builder.OpenElement(0, "div");

        builder.OpenComponent<MudText>(1);
        builder.AddComponentParameter(2, "Class", "fw-bold");
        builder.AddComponentParameter(3, "Typo", Typo.subtitle1);
        // ChildContent is passed as a RenderFragment lambda, and its nested builder continues the
        // same sequence numbering. Here that is 5.
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
        {
            header.AddMarkupContent(5, "\n        Contact Information\n    ");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\n    ");
        builder.OpenComponent<MudDivider>(7);
        builder.AddComponentParameter(8, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n    ");

        // MudGrid lays items out on a 12-column grid. In each MudItem, xs is the width on small
        // screens and md the width from medium screens up.
        builder.OpenComponent<MudGrid>(10);
        builder.AddComponentParameter(11, "Class", "mb-12");
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(13);
            // A width of 6 of 12 puts First Name and Last Name side by side from medium screens
            // up; xs 12 stacks them full width below that.
            grid.AddComponentParameter(14, "md", 6);
            grid.AddComponentParameter(15, "xs", 12);
            grid.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(17);
                item.AddComponentParameter(18, "Label", "First Name");
                item.AddComponentParameter(19, "IsRequired", true);
                item.AddComponentParameter(20, "AutoFocus", true);
                // Value is read from the request on every render, so changes made to the request
                // elsewhere show up after the next re-render.
                item.AddComponentParameter(21, "Value", Request.FirstName);
                // Creating the callback with this as receiver makes the component re-render after
                // each edit; the lambda only assigns the new string into the request and does no
                // validation of its own.
                item.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.FirstName = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(23, "\n        ");

            grid.OpenComponent<MudItem>(24);
            grid.AddComponentParameter(25, "md", 6);
            grid.AddComponentParameter(26, "xs", 12);
            grid.AddAttribute(27, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(28);
                item.AddComponentParameter(29, "Label", "Last Name");
                item.AddComponentParameter(30, "IsRequired", true);
                item.AddComponentParameter(31, "Value", Request.LastName);
                item.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.LastName = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(33, "\n\n    ");

        // Opens the second section, which holds the primary email, phone and address fields.
        builder.OpenComponent<MudText>(34);
        builder.AddComponentParameter(35, "Class", "fw-bold");
        builder.AddComponentParameter(36, "Typo", Typo.subtitle1);
        builder.AddAttribute(37, "ChildContent", (RenderFragment)(header =>
        {
            header.AddMarkupContent(38, "\n        Contact Information\n    ");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(39, "\n    ");
        builder.OpenComponent<MudDivider>(40);
        builder.AddComponentParameter(41, "Class", "mt-1 mb-4");
        builder.CloseComponent();
        builder.AddMarkupContent(42, "\n    ");

        builder.OpenComponent<MudGrid>(43);
        builder.AddComponentParameter(44, "Class", "mb-12");
        builder.AddAttribute(45, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(46);
            grid.AddComponentParameter(47, "md", 6);
            grid.AddComponentParameter(48, "xs", 12);
            grid.AddAttribute(49, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(50);
                item.AddComponentParameter(51, "Label", "Primary Email");
                item.AddComponentParameter(52, "IsRequired", true);
                // The email value lives on the nested PrimaryEmail object, not on the request
                // itself.
                item.AddComponentParameter(53, "Value", Request.PrimaryEmail.Email);
                item.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.PrimaryEmail.Email = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(55, "\n        ");

            grid.OpenComponent<MudItem>(56);
            grid.AddComponentParameter(57, "md", 6);
            grid.AddComponentParameter(58, "xs", 12);
            grid.AddAttribute(59, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(60);
                item.AddComponentParameter(61, "Label", "Primary Phone");
                // The pattern mask uses 0 as a digit placeholder, so input is shaped as three
                // digits, a space, three digits, a space and four digits. For example, typing
                // 5551234567 shows as 555 123 4567.
                item.AddComponentParameter(62, "Mask", (IMask)new PatternMask("000 000 0000"));
                item.AddComponentParameter(63, "IsRequired", true);
                item.AddComponentParameter(64, "Value", Request.PrimaryPhone.Phone);
                item.AddComponentParameter(65, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.PrimaryPhone.Phone = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(66, "\n        ");

            grid.OpenComponent<MudItem>(67);
            grid.AddComponentParameter(68, "md", 6);
            grid.AddComponentParameter(69, "xs", 12);
            grid.AddAttribute(70, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(71);
                item.AddComponentParameter(72, "Label", "Street 1");
                item.AddComponentParameter(73, "IsRequired", true);
                item.AddComponentParameter(74, "Value", Request.PrimaryAddress.Street1);
                item.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.PrimaryAddress.Street1 = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(76, "\n        ");

            grid.OpenComponent<MudItem>(77);
            grid.AddComponentParameter(78, "md", 6);
            grid.AddComponentParameter(79, "xs", 12);
            grid.AddAttribute(80, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(81);
                item.AddComponentParameter(82, "Label", "Street 2");
                // This is the one address field with no IsRequired flag; it is clearable instead,
                // so the user can empty the optional second street line.
                item.AddComponentParameter(83, "Clearable", true);
                item.AddComponentParameter(84, "Value", Request.PrimaryAddress.Street2);
                item.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.PrimaryAddress.Street2 = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(86, "\n        ");

            grid.OpenComponent<MudItem>(87);
            // City (4), State (5) and Zipcode (3) add up to 12 columns, so the three share one row
            // from medium screens up.
            grid.AddComponentParameter(88, "md", 4);
            grid.AddComponentParameter(89, "xs", 12);
            grid.AddAttribute(90, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(91);
                item.AddComponentParameter(92, "Label", "City");
                item.AddComponentParameter(93, "IsRequired", true);
                item.AddComponentParameter(94, "Value", Request.PrimaryAddress.City);
                item.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.PrimaryAddress.City = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(96, "\n        ");

            grid.OpenComponent<MudItem>(97);
            grid.AddComponentParameter(98, "md", 5);
            grid.AddComponentParameter(99, "xs", 12);
            grid.AddAttribute(100, "ChildContent", (RenderFragment)(item =>
            {
                // The generic argument is the nullable USState?, so an unselected state is a legal
                // value both in the field and on PrimaryAddress.State.
                item.OpenComponent<AutocompleteField<USState?>>(101);
                item.AddComponentParameter(102, "Label", "State");
                // The method group is cast explicitly so the parameter receives exactly the
                // delegate type the autocomplete expects for turning typed text into candidate
                // states.
                item.AddComponentParameter(103, "SearchFunc", (Func<string, Task<IEnumerable<USState?>>>)StateSearch.Search);
                // Each candidate and the selected value are shown through the Description
                // extension rather than the enum member name.
                item.AddComponentParameter(104, "ToStringFunc", (Func<USState?, string>)(state => state.Description()));
                item.AddComponentParameter(105, "IsRequired", true);
                item.AddComponentParameter(106, "Value", Request.PrimaryAddress.State);
                // The callback type matches the nullable state, so clearing the selection stores
                // null in the request.
                item.AddComponentParameter(107, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => Request.PrimaryAddress.State = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(108, "\n        ");

            grid.OpenComponent<MudItem>(109);
            grid.AddComponentParameter(110, "md", 3);
            grid.AddComponentParameter(111, "xs", 12);
            grid.AddAttribute(112, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<TextField>(113);
                item.AddComponentParameter(114, "Label", "Zipcode");
                item.AddComponentParameter(115, "IsRequired", true);
                item.AddComponentParameter(116, "Value", Request.PrimaryAddress.Zipcode);
                item.AddComponentParameter(117, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Request.PrimaryAddress.Zipcode = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        // Closes the fields wrapper opened at sequence 0; this must come before the submit area is
        // opened.
        builder.CloseElement();
        builder.AddMarkupContent(118, "\n\n");

        // The mt-auto class pushes the submit area to the bottom when the surrounding container is
        // a flex column.
        builder.OpenElement(119, "div");
        builder.AddAttribute(120, "class", "mt-auto");
        builder.OpenComponent<FormSubmissionButton>(121);
        // The button receives the live request object, so whatever checks it performs see the
        // values typed so far without any copying step.
        builder.AddComponentParameter(122, "ValidatableObject", Request);
        builder.AddComponentParameter(123, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(124, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
