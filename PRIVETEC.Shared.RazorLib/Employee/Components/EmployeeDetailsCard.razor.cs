/*
 * Renders an employee profile card by building a Blazor render tree by hand with MudBlazor
 * components, followed by a drawer for editing. BuildRenderTree emits a paper whose child content
 * is BuildCardContent, then the drawer, whose instance is captured into a field so Edit can open
 * it. The card is composed from small RenderFragment helpers: Grid wraps items, Item sets
 * responsive column widths, Combine concatenates fragments, and Label and Value wrap text in
 * MudText. Header and Chip are instance members because they read Employee or bind Edit, while the
 * rest are static and take everything as arguments.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Employee.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public class EmployeeDetailsCard : ComponentBase
{
    /// <summary>
    /// Used by all three dates: abbreviated month name, two-digit day and four-digit year,
    /// formatted with the current culture.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it stays null until the first render
    /// has completed.
    /// </summary>
    private EditEmployeeDrawer? _editEmployeeDrawer;
    
    [Parameter, EditorRequired]
    public required EmployeeDto Employee { get; set; }
    
    public void Edit()
    {
        // The null-conditional call makes Edit a no-op if the drawer has not been captured yet.
        _editEmployeeDrawer?.OpenDrawer(Employee);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-6 h-100");
        builder.AddComponentParameter(2, "Elevation", 8);
        // The method group is cast to RenderFragment so the paper invokes it on each render, and
        // the content always reads the current Employee.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildCardContent);
        builder.CloseComponent();

        builder.OpenComponent<EditEmployeeDrawer>(4);
        // The cast is needed because the capture callback receives the component as a plain
        // object.
        builder.AddComponentReferenceCapture(5, value => _editEmployeeDrawer = (EditEmployeeDrawer)value);
        builder.CloseComponent();
    }

    private void BuildCardContent(RenderTreeBuilder builder)
    {
        // Sequence numbers restart at 0 in each helper because each fragment added with AddContent
        // gets its own region, so numbers only need to be unique inside one fragment.
        builder.AddContent(0, Grid("mb-12",
            Item(Header()),
            Item(Combine(Label("Onboard Status", Typo.subtitle1), Chip<EmployeeOnboardChip>()), md: 4),
            Item(Combine(Label("Active Status", Typo.subtitle1), Chip<EmployeeActiveChip>()), md: 4),
            Item(Combine(Label("Paystubs Portal", Typo.subtitle1), Chip<EmployeePaystubsAccountChip>()), md: 4)));

        builder.AddContent(1, SectionTitle("General Information"));
        // Null values, such as a missing middle name or date, render as empty text. The SSN always
        // shows nine bullet characters, followed by the last four digits when Details is present.
        builder.AddContent(2, Grid("mb-12",
            Field("First Name", Employee.FirstName),
            Field("Middle Name", Employee.MiddleName),
            Field("Last Name", Employee.LastName),
            Field("Payment Method", Employee.PaymentMethod.Description()),
            Field("SSN", new string('\u2022', 9) + Employee.Details?.SSNLastFour),
            Field("Date of Birth", Employee.DateOfBirth?.ToString(DateFormat)),
            Field("Start Date", Employee.StartDate?.ToString(DateFormat)),
            Field("Termination Date", Employee.TerminationDate?.ToString(DateFormat))));

        builder.AddContent(3, SectionTitle("Contact Information"));
        builder.AddContent(4, Grid("mb-12",
            Item(Combine(
                Label("Residence", Typo.body1),
                Value(Employee.Residence?.AddressLine1),
                Value(Employee.Residence?.AddressLine2)), xl: 6),
            Item(Combine(Label("Email", Typo.body1), Value(Employee.Email)), xl: 6)));

        builder.AddContent(5, SectionTitle("Workplace Information"));
        // Passing null skips the Class parameter, so this last grid gets no bottom margin.
        builder.AddContent(6, Grid(null,
            Item(Combine(
                Label("Primary Workplace", Typo.body1),
                Value(Employee.PrimaryWorkplace?.Address?.AddressLine1),
                Value(Employee.PrimaryWorkplace?.Address?.AddressLine2)), xl: 6),
            Item(Combine(
                Label("Department", Typo.body1),
                Employee.Department != null
                    ? Value(Employee.Department.Name)
                    : Value("No Department Assigned")), xl: 6)));
    }

    private RenderFragment Header() => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex gap-4");

        builder.OpenElement(2, "div");
        builder.AddContent(3, Label("Employee Id", Typo.subtitle1));
        builder.AddContent(4, Value(Employee.PublicId));
        builder.CloseElement();

        builder.OpenComponent<MudSpacer>(5);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(6);
        builder.AddComponentParameter(7, "Variant", Variant.Text);
        builder.AddComponentParameter(8, "Color", Color.Info);
        // Using this as the receiver makes the component re-render after the click is handled.
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Edit));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Edit")));
        builder.CloseComponent();

        builder.CloseElement();
    };

    /// <summary>
    /// TChip must accept an Employee parameter; otherwise rendering fails when the parameter is
    /// applied.
    /// </summary>
    private RenderFragment Chip<TChip>() where TChip : IComponent => builder =>
    {
        builder.OpenComponent<TChip>(0);
        builder.AddComponentParameter(1, "Employee", Employee);
        builder.CloseComponent();
    };

    /// <summary>
    /// With lg 6 and xl 4, fields show two per row on large screens, three per row on extra-large
    /// screens, and one per row below that.
    /// </summary>
    private static RenderFragment Field(string label, object? value) =>
        Item(Combine(Label(label, Typo.body1), Value(value)), lg: 6, xl: 4);

    private static RenderFragment SectionTitle(string title) => builder =>
    {
        builder.AddContent(0, Label(title, Typo.subtitle1));

        builder.OpenComponent<MudDivider>(1);
        builder.AddComponentParameter(2, "Class", "mt-1 mb-2");
        builder.CloseComponent();
    };

    private static RenderFragment Label(string text, Typo typo) => builder =>
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "fw-bold");
        builder.AddComponentParameter(2, "Typo", typo);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    };

    private static RenderFragment Value(object? value) => builder =>
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, value)));
        builder.CloseComponent();
    };

    private static RenderFragment Grid(string? cssClass, params RenderFragment[] items) => builder =>
    {
        builder.OpenComponent<MudGrid>(0);
        // The Class parameter is emitted only when a class is given, which keeps MudGrid's default
        // class when it is null.
        if (cssClass != null)
        {
            builder.AddComponentParameter(1, "Class", cssClass);
        }
        builder.AddAttribute(2, "ChildContent", Combine(items));
        builder.CloseComponent();
    };

    /// <summary>
    /// xs is always 12, so items stack full width on the smallest screens. Larger breakpoints are
    /// set only when passed; for example, md 4 puts the three status chips side by side.
    /// </summary>
    private static RenderFragment Item(RenderFragment content, int? md = null, int? lg = null, int? xl = null) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        if (xl.HasValue)
        {
            builder.AddComponentParameter(1, "xl", xl.Value);
        }
        if (lg.HasValue)
        {
            builder.AddComponentParameter(2, "lg", lg.Value);
        }
        if (md.HasValue)
        {
            builder.AddComponentParameter(3, "md", md.Value);
        }
        builder.AddComponentParameter(4, "xs", 12);
        builder.AddAttribute(5, "ChildContent", content);
        builder.CloseComponent();
    };

    private static RenderFragment Combine(params RenderFragment[] parts) => builder =>
    {
        foreach (var part in parts)
        {
            // Every part reuses sequence 0, as frames emitted in a loop do, so the diff matches
            // them by position.
            builder.AddContent(0, part);
        }
    };
}
