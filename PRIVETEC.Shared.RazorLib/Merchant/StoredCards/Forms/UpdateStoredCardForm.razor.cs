/*
 * Renders an edit form for a stored card by building the render tree in code rather than markup.
 * BuildRenderTree lays out two sections: a card section holding only the expiration date picker,
 * and a cardholder section of text fields and a state autocomplete. Item wraps each field in a
 * MudItem grid cell. Every field reads its current value from Request and writes edits straight
 * back into it through ValueChanged callbacks, so the parent-supplied Request is the shared state.
 * The submit button receives that same Request, as an IValidatable, together with the parent's
 * OnSubmitAsync callback.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.Utilities.Search;
using PRIVETEC.Shared.Validators;

using FluentValidation;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

using NodaTime;


namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Forms;

public class UpdateStoredCardForm : ComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed per call site so Blazor's diff can match frames between renders.
    /// Each nested RenderFragment lambda gets its own builder, which is why its numbers restart at
    /// 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        builder.OpenComponent<MudText>(1);
        builder.AddComponentParameter(2, "Class", "fw-bold");
        builder.AddComponentParameter(3, "Typo", Typo.subtitle1);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Card Information")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(5);
        builder.AddComponentParameter(6, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(7);
        builder.AddComponentParameter(8, "Class", "mb-12");
        // The card grid holds a single cell that is half width at the md breakpoint.
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(b => b.AddContent(0, Item(6, ExpirationDateField()))));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Class", "fw-bold");
        builder.AddComponentParameter(12, "Typo", Typo.subtitle1);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Cardholder Information")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(14);
        builder.AddComponentParameter(15, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(16);
        builder.AddComponentParameter(17, "Class", "mb-12");
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(b =>
        {
            // Column widths in md units fill rows of 12. First and last name share a row (6+6),
            // and email has no md value, so it stays full width. Street 1 and Street 2 share a row
            // (6+6), and city, state and zipcode sum to 4+5+3=12.
            b.AddContent(0, Item(6, TextFieldFragment("First Name", Request.FirstName, value => Request.FirstName = value)));
            b.AddContent(1, Item(6, TextFieldFragment("Last Name", Request.LastName, value => Request.LastName = value)));
            b.AddContent(2, Item(null, TextFieldFragment("Cardholder Email", Request.Email, value => Request.Email = value)));
            b.AddContent(3, Item(6, TextFieldFragment("Street 1", Request.Street1, value => Request.Street1 = value)));
            // Street 2 is the only field that is not required and the only one that is clearable.
            b.AddContent(4, Item(6, TextFieldFragment("Street 2", Request.Street2, value => Request.Street2 = value, isRequired: false, clearable: true)));
            b.AddContent(5, Item(4, TextFieldFragment("City", Request.City, value => Request.City = value)));
            b.AddContent(6, Item(5, StateField()));
            b.AddContent(7, Item(3, TextFieldFragment("Zipcode", Request.Zipcode, value => Request.Zipcode = value)));
        }));
        builder.CloseComponent();

        // Closes the content div before the button div opens, so the two divs are siblings rather
        // than nested.
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "mt-auto");
        builder.OpenComponent<FormSubmissionButton>(21);
        builder.AddComponentParameter(22, "ValidatableObject", (IValidatable)Request);
        builder.AddComponentParameter(23, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(24, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Request is edited in place by every field, so the parent that owns it sees changes without a
    /// separate change callback.
    /// </summary>
    [Parameter, EditorRequired] public UpdateStoredCardRequest Request { get; set; } = null!;
    [Parameter, EditorRequired] public Func<Task> OnSubmitAsync { get; set; } = null!;
    /// <summary>
    /// Converts between the picker's DateOnly? and Request.ExpirationDate through the shown
    /// extension methods. A null value stays null in both directions.
    /// </summary>
    private DateOnly? ExpirationDate
    {
        get => Request.ExpirationDate?.ToDateOnly();
        set => Request.ExpirationDate = value?.ToDateTimeZeroed();
    }

    [Parameter, EditorRequired] public string ButtonText { get; set; } = string.Empty;

    /// <summary>
    /// When md is null, that parameter is never added, so the cell keeps its xs width of 12 (a full
    /// row) at every breakpoint.
    /// </summary>
    private static RenderFragment Item(int? md, RenderFragment content) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        if (md.HasValue)
        {
            builder.AddComponentParameter(1, "md", md.Value);
        }
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
    };

    /// <summary>
    /// The MM/yy format shows only month and year. The chosen date is routed through the
    /// ExpirationDate property rather than assigned to Request directly, so it is converted on the
    /// way in and out.
    /// </summary>
    private RenderFragment ExpirationDateField() => builder =>
    {
        builder.OpenComponent<DateOnlyPicker>(0);
        builder.AddComponentParameter(1, "Label", "Expiration Date");
        builder.AddComponentParameter(2, "DateFormat", "MM/yy");
        builder.AddComponentParameter(3, "IsRequired", true);
        builder.AddComponentParameter(4, "Clearable", true);
        builder.AddComponentParameter(5, "FixDay", (int?)1);
        builder.AddComponentParameter(6, "Value", ExpirationDate);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => ExpirationDate = value));
        builder.CloseComponent();
    };

    /// <summary>
    /// IsRequired and Clearable are added only when true; otherwise TextField's own defaults apply.
    /// The EventCallback is created with this as receiver, so Blazor re-renders this form after
    /// setValue runs, and the field then shows the updated value.
    /// </summary>
    private RenderFragment TextFieldFragment(string label, string? value, Action<string> setValue, bool isRequired = true, bool clearable = false) => builder =>
    {
        builder.OpenComponent<TextField>(0);
        builder.AddComponentParameter(1, "Label", label);
        if (isRequired)
        {
            builder.AddComponentParameter(2, "IsRequired", true);
        }
        if (clearable)
        {
            builder.AddComponentParameter(3, "Clearable", true);
        }
        builder.AddComponentParameter(4, "Value", value);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
    };

    /// <summary>
    /// Matches come from StateSearch.Search. Each state is displayed by its enum description, and a
    /// selection is written back into Request.State.
    /// </summary>
    private RenderFragment StateField() => builder =>
    {
        builder.OpenComponent<AutocompleteField<USState?>>(0);
        builder.AddComponentParameter(1, "Label", "State");
        builder.AddComponentParameter(2, "SearchFunc", (Func<string, Task<IEnumerable<USState?>>>)StateSearch.Search);
        builder.AddComponentParameter(3, "ToStringFunc", (Func<USState?, string>)(state => EnumExtensions.Description((Enum)state!)));
        builder.AddComponentParameter(4, "IsRequired", true);
        builder.AddComponentParameter(5, "Value", Request.State);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => Request.State = value));
        builder.CloseComponent();
    };
}
