/*
 * Shows one employee paystub in a side drawer that a parent opens by calling OpenDrawer with the
 * employee and the paystub. Open state is not stored on its own: the drawer counts as open exactly
 * when both Employee and Paystub are set, and closing it through the Drawer's OpenChanged callback
 * clears both. The header's Download button requests the paystub PDF through the employee queries
 * service, using the employee's public id and the paystub's payroll id, and shows the loading
 * overlay while the request is awaited. The body lists both ids and, when a paystub is present,
 * the full paystub details.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Employee.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Drawers;

public class ViewEmployeePaystubDrawer : ComponentBase
{
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;

    /// <summary>
    /// Setting true keeps the current values, so the setter alone cannot open the drawer without
    /// data. Setting false nulls both values, which makes the getter return false. Example: the
    /// Drawer reports false when dismissed, the setter clears Employee and Paystub, and the next
    /// render passes Open = false.
    /// </summary>
    private bool IsOpen
    {
        get => Employee is not null && Paystub is not null;
        set
        {
            Employee = value ? Employee : null;
            Paystub = value ? Paystub : null;
        }
    }

    private EmployeeDto? Employee { get; set; }

    private CheckEmployeePaystub? Paystub { get; set; }

    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// StateHasChanged is needed because this is called from outside the component's own event
    /// handling, so Blazor would not otherwise re-render to show the drawer. If either argument is
    /// null, IsOpen stays false.
    /// </summary>
    public void OpenDrawer(EmployeeDto employee, CheckEmployeePaystub paystub)
    {
        Employee = employee;
        Paystub = paystub;
        
        StateHasChanged();
    }

    private async Task Download()
    {
        // Guards against a click that arrives after the drawer has been cleared.
        if (Employee is null || Paystub is null)
            return;

        // The overlay appears during the await because the EventCallback re-renders after the
        // handler first yields and again once it completes.
        LoadOverlay = true;
        await EmployeeQueries.PaystubPdf(
            Employee.PublicId,
            Paystub.PayrollId,
            false);
        LoadOverlay = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // Two-way binding pair for the Drawer: the value it reports goes into the IsOpen setter,
        // and the EventCallback then re-renders this component.
        builder.AddComponentParameter(2, "OpenChanged",
            EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        // Both fragments are method groups that run when the Drawer renders them, so they read
        // Employee and Paystub as they stand at that moment, each with its own builder.
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)BuildHeaderContent);
        builder.AddAttribute(22, "DrawerContent", (RenderFragment)BuildDrawerContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(60);
        builder.AddComponentParameter(61, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildHeaderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "w-100");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "d-flex align-center w-100 gap-3 mb-4");

        builder.OpenComponent<MudText>(8);
        builder.AddComponentParameter(9, "Class", "fw-bold");
        builder.AddComponentParameter(10, "Typo", Typo.h5);
        builder.AddAttribute(11, "ChildContent",
            (RenderFragment)(text => text.AddContent(12, "Paystub Details")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(14);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(16);
        builder.AddComponentParameter(17, "Variant", Variant.Text);
        builder.AddComponentParameter(18, "Color", Color.Info);
        builder.AddComponentParameter(19, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, Download));
        builder.AddAttribute(20, "ChildContent",
            (RenderFragment)(text => text.AddContent(21, "Download")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildDrawerContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "d-flex flex-column h-100");

        builder.OpenComponent<MudGrid>(25);
        builder.AddComponentParameter(26, "Class", "mb-12");
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(28);
            grid.AddComponentParameter(29, "sm", 6);
            grid.AddComponentParameter(30, "xs", 12);
            grid.AddAttribute(31, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(32);
                item.AddComponentParameter(33, "Class", "fw-bold");
                item.AddComponentParameter(34, "Typo", Typo.subtitle1);
                item.AddAttribute(35, "ChildContent",
                    (RenderFragment)(text => text.AddContent(36, "Employee Id")));
                item.CloseComponent();

                item.OpenComponent<MudText>(38);
                item.AddComponentParameter(39, "Typo", Typo.body1);
                // The null-conditional access lets the grid build even when Employee has been
                // cleared; a null value renders no text.
                item.AddAttribute(40, "ChildContent",
                    (RenderFragment)(text => text.AddContent(41, Employee?.PublicId)));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(43);
            grid.AddComponentParameter(44, "sm", 6);
            grid.AddComponentParameter(45, "xs", 12);
            grid.AddAttribute(46, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(47);
                item.AddComponentParameter(48, "Class", "fw-bold");
                item.AddComponentParameter(49, "Typo", Typo.subtitle1);
                item.AddAttribute(50, "ChildContent",
                    (RenderFragment)(text => text.AddContent(51, "Payroll Id")));
                item.CloseComponent();

                item.OpenComponent<MudText>(53);
                item.AddComponentParameter(54, "Typo", Typo.body1);
                // As with the employee id, a cleared Paystub yields empty text instead of an
                // exception.
                item.AddAttribute(55, "ChildContent",
                    (RenderFragment)(text => text.AddContent(56, Paystub?.PayrollId)));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        // EmployeePaystubDetails is added only when a paystub is present, so its Paystub parameter
        // never receives null.
        if (Paystub is not null)
        {
            builder.OpenComponent<EmployeePaystubDetails>(57);
            builder.AddComponentParameter(58, "Paystub", Paystub);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
