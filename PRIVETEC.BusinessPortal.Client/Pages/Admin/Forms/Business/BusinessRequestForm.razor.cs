/*
 * Renders an edit form for a business request: a MudForm bound to the request and its validator,
 * with three headed sections of grid-laid-out inputs, then a submit button. Every input reads its
 * current value from the request and writes edits straight back into it, so the passed-in object
 * is changed in place as the user types. The section builders call AddSection, which wraps their
 * fields in a grid; each field is placed by AddGridItem and built by AddTextField or the state
 * picker. Each helper opens its own region, so small sequence numbers can be reused inside every
 * helper call.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Utilities.Search;
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Forms.Business
{
    #pragma warning disable 1591
    public class BusinessRequestForm : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning restore 1591

        /// <summary>
        /// Must be set before rendering: it and its PrimaryEmail, PrimaryPhone and PrimaryAddress
        /// members are dereferenced without null checks, so a null one throws during render.
        /// </summary>
        [Parameter]
        public UpdateBusinessRequest BusinessRequest { get; set; }

        /// <summary>
        /// Not called here; it is passed unchanged to SubmitFormButton.
        /// </summary>
        [Parameter]
        public Func<Task> OnSubmitAsync { get; set; }

        [Parameter]
        public string ButtonText { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudForm>(0);
            builder.AddComponentParameter(1, "Model", BusinessRequest);
            // The cast fixes the delegate type MudForm receives, so the form validates each field
            // through the request's own validator.
            builder.AddComponentParameter(2, "Validation", (Func<object, string, Task<IEnumerable<string>>>)BusinessRequest.Validator.ValidateValue);
            // MudForm invokes this method when it renders its child content, so the sections
            // appear inside the form.
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildFormContent);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n\n");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "mt-auto");
            builder.OpenComponent<SubmitFormButton>(7);
            builder.AddComponentParameter(8, "ButtonText", ButtonText);
            builder.AddComponentParameter(9, "OnSubmitAsync", OnSubmitAsync);
            // Read at render time, so the button sees the result the request holds as of this
            // render.
            builder.AddComponentParameter(10, "ValidationResult", BusinessRequest.ValidationResult);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Sections take even sequence numbers (0, 2, 4) and the separating markup takes the
            // odd ones, which keeps positions stable between renders.
            AddSection(builder, 0, "General Information", BuildGeneralInformation);
            builder.AddMarkupContent(1, "\n\n\n    ");
            AddSection(builder, 2, "Contact Information", BuildContactInformation);
            builder.AddMarkupContent(3, "\n\n\n    ");
            AddSection(builder, 4, "Primary Address", BuildPrimaryAddress);
        }

        private void BuildGeneralInformation(RenderTreeBuilder builder)
        {
            // md 6 gives half of the 12-column row on medium screens, so Legal Name and DBA Name
            // share one row.
            AddGridItem(builder, 0, 6, item => AddTextField(item, 0, "Legal Name",
                () => BusinessRequest.LegalName,
                BusinessRequest.LegalName,
                value => BusinessRequest.LegalName = value));
            builder.AddMarkupContent(1, "\n        ");
            // Passing onClear makes AddTextField render this field as optional with a clear button
            // that sets the value to null, instead of marking it required.
            AddGridItem(builder, 2, 6, item => AddTextField(item, 0, "DBA Name",
                () => BusinessRequest.DbaName,
                BusinessRequest.DbaName,
                value => BusinessRequest.DbaName = value,
                onClear: () => BusinessRequest.DbaName = null));
        }

        private void BuildContactInformation(RenderTreeBuilder builder)
        {
            // No onClear is given, so the email field is required.
            AddGridItem(builder, 0, 6, item => AddTextField(item, 0, "Primary Email",
                () => BusinessRequest.PrimaryEmail.EmailAddress,
                BusinessRequest.PrimaryEmail.EmailAddress,
                value => BusinessRequest.PrimaryEmail.EmailAddress = value,
                inputType: InputType.Email));
            builder.AddMarkupContent(1, "\n        ");
            // In a MudBlazor PatternMask each 0 accepts one digit, so typing 5551234567 is shown
            // as 555 123 4567.
            AddGridItem(builder, 2, 6, item => AddTextField(item, 0, "Primary Phone",
                () => BusinessRequest.PrimaryPhone.PhoneNumber,
                BusinessRequest.PrimaryPhone.PhoneNumber,
                value => BusinessRequest.PrimaryPhone.PhoneNumber = value,
                inputType: InputType.Telephone,
                mask: new PatternMask("000 000 0000")));
        }

        private void BuildPrimaryAddress(RenderTreeBuilder builder)
        {
            AddGridItem(builder, 0, 6, item => AddTextField(item, 0, "Street 1",
                () => BusinessRequest.PrimaryAddress.Street1,
                BusinessRequest.PrimaryAddress.Street1,
                value => BusinessRequest.PrimaryAddress.Street1 = value));
            builder.AddMarkupContent(1, "\n        ");
            AddGridItem(builder, 2, 6, item => AddTextField(item, 0, "Street 2",
                () => BusinessRequest.PrimaryAddress.Street2,
                BusinessRequest.PrimaryAddress.Street2,
                value => BusinessRequest.PrimaryAddress.Street2 = value,
                onClear: () => BusinessRequest.PrimaryAddress.Street2 = null));
            builder.AddMarkupContent(3, "\n        ");
            // City (4), State (5) and Zipcode (3) add up to 12 columns, so on medium screens they
            // fill one row below the two street fields.
            AddGridItem(builder, 4, 4, item => AddTextField(item, 0, "City",
                () => BusinessRequest.PrimaryAddress.City,
                BusinessRequest.PrimaryAddress.City,
                value => BusinessRequest.PrimaryAddress.City = value));
            builder.AddMarkupContent(5, "\n        ");
            AddGridItem(builder, 6, 5, BuildStatePicker);
            builder.AddMarkupContent(7, "\n        ");
            AddGridItem(builder, 8, 3, item => AddTextField(item, 0, "Zipcode",
                () => BusinessRequest.PrimaryAddress.Zipcode,
                BusinessRequest.PrimaryAddress.Zipcode,
                value => BusinessRequest.PrimaryAddress.Zipcode = value));
        }

        /// <summary>
        /// Builds a required autocomplete for the address state. Search is delegated to
        /// StateSearch.Search with the typed text, options are shown by their enum Description, and
        /// at most 50 matches are listed.
        /// </summary>
        private void BuildStatePicker(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudAutocomplete<USState?>>(0);
            builder.AddComponentParameter(1, "Label", "State");
            builder.AddComponentParameter(2, "Required", true);
            builder.AddComponentParameter(3, "Immediate", true);
            // Binds the picker to the request's state property so the form's validation applies to
            // it.
            builder.AddComponentParameter(4, "For", (Expression<Func<USState?>>)(() => BusinessRequest.PrimaryAddress.State));
            builder.AddComponentParameter(5, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<USState?>>>)((value, token) => StateSearch.Search(value)));
            builder.AddComponentParameter(6, "ToStringFunc", new Func<USState?, string>(state => ((Enum)state).Description()));
            builder.AddComponentParameter(7, "Margin", Margin.Dense);
            // Lets Tab accept the highlighted suggestion.
            builder.AddComponentParameter(8, "SelectValueOnTab", true);
            builder.AddComponentParameter(9, "Variant", Variant.Outlined);
            builder.AddComponentParameter(10, "MaxItems", (int?)50);
            builder.AddComponentParameter(11, "Value", BusinessRequest.PrimaryAddress.State);
            // Writes the chosen state back into the request, which keeps the picker two-way bound.
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => BusinessRequest.PrimaryAddress.State = value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a bold subtitle heading, a divider and a MudGrid that holds the given fields.
        /// The region scopes the inner sequence numbers 0 to 10 to this call, so several sections
        /// can be built by the same code.
        /// </summary>
        private static void AddSection(RenderTreeBuilder builder, int sequence, string heading, RenderFragment fields)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Class", "fw-bold");
            builder.AddComponentParameter(2, "Typo", Typo.subtitle1);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, heading)));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n    ");
            builder.OpenComponent<MudDivider>(5);
            builder.AddComponentParameter(6, "Class", "mt-1 mb-4");
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\n    ");
            builder.OpenComponent<MudGrid>(8);
            builder.AddComponentParameter(9, "Class", "mb-12");
            builder.AddComponentParameter(10, "ChildContent", fields);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// xs 12 makes every item span the full row on extra-small screens; md sets its width out
        /// of 12 columns from medium screens up.
        /// </summary>
        private static void AddGridItem(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "md", md);
            builder.AddComponentParameter(2, "xs", 12);
            builder.AddComponentParameter(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one outlined text field bound through field for validation, showing value and
        /// calling setValue on every change. The mask and input type are added only when supplied.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string label, Expression<Func<string>> field, string value, Action<string> setValue, InputType? inputType = null, IMask mask = null, Action onClear = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTextField<string>>(0);
            builder.AddComponentParameter(1, "Label", label);
            builder.AddComponentParameter(2, "Variant", Variant.Outlined);
            builder.AddComponentParameter(3, "Margin", Margin.Dense);
            builder.AddComponentParameter(4, "For", field);
            // Each optional parameter keeps a fixed sequence number even when it is skipped, so
            // the renderer can match parameters across renders.
            if (mask != null)
            {
                builder.AddComponentParameter(5, "Mask", mask);
            }
            if (inputType.HasValue)
            {
                builder.AddComponentParameter(6, "InputType", inputType.Value);
            }
            // A field is either required or clearable, never both: onClear alone decides which.
            if (onClear == null)
            {
                builder.AddComponentParameter(7, "Required", true);
            }
            else
            {
                builder.AddComponentParameter(8, "Clearable", true);
                builder.AddComponentParameter(9, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClear));
            }
            // Immediate pushes the value on each keystroke instead of waiting for the field to
            // lose focus, so the request and validation stay current while typing.
            builder.AddComponentParameter(10, "Immediate", true);
            builder.AddComponentParameter(11, "Value", value);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
#pragma warning restore 1591
