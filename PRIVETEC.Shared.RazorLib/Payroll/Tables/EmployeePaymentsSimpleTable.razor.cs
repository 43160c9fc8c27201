/*
 * Renders a payroll payments grid: a MudTable over Payments with a toolbar for adding an employee,
 * choosing or clearing a department, saving payments and searching, followed by two drawers and a
 * loading overlay. The state and handlers it binds, such as Payments, SelectedDepartment,
 * ShowAllEmployees, SearchString, AddEmployeeItem and SavePayroll, are not declared in this class,
 * so the render code mainly wires them to controls. Each row is drawn by column components that
 * get the row's TableEmployeeItemPayment and shared callbacks. Every row's earning-columns
 * component gets the same list, and RefreshPayment searches that list by payment id to refresh one
 * row. The drawer fields are set by reference capture during rendering, so they can be used only
 * after the first render.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Columns;


namespace PRIVETEC.Shared.RazorLib.Payroll.Tables;


/// <summary>
/// The simple layout of the payments table. It reuses the base class's data, filters and handlers
/// and supplies only its own markup and the per-row refresh lookup.
/// </summary>
public class EmployeePaymentsSimpleTable : EmployeePaymentsTableBase
{
    /// <summary>
    /// Builds the whole UI in one pass: the table with its toolbar, header, row and pager
    /// fragments, then the two drawers and the overlay. The fragments are lambdas, so the values
    /// they read, such as SelectedDepartment, ShowAllEmployees or EmployeeItems, are read each time
    /// the table renders them, not once here.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The first integer in each builder call is a fixed sequence number that Blazor uses to
        // match frames between renders. Each number must stay unique and unchanged for its
        // position, or diffing may rebuild or mismatch elements.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "payroll-table");
        // The table's row type is TableEmployeeItemPayment, so Payments must yield that type for
        // the Items parameter.
        __builder.OpenComponent<MudBlazor.MudTable<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>>(2);
        __builder.AddComponentParameter(3, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>>(Payments));
        // MudTable applies FilterFunc to each item in Payments to decide which rows show. Any link
        // to the toolbar's search text depends on how FilterFunc is written.
        __builder.AddComponentParameter(4, "Filter", FilterFunc);
        __builder.AddComponentParameter(5, "Bordered", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(6, "Striped", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
        __builder.AddComponentParameter(7, "Hover", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        // Breakpoint.None keeps the normal column layout at every screen width instead of
        // switching to the stacked small-screen form.
        __builder.AddComponentParameter(8, "Breakpoint", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Breakpoint>(MudBlazor.Breakpoint.None));
        // LoadingData drives the table's own loading indicator. The full-page overlay at the end
        // uses the separate LoadOverlay flag.
        __builder.AddComponentParameter(9, "Loading", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(LoadingData));
        __builder.AddAttribute(10, "ToolBarContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenElement(11, "div");
            __builder2.AddAttribute(12, "class", "d-flex align-center w-100 gap-4");
            __builder2.OpenElement(13, "div");
            __builder2.AddAttribute(14, "style", "min-width: 250px;");
            // First toolbar control: an employee picker whose choice adds that employee to the
            // payroll instead of staying selected.
            __builder2.OpenComponent<MudBlazor.MudAutocomplete<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee>>(15);
            __builder2.AddComponentParameter(16, "Placeholder", "Add Employee To Payroll");
            __builder2.AddComponentParameter(17, "Immediate", true);
            __builder2.AddComponentParameter(18, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee>(SelectedEmployee));
            // Adapts the one-argument SearchEmployees to the two-argument search delegate the
            // autocomplete expects. The cancellation token is not passed on.
            __builder2.AddComponentParameter(19, "SearchFunc", (Func<string, CancellationToken, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee>>>)((value, token) => SearchEmployees(value)));
            // At most 50 matches appear in the dropdown, whatever SearchEmployees returns.
            __builder2.AddComponentParameter(20, "MaxItems", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(new int?(50)));
            // The value-to-text conversion returns null for every employee, so the chosen
            // employee's name is not written back into the input text.
            __builder2.AddComponentParameter(21, "ToStringFunc", (System.Func<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee, string>)((PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee e) => (string)null));
            __builder2.AddComponentParameter(22, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
            __builder2.AddComponentParameter(23, "AnchorOrigin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter));
            __builder2.AddComponentParameter(24, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
            __builder2.AddComponentParameter(25, "SelectValueOnTab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(26, "TransformOrigin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter));
            __builder2.AddComponentParameter(27, "Adornment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Adornment>(MudBlazor.Adornment.End));
            __builder2.AddComponentParameter(28, "AdornmentColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Info));
            // A chosen employee is passed to AddEmployeeItem rather than assigned to
            // SelectedEmployee here. Because the callback is created with this component as
            // receiver, the component re-renders after the handler finishes.
            __builder2.AddComponentParameter(29, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee>(this, AddEmployeeItem)));
            __builder2.AddAttribute(30, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee>)((PRIVETEC.Shared.Payroll.Payroll.PayrollEmployee employee) => (__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudText>(31);
                __builder3.AddComponentParameter(32, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                __builder3.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                {
                    // The null-conditional means a null employee renders empty text instead of
                    // throwing.
                    __builder4.AddContent(34, employee?.Name);
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(35, "\n                ");
            __builder2.OpenElement(36, "div");
            __builder2.AddAttribute(37, "style", "min-width: 250px;");
            // Second toolbar control: a department picker that changes which employees are listed.
            __builder2.OpenComponent<MudBlazor.MudAutocomplete<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>>(38);
            __builder2.AddComponentParameter(39, "Placeholder", PlaceholderText);
            __builder2.AddComponentParameter(40, "Immediate", true);
            __builder2.AddComponentParameter(41, "SearchFunc", (Func<string, CancellationToken, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>>>)((value, token) => SearchDepartments(value)));
            // DepartmentDisplayFunc, unlike the employee picker's null conversion, turns the
            // chosen department into the text shown in the input.
            __builder2.AddComponentParameter(42, "ToStringFunc", DepartmentDisplayFunc);
            __builder2.AddComponentParameter(43, "MaxItems", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(new int?(50)));
            __builder2.AddComponentParameter(44, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
            __builder2.AddComponentParameter(45, "AnchorOrigin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter));
            __builder2.AddComponentParameter(46, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
            __builder2.AddComponentParameter(47, "SelectValueOnTab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(48, "TransformOrigin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter));
            __builder2.AddComponentParameter(49, "Adornment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Adornment>(MudBlazor.Adornment.End));
            __builder2.AddComponentParameter(50, "AdornmentColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Info));
            // Clearing the field calls ClearDepartmentAndShowAllEmployees. It is wrapped as a
            // parameterless Action, so the mouse event arguments are ignored.
            __builder2.AddComponentParameter(51, "OnClearButtonClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(ClearDepartmentAndShowAllEmployees))));
            // The clear button is offered only while ShowAllEmployees is false. When all employees
            // are already shown, there is nothing to clear.
            __builder2.AddComponentParameter(52, "Clearable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!ShowAllEmployees));
            __builder2.AddComponentParameter(53, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>(SelectedDepartment));
            // Two-way binding: a pick assigns SelectedDepartment and re-renders, and the Value
            // above reads it back on the next render.
            __builder2.AddComponentParameter(54, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SelectedDepartment = __value, SelectedDepartment))));
            __builder2.AddAttribute(55, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>)((PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment department) => (__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudText>(56);
                __builder3.AddComponentParameter(57, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                __builder3.AddAttribute(58, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                {
                    // Unlike the employee template, this reads Name with no null check, so every
                    // department offered must be non-null.
                    __builder4.AddContent(59, department.Name);
                }));
                __builder3.CloseComponent();
            }));
            __builder2.AddAttribute(60, "AfterItemsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
            {
                // The divider and the extra button under the department list appear only when
                // Departments has at least one entry. With none, nothing is added after the items.
                if (System.Linq.Enumerable.Any<PRIVETEC.Shared.Payroll.Payroll.PayrollDepartment>(Departments))
                {
                    __builder3.OpenComponent<MudBlazor.MudDivider>(61);
                    __builder3.AddComponentParameter(62, "Class", "mt-n3 pb-3");
                    __builder3.CloseComponent();
                    // Chooses one of two buttons. With no department selected and all employees
                    // shown, it offers "No Department", which calls NoDepartment. In every other
                    // state, such as a department chosen or ShowAllEmployees false, it offers "All
                    // Employees", which calls AllEmployees.
                    if (SelectedDepartment == null && ShowAllEmployees)
                    {
                        __builder3.OpenComponent<MudBlazor.MudButton>(63);
                        __builder3.AddComponentParameter(64, "Class", "mt-n2");
                        __builder3.AddComponentParameter(65, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text));
                        __builder3.AddComponentParameter(66, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Info));
                        __builder3.AddComponentParameter(67, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(68, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(NoDepartment))));
                        __builder3.AddAttribute(69, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                        {
                            __builder4.AddMarkupContent(70, "\n                                        No Department\n                                    ");
                        }));
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        __builder3.OpenComponent<MudBlazor.MudButton>(71);
                        __builder3.AddComponentParameter(72, "Class", "mt-n2");
                        __builder3.AddComponentParameter(73, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text));
                        __builder3.AddComponentParameter(74, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Info));
                        __builder3.AddComponentParameter(75, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.AddComponentParameter(76, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(AllEmployees))));
                        __builder3.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) =>
                        {
                            __builder4.AddMarkupContent(78, "\n                                        All Employees\n                                    ");
                        }));
                        __builder3.CloseComponent();
                    }
                }
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(79, "\n                ");
            // Save button. SavePayroll is async, and the EventCallback awaits it before
            // re-rendering this component.
            __builder2.OpenComponent<MudBlazor.MudButton>(80);
            __builder2.AddComponentParameter(81, "Class", "px-6");
            __builder2.AddComponentParameter(82, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
            __builder2.AddComponentParameter(83, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
            __builder2.AddComponentParameter(84, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudBlazor.Size.Small));
            __builder2.AddComponentParameter(85, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(SavePayroll))));
            __builder2.AddAttribute(86, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
            {
                __builder3.AddMarkupContent(87, "\n                    Save Payments\n                ");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(88, "\n                ");
            // ButtonsContent lets the parent insert extra toolbar controls right after the save
            // button. If it is null, nothing is rendered.
            __builder2.AddContent(89, ButtonsContent);
            __builder2.AddMarkupContent(90, "\n                ");
            // The spacer pushes the search field to the far end of the toolbar.
            __builder2.OpenComponent<MudBlazor.MudSpacer>(91);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(92, "\n                ");
            // Free-text search field. With Immediate on, SearchString is updated on each keystroke
            // rather than on blur, so the table re-filters as the user types.
            __builder2.OpenComponent<MudBlazor.MudTextField<string>>(93);
            __builder2.AddComponentParameter(94, "Class", "mt-n5");
            __builder2.AddComponentParameter(95, "Placeholder", "Search by Employee Id or Name");
            __builder2.AddComponentParameter(96, "Adornment", MudBlazor.Adornment.Start);
            __builder2.AddComponentParameter(97, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
            __builder2.AddComponentParameter(98, "IconSize", MudBlazor.Size.Medium);
            __builder2.AddComponentParameter(99, "AdornmentColor", MudBlazor.Color.Info);
            __builder2.AddComponentParameter(100, "Immediate", true);
            __builder2.AddComponentParameter(101, "Variant", MudBlazor.Variant.Text);
            __builder2.AddComponentParameter(102, "Margin", MudBlazor.Margin.Dense);
            __builder2.AddComponentParameter(103, "Clearable", true);
            __builder2.AddComponentParameter(104, "Value", SearchString);
            // Two-way binding for SearchString, in the same form as the department binding above.
            __builder2.AddComponentParameter(105, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SearchString = __value, SearchString)));
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }));
        __builder.AddAttribute(106, "HeaderContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            // The header component is told to show headers in its simple form, which matches this
            // table's reduced column set.
            __builder2.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Headers.TableHeaders>(107);
            __builder2.AddComponentParameter(108, "HideHeaders", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddComponentParameter(109, "SimpleHeaders", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.CloseComponent();
        }));
        // Each row renders four column components in a fixed order: employee, payment method,
        // supplemental tax, then earnings. Reordering them here changes the column order and must
        // match the header component.
        __builder.AddAttribute(110, "RowTemplate", (Microsoft.AspNetCore.Components.RenderFragment<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>)((PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment context) => (__builder2) =>
        {
            __builder2.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Columns.General.EmployeeColumn>(111);
            __builder2.AddComponentParameter(112, "TableEmployeeItemPayment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>(context));
            __builder2.AddComponentParameter(113, "EarningsUpdated", EarningsUpdated);
            // Lets the employee column ask for one row's earning columns to refresh, using the
            // employee payment's public id.
            __builder2.AddComponentParameter(114, "RefreshPayment", (Action<System.Guid>)RefreshPayment);
            // Passed as a method group. The aggregate drawer it opens is reached through
            // ViewAggregateEarningDrawer, which is set only after the drawer below has rendered.
            __builder2.AddComponentParameter(115, "OpenAggregatedEarningDetails", OpenAggregatedEarningDetails);
            // Adapts OpenReimbursementsDrawer to the Action signature the column expects. The same
            // adapter is given to the earnings column below.
            __builder2.AddComponentParameter(116, "OpenManageReimbursementsDrawer", (Action<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployeeItemDto>)((PRIVETEC.Shared.Payroll.Payroll.PayrollEmployeeItemDto e) => OpenReimbursementsDrawer(e)));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(117, "\n\n            ");
            __builder2.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Columns.Options.PaymentMethodColumn>(118);
            __builder2.AddComponentParameter(119, "TableEmployeeItemPayment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>(context));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(120, "\n            ");
            __builder2.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Columns.Options.SupplementalTaxColumn>(121);
            __builder2.AddComponentParameter(122, "TableEmployeeItemPayment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>(context));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(123, "\n\n            ");
            __builder2.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Columns.EmployeeEarningColumns>(124);
            // Every row gets the same list instance, not a copy. This class never adds to the
            // private list itself, so RefreshPayment can only find entries placed there by the
            // components that receive it.
            __builder2.AddComponentParameter(125, "EarningColumns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<PRIVETEC.Shared.RazorLib.Payroll.Columns.EmployeeEarningColumns>>(_employeeEarningColumns));
            __builder2.AddComponentParameter(126, "TableEmployeeItemPayment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PRIVETEC.Shared.Payroll.Payroll.TableEmployeeItemPayment>(context));
            // EarningsUpdated is shared by the employee column, the earnings column and the
            // reimbursements drawer, so all three report changes through the same callback.
            __builder2.AddComponentParameter(127, "EarningsUpdated", EarningsUpdated);
            // Passing StateHasChanged lets an earnings column re-render this whole table, and so
            // every row, rather than only itself.
            __builder2.AddComponentParameter(128, "RefreshAllEarnings", (Action)StateHasChanged);
            __builder2.AddComponentParameter(129, "OpenManageReimbursementsDrawer", (Action<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployeeItemDto>)((PRIVETEC.Shared.Payroll.Payroll.PayrollEmployeeItemDto e) => OpenReimbursementsDrawer(e)));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(130, "PagerContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            // The pager appears only when EmployeeItems has more than 10 entries. For example, 10
            // items show no pager and 11 do. The count comes from EmployeeItems, not from Payments
            // or the filtered rows, and it is recounted each render.
            if (System.Linq.Enumerable.Count<PRIVETEC.Shared.Payroll.Payroll.PayrollEmployeeItemDto>(EmployeeItems) > 10)
            {
                __builder2.OpenComponent<MudBlazor.MudTablePager>(131);
                __builder2.CloseComponent();
            }
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(132, "\n\n");
        // Reference capture stores the drawer in ViewAggregateEarningDrawer once it has rendered.
        // Until then the field is null.
        __builder.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Drawers.ViewAggregateEarningDrawer>(133);
        __builder.AddComponentReferenceCapture(134, __value => this.ViewAggregateEarningDrawer = (PRIVETEC.Shared.RazorLib.Payroll.Drawers.ViewAggregateEarningDrawer)__value);
        __builder.CloseComponent();
        __builder.AddMarkupContent(135, "\n\n");
        __builder.OpenComponent<PRIVETEC.Shared.RazorLib.Payroll.Drawers.ManageEmployeeReimbursementsDrawer>(136);
        // Changes made in the reimbursements drawer are reported through the same EarningsUpdated
        // callback the rows use.
        __builder.AddComponentParameter(137, "OnEarningsChanged", EarningsUpdated);
        // Stores the drawer in ManageEmployeeReimbursementsDrawer after render. Opening
        // reimbursements relies on this reference being set.
        __builder.AddComponentReferenceCapture(138, __value => this.ManageEmployeeReimbursementsDrawer = (PRIVETEC.Shared.RazorLib.Payroll.Drawers.ManageEmployeeReimbursementsDrawer)__value);
        __builder.CloseComponent();
        __builder.AddMarkupContent(139, "\n\n");
        // A full-page overlay shown while LoadOverlay is true, separate from the table's
        // LoadingData indicator.
        __builder.OpenComponent<PRIVETEC.Shared.RazorLib.Shared.Components.LoadingOverlay>(140);
        __builder.AddComponentParameter(141, "Loading", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(LoadOverlay));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Finds the first earning-columns entry whose payment PublicId matches the given id and tells
    /// only that entry to refresh. If no entry matches, the null-conditional makes the call do
    /// nothing. If several match, only the first is refreshed. It walks the shared list in order,
    /// so the cost grows with the number of entries.
    /// </summary>
    private void RefreshPayment(Guid employeePaymentPId) =>
        _employeeEarningColumns
            .FirstOrDefault(x => x.TableEmployeeItemPayment.EmployeePayment.PublicId == employeePaymentPId)
            ?.RefreshComponent();


    /// <summary>
    /// The shared list handed to every row's earning columns and searched by RefreshPayment. It
    /// starts empty and is never reassigned, so all rows keep pointing at this one instance.
    /// </summary>
    private List<EmployeeEarningColumns> _employeeEarningColumns = new();
}
