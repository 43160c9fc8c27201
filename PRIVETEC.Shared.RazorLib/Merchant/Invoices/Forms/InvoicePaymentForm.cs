/*
 * Renders a payment form for a sale request with three parts: cardholder name and email, a billing
 * address, and a submit button. The render tree is built by hand rather than from markup. Each
 * input's change callback writes straight into the matching property of Request, so the form edits
 * the caller's object in place. The submit button is handed that same object together with
 * OnSubmitAsync. The helper methods wrap their output in regions, so each caller picks one
 * sequence number and the helper's inner numbers can restart at 0.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Sale;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms
{
    public class InvoicePaymentForm : ComponentBase
    {
        /// <summary>
        /// The fields below assign into this object directly, so the parent's instance sees each
        /// edit as soon as it is made.
        /// </summary>
        [Parameter, EditorRequired]
        public ISaleRequest Request { get; set; } = null!;

        [Parameter, EditorRequired]
        public Func<Task> OnSubmitAsync { get; set; } = default!;

        [Inject]
        private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

        [Inject]
        private ICustomerService CustomerService { get; set; } = null!;

        [Parameter, EditorRequired]
        public string ButtonText { get; set; } = string.Empty;

        /// <summary>
        /// The top-level sequence numbers run from 0 to 14, each used at a single call site, so the
        /// renderer can match frames between renders. Nested fragments have their own numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            AddSectionHeader(builder, 1, "Cardholder Information");
            builder.OpenComponent<MudGrid>(2);
            builder.AddComponentParameter(3, "Class", "mb-12");
            // MudGrid runs this fragment when it renders its content, so it reads the current
            // Request values each time.
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(grid =>
            {
                AddGridItem(grid, 0, 6, 12, TextFieldContent("First Name", Request.FirstName, value => Request.FirstName = value, true));
                AddGridItem(grid, 1, 6, 12, TextFieldContent("Last Name", Request.LastName, value => Request.LastName = value, true));
                AddGridItem(grid, 2, null, 12, TextFieldContent("Cardholder Email", Request.Email, value => Request.Email = value, true));
            }));
            builder.CloseComponent();

            AddSectionHeader(builder, 5, "Billing Address");
            builder.OpenComponent<MudGrid>(6);
            builder.AddComponentParameter(7, "Class", "mb-12");
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(grid =>
            {
                AddGridItem(grid, 0, 6, 12, TextFieldContent("Street 1", Request.Street1, value => Request.Street1 = value, true));
                AddGridItem(grid, 1, 6, 12, TextFieldContent("Street 2", Request.Street2, value => Request.Street2 = value));
                AddGridItem(grid, 2, 4, 12, TextFieldContent("City", Request.City, value => Request.City = value, true));
                // State is picked from a nullable USState list. Options come from
                // StateSearch.Search and are shown through Description().
                AddGridItem(grid, 3, 5, 12, item =>
                {
                    item.OpenComponent<AutocompleteField<USState?>>(0);
                    item.AddComponentParameter(1, "Label", "State");
                    item.AddComponentParameter(2, "SearchFunc", (Func<string, Task<IEnumerable<USState?>>>)StateSearch.Search);
                    item.AddComponentParameter(3, "ToStringFunc", (Func<USState?, string>)(x => x.Description()));
                    item.AddComponentParameter(4, "IsRequired", true);
                    item.AddComponentParameter(5, "Value", Request.State);
                    item.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => Request.State = value));
                    item.CloseComponent();
                });
                AddGridItem(grid, 4, 3, 12, TextFieldContent("Zipcode", Request.Zipcode, value => Request.Zipcode = value, true));
            }));
            builder.CloseComponent();

            // The form's div closes here, so the button div after it is a sibling of the form
            // rather than a child.
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "mt-auto");
            builder.OpenComponent<FormSubmissionButton>(11);
            // The button gets the same Request instance the fields write to, so it works with the
            // values the user has entered.
            builder.AddComponentParameter(12, "ValidatableObject", Request);
            builder.AddComponentParameter(13, "OnSubmitAsync", OnSubmitAsync);
            builder.AddComponentParameter(14, "ButtonText", ButtonText);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private static void AddSectionHeader(RenderTreeBuilder builder, int sequence, string title)
        {
            // The region gives the header and divider their own sequence scope starting at 0. That
            // lets the same helper be called at 1 and at 5 without clashing numbers.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Class", "fw-bold");
            builder.AddComponentParameter(2, "Typo", Typo.h5);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
            builder.CloseComponent();
            builder.OpenComponent<MudDivider>(4);
            builder.AddComponentParameter(5, "Class", "mt-1 mb-4");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void AddGridItem(RenderTreeBuilder builder, int sequence, int? md, int xs, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            // When md is null the parameter is not set, so MudItem keeps its own default. The
            // email item passes null, for example, and sets only xs=12.
            if (md.HasValue)
            {
                builder.AddComponentParameter(1, "md", md.Value);
            }
            builder.AddComponentParameter(2, "xs", xs);
            builder.AddComponentParameter(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The fragment captures the value passed at call time. Because BuildRenderTree runs on
        /// every render, each render brings in the latest value. Optional fields leave out
        /// IsRequired entirely rather than passing false.
        /// </summary>
        private RenderFragment TextFieldContent(string label, string value, Action<string> setValue, bool isRequired = false) => builder =>
        {
            builder.OpenComponent<TextField>(0);
            builder.AddComponentParameter(1, "Label", label);
            if (isRequired)
            {
                builder.AddComponentParameter(2, "IsRequired", true);
            }
            builder.AddComponentParameter(3, "Value", value);
            // The callback's receiver is this component, so after a field changes, ComponentBase
            // re-renders this form.
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
        };
    }
}
