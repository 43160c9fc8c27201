/*
 * Renders an edit form for one customer and writes each edit straight back into the caller's
 * UpdateCustomerRequest. It has four sections: basic fields (name, status, business flag), then
 * one row per email, one per phone and one per address held in the request's collections. Every
 * input gets its current value from the request and has a ValueChanged callback that assigns the
 * new value back. Nothing is copied, so the parent that passed Request sees edits as they happen.
 * The final button gets the same Request object plus the parent's submit callback. Validation and
 * submission are therefore both handled outside this component.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

/// <summary>
/// Has no fields of its own: all state lives in the three parameters, so rendering depends only on
/// what the parent supplies.
/// </summary>
public class UpdateCustomerForm: ComponentBase
{
    /// <summary>
    /// The object being edited, shared by reference with the parent. Because the setters below
    /// assign its members, UpdateCustomerRequest must be a class, and its Emails, Phones and
    /// Addresses must not be null, or the foreach loops throw NullReferenceException while
    /// rendering.
    /// </summary>
    [Parameter, EditorRequired]
    public UpdateCustomerRequest Request { get; set; } = default!;
    /// <summary>
    /// Passed through unchanged to the submission button; this component never invokes it itself.
    /// </summary>
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = default!;
    /// <summary>
    /// Caption for the submission button, forwarded as is; the empty-string default only applies if
    /// a parent omits a parameter that is marked EditorRequired.
    /// </summary>
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;

    /// <summary>
    /// Builds the whole tree in one pass. Sequence numbers are fixed per position, not per item, so
    /// they repeat across loop iterations. Blazor's diff then pairs the repeated rows by order,
    /// because no key is set. Every Open call must be matched by a Close in the same nesting order,
    /// or the render tree is malformed.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Outermost div wraps all four sections; it stays open until the CloseElement just before
        // the submission button's div.
        __builder.OpenElement(0, "div");
        __builder.OpenComponent<MudBlazor.MudText>(1);
        __builder.AddComponentParameter(2, "Class", "fw-bold");
        // The same Class and Typo pair is used for all four section headings, so changing one
        // heading's style means changing all four.
        __builder.AddComponentParameter(3, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo)7));
        // Static child content: the heading text is emitted as raw markup, and the surrounding
        // newlines are only whitespace.
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.AddMarkupContent(5, "\n        Customer Information\n    ");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(6, "\n    ");
        __builder.OpenComponent<MudBlazor.MudDivider>(7);
        __builder.AddComponentParameter(8, "Class", "mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(9, "\n    ");
        // First grid holds the basic fields; the mb-12 class sets the gap before the email
        // section.
        __builder.OpenComponent<MudBlazor.MudGrid>(10);
        __builder.AddComponentParameter(11, "Class", "mb-12");
        __builder.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudItem>(13);
            // md 6 plus md 6 puts Name and Status side by side on medium screens (6 + 6 = 12
            // columns). xs 12 stacks them one per row on small screens.
            __builder2.AddComponentParameter(14, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6));
            __builder2.AddComponentParameter(15, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
            __builder2.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // TextField is a project control; it receives the value and a change callback in
                // place of a two-way binding.
                __builder3.OpenComponent<Controls.TextField>(17);
                __builder3.AddComponentParameter(18, "Label", "Name");
                __builder3.AddComponentParameter(19, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder3.AddComponentParameter(20, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Request.Name));
                // The inferred callback assigns the typed value into Request.Name. Passing
                // Request.Name as the last argument only lets the helper infer the string type; it
                // is not a stored copy.
                __builder3.AddComponentParameter(21, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => Request.Name = __value, Request.Name))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(22, "\n        ");
            __builder2.OpenComponent<MudBlazor.MudItem>(23);
            __builder2.AddComponentParameter(24, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6));
            __builder2.AddComponentParameter(25, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
            __builder2.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // Dropdown typed on the enum itself, so the selected value is written back as a
                // CustomerStatus with no string parsing.
                __builder3.OpenComponent<Controls.DropdownControl<CustomerStatus>>(27);
                __builder3.AddComponentParameter(28, "Label", "Status");
                // Offers every declared CustomerStatus value. The list is rebuilt on each render,
                // in the order Enum.GetValues returns, which is sorted by underlying value.
                __builder3.AddComponentParameter(29, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<CustomerStatus>>(Enumerable.ToList<CustomerStatus>((IEnumerable<CustomerStatus>)Enum.GetValues<CustomerStatus>())));
                // Display text for each option comes from the Description extension; the stored
                // value is still the enum member.
                __builder3.AddComponentParameter(30, "DisplayFunc", new Func<CustomerStatus, string>((CustomerStatus x) => x.Description()));
                __builder3.AddComponentParameter(31, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder3.AddComponentParameter(32, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CustomerStatus>(Request.Status));
                __builder3.AddComponentParameter(33, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<CustomerStatus>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<CustomerStatus>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<CustomerStatus>((object)this, __value => Request.Status = __value, Request.Status))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(34, "\n        ");
            __builder2.OpenComponent<MudBlazor.MudItem>(35);
            __builder2.AddComponentParameter(36, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
            __builder2.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // Full-width row (xs 12 with no md override) for the business flag.
                __builder3.OpenComponent<Controls.CheckboxField>(38);
                __builder3.AddComponentParameter(39, "Label", "Save As Business");
                __builder3.AddComponentParameter(40, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Request.IsBusiness));
                // Toggling the checkbox sets Request.IsBusiness directly, the same way the text
                // fields above write their values.
                __builder3.AddComponentParameter(41, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => Request.IsBusiness = __value, Request.IsBusiness))));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        // Closes the first grid's section. What follows repeats the heading, divider and list-div
        // pattern three times, once each for emails, phones and addresses.
        __builder.AddMarkupContent(42, "\n\n    ");
        __builder.OpenComponent<MudBlazor.MudText>(43);
        __builder.AddComponentParameter(44, "Class", "fw-bold");
        __builder.AddComponentParameter(45, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo)7));
        __builder.AddAttribute(46, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.AddMarkupContent(47, "\n        Email Addresses\n    ");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(48, "\n    ");
        __builder.OpenComponent<MudBlazor.MudDivider>(49);
        __builder.AddComponentParameter(50, "Class", "mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(51, "\n    ");
        // Container for the email rows; it is opened here and closed after the loop, so every
        // iteration adds its grid inside it. An empty Emails collection leaves the heading and an
        // empty div.
        __builder.OpenElement(52, "div");
        __builder.AddAttribute(53, "class", "mb-10");

        // Renders one row per existing email. There is no add or remove control, so the form only
        // edits entries the request already holds.
        foreach (var email in Request.Emails)
        {
            // Every row shares sequence 54. With two emails, for example, both grids carry
            // sequence 54, and on re-render the first old row is matched to the first new one by
            // position.
            __builder.OpenComponent<MudBlazor.MudGrid>(54);
            __builder.AddComponentParameter(55, "Class", "mb-2");
            __builder.AddAttribute(56, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<MudBlazor.MudItem>(57);
                __builder2.AddComponentParameter(58, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(59, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // The foreach variable is fresh on each iteration, so the lambda below
                    // captures this row's own item and edits land on the right email.
                    __builder3.OpenComponent<Controls.TextField>(60);
                    // Empty label means the field shows no caption; the section heading above
                    // serves as the only label.
                    __builder3.AddComponentParameter(61, "Label", "");
                    __builder3.AddComponentParameter(62, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(63, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(email.Email));
                    // Assigns into the item inside Request.Emails rather than replacing it in the
                    // collection, so the element type must be a class for the edit to persist.
                    __builder3.AddComponentParameter(64, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => email.Email = __value, email.Email))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        __builder.CloseElement();
        __builder.AddMarkupContent(65, "\n\n    ");
        __builder.OpenComponent<MudBlazor.MudText>(66);
        __builder.AddComponentParameter(67, "Class", "fw-bold");
        __builder.AddComponentParameter(68, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo)7));
        __builder.AddAttribute(69, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.AddMarkupContent(70, "\n        Phone Numbers\n    ");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(71, "\n    ");
        __builder.OpenComponent<MudBlazor.MudDivider>(72);
        __builder.AddComponentParameter(73, "Class", "mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(74, "\n    ");
        // Phone rows follow the same pattern as the email rows: a container div, then one
        // full-width required field per item.
        __builder.OpenElement(75, "div");
        __builder.AddAttribute(76, "class", "mb-10");

        // Iterates Request.Phones; an empty collection renders only the heading and an empty div.
        foreach (var phone in Request.Phones)
        {
            __builder.OpenComponent<MudBlazor.MudGrid>(77);
            __builder.AddComponentParameter(78, "Class", "mb-2");
            __builder.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<MudBlazor.MudItem>(80);
                __builder2.AddComponentParameter(81, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(82, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<Controls.TextField>(83);
                    __builder3.AddComponentParameter(84, "Label", "");
                    __builder3.AddComponentParameter(85, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(86, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(phone.Phone));
                    // Writes the edited number back onto the captured phone item, exactly as the
                    // email rows do.
                    __builder3.AddComponentParameter(87, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => phone.Phone = __value, phone.Phone))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        __builder.CloseElement();
        __builder.AddMarkupContent(88, "\n\n    ");
        __builder.OpenComponent<MudBlazor.MudText>(89);
        __builder.AddComponentParameter(90, "Class", "fw-bold");
        __builder.AddComponentParameter(91, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo)7));
        __builder.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.AddMarkupContent(93, "\n        Addresses\n    ");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(94, "\n    ");
        __builder.OpenComponent<MudBlazor.MudDivider>(95);
        __builder.AddComponentParameter(96, "Class", "mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(97, "\n    ");
        // Container for the address rows. Each address renders as one grid holding five fields.
        __builder.OpenElement(98, "div");
        __builder.AddAttribute(99, "class", "mb-10");

        // One grid per address. Street 1 and Street 2 share the first line (6 + 6); City, State
        // and Zipcode share the second (4 + 5 + 3 = 12 columns) on medium screens.
        foreach(var address in Request.Addresses)
        {
            __builder.OpenComponent<MudBlazor.MudGrid>(100);
            __builder.AddComponentParameter(101, "Class", "mb-2");
            __builder.AddAttribute(102, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<MudBlazor.MudItem>(103);
                // xs 12 on every address field collapses the layout to one field per line on small
                // screens.
                __builder2.AddComponentParameter(104, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6));
                __builder2.AddComponentParameter(105, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(106, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<Controls.TextField>(107);
                    __builder3.AddComponentParameter(108, "Label", "Street 1");
                    __builder3.AddComponentParameter(109, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(110, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(address.Street1));
                    __builder3.AddComponentParameter(111, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => address.Street1 = __value, address.Street1))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(112, "\n                ");
                __builder2.OpenComponent<MudBlazor.MudItem>(113);
                __builder2.AddComponentParameter(114, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6));
                __builder2.AddComponentParameter(115, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(116, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // Street 2 is the only address field not marked IsRequired, and it is instead
                    // Clearable, so it may be left blank.
                    __builder3.OpenComponent<Controls.TextField>(117);
                    __builder3.AddComponentParameter(118, "Label", "Street 2");
                    __builder3.AddComponentParameter(119, "Clearable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(120, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(address.Street2));
                    __builder3.AddComponentParameter(121, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => address.Street2 = __value, address.Street2))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(122, "\n                ");
                __builder2.OpenComponent<MudBlazor.MudItem>(123);
                // City at md 4 starts the second line; the three widths here are chosen to total
                // exactly 12.
                __builder2.AddComponentParameter(124, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(4));
                __builder2.AddComponentParameter(125, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(126, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<Controls.TextField>(127);
                    __builder3.AddComponentParameter(128, "Label", "City");
                    __builder3.AddComponentParameter(129, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(130, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(address.City));
                    __builder3.AddComponentParameter(131, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => address.City = __value, address.City))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(132, "\n                ");
                __builder2.OpenComponent<MudBlazor.MudItem>(133);
                __builder2.AddComponentParameter(134, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
                __builder2.AddComponentParameter(135, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(136, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // Autocomplete over a nullable USState, so the field can hold no selection
                    // until the user picks one.
                    __builder3.OpenComponent<Controls.AutocompleteField<USState?>>(137);
                    __builder3.AddComponentParameter(138, "Label", "State");
                    // Options are produced by StateSearch.Search from the typed text; it is passed
                    // as a method group cast to the exact delegate type the control expects.
                    __builder3.AddComponentParameter(139, "SearchFunc", (Func<string, Task<IEnumerable<USState?>>>)StateSearch.Search);
                    // Text shown for a chosen state comes from the Description extension applied
                    // to the nullable value.
                    __builder3.AddComponentParameter(140, "ToStringFunc", new Func<USState?, string>((USState? x) => x.Description()));
                    __builder3.AddComponentParameter(141, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(142, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<USState?>(address.State));
                    // The selected state, or null, is assigned to address.State on the captured
                    // address item.
                    __builder3.AddComponentParameter(143, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<USState?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<USState?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<USState?>((object)this, __value => address.State = __value, address.State))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(144, "\n                ");
                __builder2.OpenComponent<MudBlazor.MudItem>(145);
                __builder2.AddComponentParameter(146, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
                __builder2.AddComponentParameter(147, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                __builder2.AddAttribute(148, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<Controls.TextField>(149);
                    __builder3.AddComponentParameter(150, "Label", "Zipcode");
                    __builder3.AddComponentParameter(151, "IsRequired", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(152, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(address.Zipcode));
                    __builder3.AddComponentParameter(153, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => address.Zipcode = __value, address.Zipcode))));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        // Closes the address container div opened before the loop.
        __builder.CloseElement();
        // Closes the outermost div opened at the start of the method; the button below sits
        // outside it as a sibling.
        __builder.CloseElement();
        __builder.AddMarkupContent(154, "\n\n");
        // The mt-auto class sits on the wrapper div, not on the button.
        __builder.OpenElement(155, "div");
        __builder.AddAttribute(156, "class", "mt-auto");
        // FormSubmissionButton receives the validation target, the parent's callback and the
        // caption; what it checks before calling back happens inside that control.
        __builder.OpenComponent<Controls.FormSubmissionButton>(157);
        // The same Request instance that all fields write into is cast to IValidatable, so
        // validation sees every edit made above. This cast requires UpdateCustomerRequest to
        // implement IValidatable.
        __builder.AddComponentParameter(158, "ValidatableObject", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IValidatable>((IValidatable)Request));
        // Handed over without wrapping, so the parent's callback runs with no extra state from
        // this form.
        __builder.AddComponentParameter(159, "OnSubmitAsync", OnSubmitAsync);
        __builder.AddComponentParameter(160, "ButtonText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ButtonText));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
