/*
 * Renders one employee's payroll report as a MudBlazor layout built directly in C#. The layout has
 * a details card, an ApexCharts bar chart and grids for earnings, benefits, deductions and taxes.
 * Every figure comes from the EmployeePayments parameter through computed properties that regroup
 * the payments each time they are read. Liabilities flattens the four groupings into one list that
 * feeds the chart. The chart is re-fed on every render through a reference captured while the tree
 * is built. The render helpers each open a region, so every call site owns its own sequence-number
 * space and the helpers can number their frames from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using MudBlazor;
using ApexCharts;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using System.Linq;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.RazorLib.Employee.Components;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

public class EmployeeEarningsContent : ComponentBase
{
    /// <summary>
    /// Read only in OnInitialized, so the chart theme reflects the value present when the component
    /// first initializes.
    /// </summary>
    [CascadingParameter(Name = "DarkMode")] public bool DarkMode { get; set; }
    [Parameter][EditorRequired] public EmployeeDto Employee { get; set; }
    [Parameter][EditorRequired] public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// Source of every table and chart value, since the properties below re-run their queries
    /// against this list on each access.
    /// </summary>
    [Parameter][EditorRequired] public List<CheckPayrollItem> EmployeePayments { get; set; } = new();
    /// <summary>
    /// Lookup table used only to resolve an earning type when the earning itself carries none.
    /// </summary>
    [Parameter][EditorRequired] public List<EarningCodeDto> EarningCodes { get; set; } = new();

    /// <summary>
    /// Set by the reference capture in BuildLiabilityChart and used after render to refresh the
    /// chart series.
    /// </summary>
    private ApexChart<LiabilityItem> _apexChart;
    private ApexChartOptions<LiabilityItem> _options = new();

    /// <summary>
    /// Groups all earnings across payments by their own Type, or by the type of their earning code
    /// when Type is null. Each group sums hours and amount, treating a null amount as zero. A zero
    /// hour total becomes null so the cell shows blank. For example, two Regular earnings of 40 and
    /// 8 hours paying 1000 and 200 give one row of 48 hours and 1200. A reimbursements row built
    /// with Squash is appended. Rows whose amount totals zero, the appended row included, are then
    /// dropped.
    /// </summary>
    private List<Earning> Earnings => (EmployeePayments
        .SelectMany(x => x.Earnings)
        .GroupBy(x => x.Type ?? GetEarningCodeType(x.EarningCode))
        .Select(x => new Earning
        {
            Type = x.Key.Description(),
            Hours = x.Sum(e => e.Hours) == 0 ? null : x.Sum(e => e.Hours),
            Amount = x.Sum(e => e.Amount ?? 0)
        })
        .AddItem(EmployeePayments
            .SelectMany(x => x.Reimbursements)
            .Squash(x => new Earning("Reimbursements", null, x.Sum(p => p.Amount ?? 0)))))
        .Where(x => x.Amount != decimal.Zero)
        .ToList();

    /// <summary>
    /// One row per benefit type across all payments. Company and employee contributions are summed
    /// separately, and a zero total becomes null. A type whose both sides total zero still yields a
    /// row with two blank amounts.
    /// </summary>
    private List<Benefit> Benefits => EmployeePayments
        .SelectMany(x => x.Benefits)
        .GroupBy(x => x.Type)
        .Select(x => new Benefit
        {
            Type = x.Key.Description(),
            ERAmount = x.Sum(b => b.CompanyContribution) == decimal.Zero ? null : x.Sum(b => b.CompanyContribution),
            EEAmount = x.Sum(b => b.EmployeeContribution) == decimal.Zero ? null : x.Sum(b => b.EmployeeContribution),
        })
        .ToList();

    /// <summary>
    /// Only Miscellaneous and ChildSupport deductions are kept, and any other deduction type is
    /// left out. Each type is grouped by description on its own, so all miscellaneous rows come
    /// before all child support rows. A description used under both types produces two rows. Null
    /// amounts count as zero.
    /// </summary>
    private List<Deduction> Deductions => EmployeePayments
        .SelectMany(x => x.Deductions)
        .Where(x => x.Type == CheckDeductionType.Miscellaneous)
        .GroupBy(x => x.Description)
        .Select(x => new Deduction
        {
            Description = x.Key,
            Type = CheckDeductionType.Miscellaneous.Description(),
            Amount = x.Sum(b => b.Amount ?? 0)
        })
        .Concat(EmployeePayments
            .SelectMany(x => x.Deductions)
            .Where(x => x.Type == CheckDeductionType.ChildSupport)
            .GroupBy(x => x.Description)
            .Select(x => new Deduction
            {
                Description = x.Key,
                Type = CheckDeductionType.ChildSupport.Description(),
                Amount = x.Sum(b => b.Amount ?? 0)
            }))
        .ToList();

    /// <summary>
    /// One row per tax description, with amounts split by payer. For example, company entries of 30
    /// and 20 and no employee entries give ERAmount 50 and EEAmount null. Entries with any other
    /// payer value count toward neither column.
    /// </summary>
    private List<Tax> Taxes => EmployeePayments
        .SelectMany(x => x.Taxes)
        .GroupBy(x => x.Description)
        .Select(x =>
        {
            string Description = x.Key;
            // A zero company total is turned into null, which keeps the grid cell blank and lets
            // Liabilities skip this side.
            decimal? ERAmount = x.Where(b => b.Payer == CheckTaxPayer.Company).Sum(b => b.Amount) == decimal.Zero
                ? null
                : x.Where(b => b.Payer == CheckTaxPayer.Company).Sum(b => b.Amount);
            decimal? EEAmount = x.Where(b => b.Payer == CheckTaxPayer.Employee).Sum(b => b.Amount) == decimal.Zero
                ? null
                : x.Where(b => b.Payer == CheckTaxPayer.Employee).Sum(b => b.Amount);

            return new Tax(Description, ERAmount, EEAmount);
        })
        .ToList();

    /// <summary>
    /// Turns every figure into a label and amount pair for the chart, sorted from largest to
    /// smallest amount. Company and employee shares of a benefit or tax become separate bars that
    /// share one label, and null shares are skipped. For example, a tax with company 50 and
    /// employee 80 adds two bars named after it, with the 80 bar placed first.
    /// </summary>
    private List<LiabilityItem> Liabilities
    {
        get
        {
            // Each of these reads a computed property, so the groupings are recalculated here
            // rather than reused from the tables.
            var _earnings = Earnings.Select(x => new LiabilityItem(x.Type, x.Amount));
            var _erBenefits = Benefits.Where(x => x.ERAmount != null).Select(x => new LiabilityItem(x.Type, x.ERAmount!.Value));
            var _eeBenefits = Benefits.Where(x => x.EEAmount != null).Select(x => new LiabilityItem(x.Type, x.EEAmount!.Value));
            var _deductions = Deductions.Select(x => new LiabilityItem(x.Description, x.Amount));
            var _erTax = Taxes.Where(x => x.ERAmount != null).Select(x => new LiabilityItem(x.Description, x.ERAmount!.Value));
            var _eeTax = Taxes.Where(x => x.EEAmount != null).Select(x => new LiabilityItem(x.Description, x.EEAmount!.Value));

            return _earnings.Concat(_erBenefits).Concat(_eeBenefits).Concat(_deductions).Concat(_erTax).Concat(_eeTax).OrderByDescending(x => x.Amount).ToList();
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // The single y-axis uses the same title and series name and rounds axis labels to whole
        // numbers.
        _options.Yaxis = new List<YAxis>() {
            new YAxis() { Title = new AxisTitle { Text = "Liability Amount (USD)" }, SeriesName = "Liability Amount (USD)", DecimalsInFloat = 0 }
        };
        // The theme mode is taken once from DarkMode, so a later change to the cascaded value does
        // not switch the chart theme.
        _options.Theme = new Theme { Mode = DarkMode ? Mode.Dark : Mode.Light, Palette = PaletteType.Palette1 };
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs after every render, the first included, and pushes the freshly computed Liabilities
        // into the chart. By this point the reference capture has already assigned _apexChart.
        await _apexChart.UpdateSeriesAsync();
    }

    #region Layout
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A grid of three paper cards: the details card and the chart share a row from the md
        // breakpoint up, while the tables card always spans the full width.
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
        {
            RenderPaperItem(grid, 0, 6, "pa-6", "100%", BuildEmployeeDetails);
            RenderPaperItem(grid, 1, 6, "pa-2 pb-0", "100%", BuildLiabilityChart);
            // Passing null for md and height leaves those parameters unset, so this card takes xs
            // 12 at every size and its natural height.
            RenderPaperItem(grid, 2, null, "pa-6", null, BuildPayrollTables);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A header row with the title, a spacer and the two employee chips sits above a divider. Below
    /// the divider, personal and employment details appear side by side.
    /// </summary>
    private void BuildEmployeeDetails(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex");
        RenderHeader(builder, 2, "Employee Details");
        builder.OpenComponent<MudSpacer>(3);
        builder.CloseComponent();
        builder.OpenComponent<EmployeeActiveChip>(4);
        builder.AddComponentParameter(5, "Employee", Employee);
        builder.CloseComponent();
        builder.OpenComponent<EmployeeEmploymentChip>(6);
        builder.AddComponentParameter(7, "Employee", Employee);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudDivider>(8);
        builder.AddComponentParameter(9, "Class", "mt-1 mb-3");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(10);
        builder.AddComponentParameter(11, "Spacing", 10);
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(grid =>
        {
            RenderHalfItem(grid, 0, BuildPersonalDetails);
            RenderHalfItem(grid, 1, BuildEmploymentDetails);
        }));
        builder.CloseComponent();
    }

    private void BuildPersonalDetails(RenderTreeBuilder builder)
    {
        RenderDetailRow(builder, 0, "First Name: ", ValueText(Employee.FirstName));
        RenderDetailRow(builder, 1, "Middle Name: ", ValueText(Employee.MiddleName));
        RenderDetailRow(builder, 2, "Last Name: ", ValueText(Employee.LastName));
        RenderDetailRow(builder, 3, "Email: ", ValueText(Employee.Email));
        // Top alignment is used because this value can run over two lines, unlike the single-line
        // values above.
        RenderDetailRow(builder, 4, "Address: ", address =>
        {
            address.OpenElement(0, "div");
            // Both address lines are read from Residence; an employee without a residence shows
            // them blank.
            RenderText(address, 1, Typo.body1, null, TextContent(Employee.Residence?.AddressLine1));
            RenderText(address, 2, Typo.body1, null, TextContent(Employee.Residence?.AddressLine2));
            address.CloseElement();
        }, "align-start");
    }

    private void BuildEmploymentDetails(RenderTreeBuilder builder)
    {
        RenderDetailRow(builder, 0, "Payment Method: ", ValueText(Employee.PaymentMethod.Description()));
        RenderDetailRow(builder, 1, "Start Date: ", ValueText(Employee.StartDate?.ToString("MMM dd, yyyy")));
        // The termination row is rendered only when a date exists. Sequence 2 stays reserved for
        // it, since sequence numbers identify the call site rather than a running count.
        if (Employee.TerminationDate.HasValue)
        {
            RenderDetailRow(builder, 2, "Termination Date: ", ValueText(Employee.TerminationDate?.ToString("MMM dd, yyyy")));
        }
        RenderDetailRow(builder, 3, "Department: ", ValueText(Employee.Department?.Name));
        RenderDetailRow(builder, 4, "Workplace(s): ", workplaces =>
        {
            workplaces.OpenElement(0, "div");
            // Every workplace reuses sequence 1, which Blazor accepts for frames produced inside a
            // loop; each name is right-aligned on its own line.
            foreach (var workplace in Employee.Workplaces)
            {
                RenderText(workplaces, 1, Typo.body1, null, TextContent(workplace.Name), MudBlazor.Align.Right);
            }
            workplaces.CloseElement();
        }, "align-start");
    }

    /// <summary>
    /// Items, series type and the x and y selectors are the only links between the chart and the
    /// data. Liabilities is recomputed whenever this fragment renders.
    /// </summary>
    private void BuildLiabilityChart(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ApexChart<LiabilityItem>>(0);
        builder.AddComponentParameter(1, "Options", _options);
        builder.AddComponentParameter(2, "Height", 350);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(series =>
        {
            series.OpenComponent<ApexPointSeries<LiabilityItem>>(0);
            series.AddComponentParameter(1, "Items", Liabilities);
            series.AddComponentParameter(2, "SeriesType", ApexCharts.SeriesType.Bar);
            series.AddComponentParameter(3, "XValue", (Func<LiabilityItem, object>)(x => x.Description));
            series.AddComponentParameter(4, "YValue", (Func<LiabilityItem, decimal?>)(x => x.Amount));
            series.CloseComponent();
        }));
        // Stores the chart instance so OnAfterRenderAsync can call UpdateSeriesAsync on it.
        builder.AddComponentReferenceCapture(4, value => _apexChart = (ApexChart<LiabilityItem>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// The caller's ChildContent is placed above three side-by-side columns. Earnings is on the
    /// left, Benefits stacked over Deductions in the middle, and Taxes on the right. Each grid is
    /// followed by an empty-state message when its list has no rows.
    /// </summary>
    private void BuildPayrollTables(RenderTreeBuilder builder)
    {
        builder.AddContent(0, ChildContent);
        builder.OpenComponent<MudDivider>(1);
        builder.AddComponentParameter(2, "Class", "mt-1 mb-3");
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex align-start gap-5 w-100");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "flex-grow-1");
        RenderHeader(builder, 7, "Earnings");
        builder.OpenElement(8, "div");
        RenderDataGrid(builder, 9, Earnings, columns =>
        {
            RenderPropertyColumn(columns, 0, (Earning x) => x.Type);
            RenderPropertyColumn(columns, 1, (Earning x) => x.Hours);
            // Earnings start sorted by amount, largest first, and the footer shows the currency
            // total of the rows the grid holds.
            RenderPropertyColumn(columns, 2, (Earning x) => x.Amount, format: "C", initialDirection: MudBlazor.SortDirection.Descending,
                footer: Footer<Earning>(() => Earnings.Any(), items => items.Sum(x => x.Amount).ToString("C")));
        });
        if (!Earnings.Any())
        {
            RenderEmptyMessage(builder, 10, "No Earnings Found");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MudSpacer>(11);
        builder.CloseComponent();

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "flex-grow-1");
        RenderHeader(builder, 14, "Benefits");
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "mb-16");
        RenderDataGrid(builder, 17, Benefits, columns =>
        {
            // Benefits start sorted alphabetically by type, and the company and employee columns
            // each get their own total.
            RenderPropertyColumn(columns, 0, (Benefit x) => x.Type, initialDirection: MudBlazor.SortDirection.Ascending);
            RenderPropertyColumn(columns, 1, (Benefit x) => x.ERAmount, title: "Company", format: "C",
                footer: Footer<Benefit>(() => Benefits.Any(), items => items.Sum(x => x.ERAmount)?.ToString("C")));
            RenderPropertyColumn(columns, 2, (Benefit x) => x.EEAmount, title: "Employee", format: "C",
                footer: Footer<Benefit>(() => Benefits.Any(), items => items.Sum(x => x.EEAmount)?.ToString("C")));
        });
        if (!Benefits.Any())
        {
            RenderEmptyMessage(builder, 18, "No Benefit Contributions Found");
        }
        builder.CloseElement();

        RenderHeader(builder, 19, "Deductions");
        builder.OpenElement(20, "div");
        RenderDataGrid(builder, 21, Deductions, columns =>
        {
            RenderPropertyColumn(columns, 0, (Deduction x) => x.Description, initialDirection: MudBlazor.SortDirection.Ascending);
            RenderPropertyColumn(columns, 1, (Deduction x) => x.Type);
            RenderPropertyColumn(columns, 2, (Deduction x) => x.Amount, format: "C",
                footer: Footer<Deduction>(() => Deductions.Any(), items => items.Sum(x => x.Amount).ToString("C")));
        });
        if (!Deductions.Any())
        {
            RenderEmptyMessage(builder, 22, "No Deductions Found");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MudSpacer>(23);
        builder.CloseComponent();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "flex-grow-1");
        RenderHeader(builder, 26, "Taxes");
        builder.OpenElement(27, "div");
        RenderDataGrid(builder, 28, Taxes, columns =>
        {
            RenderPropertyColumn(columns, 0, (Tax x) => x.Description);
            RenderPropertyColumn(columns, 1, (Tax x) => x.ERAmount, title: "Company", format: "C",
                footer: Footer<Tax>(() => Taxes.Any(), items => items.Sum(x => x.ERAmount)?.ToString("C")));
            RenderPropertyColumn(columns, 2, (Tax x) => x.EEAmount, title: "Employee", format: "C",
                footer: Footer<Tax>(() => Taxes.Any(), items => items.Sum(x => x.EEAmount)?.ToString("C")));
        });
        if (!Taxes.Any())
        {
            RenderEmptyMessage(builder, 29, "No Tax Payments Found");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// The md width is applied only when given, and xs is always 12, so the card fills the row on
    /// small screens. The paper gets a fixed elevation of 8 and the given height when one is
    /// passed.
    /// </summary>
    private static void RenderPaperItem(RenderTreeBuilder builder, int sequence, int? md, string paperClass, string height, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        if (md.HasValue)
        {
            builder.AddComponentParameter(1, "md", md.Value);
        }
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(0);
            item.AddComponentParameter(1, "Class", paperClass);
            item.AddComponentParameter(2, "Elevation", 8);
            if (height != null)
            {
                item.AddComponentParameter(3, "Height", height);
            }
            item.AddComponentParameter(4, "ChildContent", content);
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Half-width column at every breakpoint, used to place the two detail lists side by side.
    /// </summary>
    private static void RenderHalfItem(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 6);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// A bold label and its value sit at opposite ends of one flex row, pushed apart by a spacer.
    /// The alignment class lets multi-line values align to the top.
    /// </summary>
    private static void RenderDetailRow(RenderTreeBuilder builder, int sequence, string label, RenderFragment value, string alignment = "align-center")
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"d-flex {alignment} gap-5 mb-5");
        RenderText(builder, 2, Typo.subtitle1, "fw-bold", TextContent(label));
        builder.OpenComponent<MudSpacer>(3);
        builder.CloseComponent();
        builder.AddContent(4, value);
        builder.CloseElement();
        builder.CloseRegion();
    }

    private static void RenderHeader(RenderTreeBuilder builder, int sequence, string text)
    {
        RenderText(builder, sequence, Typo.subtitle1, "mb-4 fw-bold", TextContent(text));
    }

    private static void RenderEmptyMessage(RenderTreeBuilder builder, int sequence, string message)
    {
        RenderText(builder, sequence, Typo.subtitle1, "fw-bold w-100 mt-3", TextContent(message), MudBlazor.Align.Center);
    }

    /// <summary>
    /// Class and Align are added only when supplied, so MudText keeps its own defaults otherwise.
    /// Every caller goes through this method, which makes it the single place where text styling is
    /// set.
    /// </summary>
    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, RenderFragment content, MudBlazor.Align? align = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        if (cssClass != null)
        {
            builder.AddComponentParameter(1, "Class", cssClass);
        }
        if (align.HasValue)
        {
            builder.AddComponentParameter(2, "Align", align.Value);
        }
        builder.AddComponentParameter(3, "Typo", typo);
        builder.AddComponentParameter(4, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps a plain value in body1 text; a null value renders as empty text.
    /// </summary>
    private static RenderFragment ValueText(string text) => builder => RenderText(builder, 0, Typo.body1, null, TextContent(text));

    private static RenderFragment TextContent(string text) => builder => builder.AddContent(0, text);

    /// <summary>
    /// Every report grid shares these settings: multi-column sorting, no filters, no elevation,
    /// dense rows and hover highlighting. Items is passed as given, and the grid uses it for
    /// sorting and for footer totals.
    /// </summary>
    private static void RenderDataGrid<T>(RenderTreeBuilder builder, int sequence, IEnumerable<T> items, RenderFragment columns)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudDataGrid<T>>(0);
        builder.AddComponentParameter(1, "Items", items);
        builder.AddComponentParameter(2, "SortMode", SortMode.Multiple);
        builder.AddComponentParameter(3, "Filterable", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Dense", true);
        builder.AddComponentParameter(6, "Hover", true);
        builder.AddComponentParameter(7, "Columns", columns);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Title, Format, InitialDirection and FooterTemplate are sent only when non-null, so
    /// PropertyColumn falls back to its own defaults for the rest.
    /// </summary>
    private static void RenderPropertyColumn<T, TProperty>(RenderTreeBuilder builder, int sequence, Expression<Func<T, TProperty>> property,
        string title = null, string format = null, MudBlazor.SortDirection? initialDirection = null, RenderFragment<FooterContext<T>> footer = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<PropertyColumn<T, TProperty>>(0);
        builder.AddComponentParameter(1, "Property", property);
        if (title != null)
        {
            builder.AddComponentParameter(2, "Title", title);
        }
        if (format != null)
        {
            builder.AddComponentParameter(3, "Format", format);
        }
        if (initialDirection.HasValue)
        {
            builder.AddComponentParameter(4, "InitialDirection", initialDirection.Value);
        }
        if (footer != null)
        {
            builder.AddComponentParameter(5, "FooterTemplate", footer);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a footer that computes its total from the items supplied by the grid context. It
    /// renders nothing when hasItems returns false, so an empty grid shows no total beside the
    /// empty-state message.
    /// </summary>
    private static RenderFragment<FooterContext<T>> Footer<T>(Func<bool> hasItems, Func<IEnumerable<T>, string> total) =>
        context => builder =>
        {
            if (hasItems())
            {
                RenderText(builder, 0, Typo.body2, "fw-bold", TextContent(total(context.Items)));
            }
        };
    #endregion

    #region Utils
    /// <summary>
    /// Returns the type of the first earning code whose id matches, or null when none matches. In
    /// that case the earning is grouped under a null key.
    /// </summary>
    private CheckEarningType? GetEarningCodeType(string earningCodeId)
    {
        return EarningCodes.FirstOrDefault(x => x.CheckEarningCodeId == earningCodeId)?.Type;
    }
    #endregion

    /// <summary>
    /// Record structs compare by value, and each field maps directly onto one grid column.
    /// </summary>
    private record struct Earning(string Type, decimal? Hours, decimal Amount);
    private record struct Benefit(string Type, decimal? ERAmount, decimal? EEAmount);
    private record struct Deduction(string Description, string Type, decimal Amount);
    private record struct Tax(string Description, decimal? ERAmount, decimal? EEAmount);
    /// <summary>
    /// A record class used as the chart item type; Description feeds the x-axis and Amount feeds
    /// the y-axis.
    /// </summary>
    private record LiabilityItem(string Description, decimal Amount);
}
