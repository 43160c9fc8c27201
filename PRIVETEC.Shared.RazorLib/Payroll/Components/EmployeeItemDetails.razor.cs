/*
 * Renders a read-only detail view of one payroll employee item as a Blazor component, building its
 * output by hand with RenderTreeBuilder and MudBlazor components. The view shows employee
 * information, payment totals, an earnings table, timesheet hour totals and a per-day hours table.
 * Earnings are read from the employee item in OnParametersSet before each render. The
 * load-timesheet button copies the timesheet into the employee item, re-reads earnings and
 * dispatches a Fluxor update action carrying the cascaded payroll. Each helper wraps its output in
 * a region, so it can number its own frames from zero without clashing with the caller's sequence
 * numbers.
 */
using PayrollCase = PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Responses.Check;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Collections.Generic;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components
{
    public class EmployeeItemDetails : ComponentBase
    {
        /// <summary>
        /// Applied to every header cell and every data cell the tables render, so the two stay
        /// styled alike.
        /// </summary>
        private const string CellClass = "pl-0 border-r-0";
        /// <summary>
        /// Raw SVG path markup passed as the Icon of the load-timesheet button.
        /// </summary>
        private const string LoadTimesheetIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.99 2C6.47 2 2 6.48 2 12s4.47 10 9.99 10C17.52 22 22 17.52 22 12S17.52 2 11.99 2zM12 20c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/><path d=\"M12.5 7H11v6l5.25 3.15.75-1.23-4.5-2.67z\"/>";

        [Inject]
        public IDispatcher Dispatcher { get; set; } = null!;
        /// <summary>
        /// Supplied by an ancestor as a cascading value; it feeds the earning-code lookup and the
        /// payroll update action.
        /// </summary>
        [CascadingParameter, EditorRequired]
        private PayrollDto Payroll { get; set; } = null!;

        [Parameter, EditorRequired]
        public PayrollEmployeeItemDto EmployeeItem { get; set; } = null!;
        [Parameter, EditorRequired]
        public EmployeeTimesheetModel EmployeeTimesheet { get; set; } = null!;

        /// <summary>
        /// Assigned in OnParametersSet and LoadTimesheet; rendering falls back to an empty list if
        /// it is null.
        /// </summary>
        private List<CheckEarning> Earnings { get; set; } = null!;
        private List<CheckReimbursement> Reimbursements { get; set; } = null!;
        /// <summary>
        /// Recomputed on every access, keeping only days whose total hours are above zero.
        /// </summary>
        private List<DailyEarningsHoursRecord> DailyEarningsHours => EmployeeTimesheet.DailyEarningHoursByPeriod().Where(x => x.TotalHours() > 0).ToList();

        /// <summary>
        /// Sequence numbers are fixed literals per call site, so the renderer can match frames
        /// between renders. The conditional empty notices keep their own numbers (12 and 26), so
        /// showing or hiding them does not shift the other frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            RenderSectionTitle(builder, 1, "Employee Information");
            RenderDivider(builder, 2);
            RenderGrid(builder, 3, "mb-12", grid =>
            {
                var employee = EmployeeItem.Employee;
                // Employee may be null; each field then shows only its label, because Text of null
                // adds no visible content.
                RenderField(grid, 0, 6, "Name", Text(employee?.Name));
                RenderField(grid, 1, 6, "Email", Text(employee?.Email));
                RenderField(grid, 2, 6, "Residence", Text(employee?.Residence?.AddressLine1), Text(employee?.Residence?.AddressLine2));
                // Wage takes two value lines: the default rate as currency, then the wage-period
                // description.
                RenderField(grid, 3, 6, "Wage", Text(employee?.DefaultPayRate?.ToString("C")), Text(employee?.DefaultWagePeriod.Description()));
            });

            RenderSectionTitle(builder, 4, "Payment Information");
            RenderDivider(builder, 5);
            RenderGrid(builder, 6, "mb-12", grid =>
            {
                RenderField(grid, 0, 4, "Gross Pay", Text(EmployeeItem.GrossPay.ToString("C")));
                RenderField(grid, 1, 4, "Gross Earnings", Text(EmployeeItem.GrossEarnings.ToString("C")));
                RenderField(grid, 2, 4, "Reimbursements", Text(EmployeeItem.GrossReimbursements.ToString("C")));
                RenderField(grid, 3, 4, "Payment Method", Text(EmployeeItem.PaymentMethod.Description()));
                RenderField(grid, 4, 4, "Supplemental Tax", Text(EmployeeItem.SupplementalTaxCalcMethod.Description()));
            });

            RenderSectionTitle(builder, 7, "Earnings");
            RenderDivider(builder, 8);
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "mb-12");
            RenderTable<CheckEarning>(builder, 11, Earnings ?? new List<CheckEarning>(),
                new[] { "Earning", "Rate", "Hours", "Amount" },
                earning => row =>
                {
                    // Falls back to the earning type's name when the description is blank or
                    // whitespace.
                    RenderCell(row, 0, Text(string.IsNullOrWhiteSpace(earning.Description) ? earning.Type?.ToString() : earning.Description));
                    RenderCell(row, 1, cell => RenderEarningRate(cell, earning));
                    RenderCell(row, 2, cell => cell.AddContent(0, earning.Hours));
                    RenderCell(row, 3, Text(earning.Amount?.ToString("C")));
                });
            // The notice sits under the table, inside the same spaced div.
            if (Earnings == null || !Earnings.Any())
            {
                RenderEmptyNotice(builder, 12, "No Earnings");
            }
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "d-flex align-end gap-3");
            RenderSectionTitle(builder, 15, "Timesheet");
            builder.OpenComponent<MudSpacer>(16);
            builder.CloseComponent();
            builder.OpenComponent<MudTooltip>(17);
            builder.AddAttribute(18, "Text", "Load Timesheet");
            builder.AddAttribute(19, "Placement", Placement.Bottom);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudIconButton>(0);
                tooltip.AddAttribute(1, "Icon", LoadTimesheetIcon);
                tooltip.AddAttribute(2, "Color", Color.Success);
                tooltip.AddAttribute(3, "Size", Size.Small);
                // Creating the callback with this as receiver makes the component re-render after
                // LoadTimesheet returns.
                tooltip.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadTimesheet));
                tooltip.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            RenderDivider(builder, 21);
            RenderGrid(builder, 22, "mb-4", grid =>
            {
                // Totals come from the whole timesheet's EarningHours, not from the filtered daily
                // rows.
                var hours = EmployeeTimesheet.EarningHours;
                RenderField(grid, 0, 3, "Total Hours", Markup(hours.TotalHours().ToHourMinuteTotalHtml()));
                RenderField(grid, 1, 3, "Regular", Markup(hours.RegularHours.ToHourMinuteTotalHtml()));
                RenderField(grid, 2, 3, "Overtime", Markup(hours.OvertimeHours.ToHourMinuteTotalHtml()));
                RenderField(grid, 3, 3, "Double OT", Markup(hours.DoubleOvertimeHours.ToHourMinuteTotalHtml()));
            });

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "mb-12");
            RenderTable<DailyEarningsHoursRecord>(builder, 25, DailyEarningsHours,
                new[] { "Workplace", "Date", "Regular", "Overtime", "Double OT" },
                day => row =>
                {
                    RenderCell(row, 0, Text(day.Workplace.Name));
                    RenderCell(row, 1, Text(day.Date.ToString("MMM dd")));
                    RenderCell(row, 2, Markup(day.RegularHours.ToHourMinuteTotalHtml()));
                    RenderCell(row, 3, Markup(day.OvertimeHours.ToHourMinuteTotalHtml()));
                    RenderCell(row, 4, Markup(day.DoubleOvertimeHours.ToHourMinuteTotalHtml()));
                });
            // The check uses Timecards, not DailyEarningsHours, so the notice appears only when
            // there are no timecards at all.
            if (EmployeeTimesheet.Timecards == null || !EmployeeTimesheet.Timecards.Any())
            {
                RenderEmptyNotice(builder, 26, "No Timesheet Available");
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override void OnParametersSet()
        {
            // Re-read on every parameter change, so a new EmployeeItem replaces the lists from the
            // previous one.
            Earnings = EmployeeItem.Earnings();
            Reimbursements = EmployeeItem.Reimbursements();
            base.OnParametersSet();
        }

        /// <summary>
        /// The order matters: the timesheet is loaded into the item first, so the re-read earnings
        /// reflect it; then the cascaded payroll is dispatched so the store receives the changed
        /// item.
        /// </summary>
        private void LoadTimesheet()
        {
            EmployeeItem.LoadTimesheet(EmployeeTimesheet);
            Earnings = EmployeeItem.Earnings();

            Dispatcher.Dispatch(new PayrollCase.Actions.UpdatePayrollAction(Payroll));
        }

        private void RenderEarningRate(RenderTreeBuilder builder, CheckEarning earning)
        {
            // Matches the earning's code against the payroll's earning codes; if EarningCodes is
            // null or nothing matches, earningCode is null.
            var earningCode = Payroll.EarningCodes?.FirstOrDefault(x => x.CheckEarningCodeId == earning.EarningCode);
            // The earning's own Type wins; the code's type is used only when Type is null.
            // Non-hourly earnings leave the cell empty.
            if (!WageCalculator.IsEarningCheckHourlyType(earning.Type ?? earningCode?.Type))
                return;

            builder.OpenElement(0, "div");
            // An explicitly hourly earning shows its stored PayRate. Otherwise the rate is derived
            // from amount over hours, for example 300.00 over 20 hours shows $15.00. If either
            // value is null, or the hours are zero, nothing is shown.
            if (earning.Type == CheckEarningType.Hourly)
                builder.AddContent(1, earning.PayRate?.ToString("C"));
            else
                builder.AddContent(2, (earning.Hours == 0 ? null : earning.Amount / earning.Hours)?.ToString("C"));
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps a string as a fragment; the text is HTML-encoded when rendered.
        /// </summary>
        private static RenderFragment Text(string? value) => builder => builder.AddContent(0, value);

        /// <summary>
        /// Cast to MarkupString, so the HTML from ToHourMinuteTotalHtml is inserted without
        /// encoding.
        /// </summary>
        private static RenderFragment Markup(string html) => builder => builder.AddContent(0, (MarkupString)html);

        private static void RenderSectionTitle(RenderTreeBuilder builder, int sequence, string title)
        {
            // The region gives the inner frames their own sequence space, starting at zero.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Class", "fw-bold");
            builder.AddAttribute(2, "Typo", Typo.subtitle1);
            builder.AddAttribute(3, "ChildContent", Text(title));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void RenderDivider(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudDivider>(0);
            builder.AddAttribute(1, "Class", "mt-1 mb-2");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The content fragment becomes the grid's ChildContent; callers place MudItem fields
        /// inside it through RenderField.
        /// </summary>
        private static void RenderGrid(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "Class", cssClass);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// In MudGrid's 12-column layout, sm 6 puts two fields per row, sm 4 three and sm 3 four;
        /// xs 12 stacks them on extra-small screens. The bold label comes first, then one body line
        /// per value.
        /// </summary>
        private static void RenderField(RenderTreeBuilder builder, int sequence, int sm, string label, params RenderFragment[] values)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddAttribute(1, "sm", sm);
            builder.AddAttribute(2, "xs", 12);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(0);
                item.AddAttribute(1, "Class", "fw-bold");
                item.AddAttribute(2, "Typo", Typo.body1);
                item.AddAttribute(3, "ChildContent", Text(label));
                item.CloseComponent();

                for (var i = 0; i < values.Length; i++)
                {
                    // Regions start at 4 + i so the value frames follow the label's sequence
                    // numbers 0 to 3; Wage, with two values, uses 4 and 5.
                    item.OpenRegion(4 + i);
                    item.OpenComponent<MudText>(0);
                    item.AddAttribute(1, "Typo", Typo.body1);
                    item.AddAttribute(2, "ChildContent", values[i]);
                    item.CloseComponent();
                    item.CloseRegion();
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a MudTable of T without elevation and with a transparent background. The header
        /// strings become MudTh cells, and rowTemplate is passed through unchanged as RowTemplate,
        /// so its cells must follow the header order.
        /// </summary>
        private static void RenderTable<T>(RenderTreeBuilder builder, int sequence, IEnumerable<T> items, string[] headers, RenderFragment<T> rowTemplate)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTable<T>>(0);
            builder.AddAttribute(1, "Items", items);
            builder.AddAttribute(2, "Elevation", 0);
            builder.AddAttribute(3, "Dense", true);
            builder.AddAttribute(4, "Hover", true);
            builder.AddAttribute(5, "Style", "background-color: transparent;");
            builder.AddAttribute(6, "HeaderContent", (RenderFragment)(header =>
            {
                for (var i = 0; i < headers.Length; i++)
                {
                    // The header index serves as the region's sequence, keeping each header's
                    // frames distinct.
                    header.OpenRegion(i);
                    header.OpenComponent<MudTh>(0);
                    header.AddAttribute(1, "Class", CellClass);
                    header.AddAttribute(2, "ChildContent", Text(headers[i]));
                    header.CloseComponent();
                    header.CloseRegion();
                }
            }));
            builder.AddAttribute(7, "RowTemplate", rowTemplate);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every data cell gets the shared CellClass, the same class as the headers.
        /// </summary>
        private static void RenderCell(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTd>(0);
            builder.AddAttribute(1, "Class", CellClass);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a centered bold message with top margin, shown when a table has nothing to list.
        /// </summary>
        private static void RenderEmptyNotice(RenderTreeBuilder builder, int sequence, string message)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Class", "mt-2 fw-bold");
            builder.AddAttribute(2, "Typo", Typo.body1);
            builder.AddAttribute(3, "Align", Align.Center);
            builder.AddAttribute(4, "ChildContent", Text(message));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
