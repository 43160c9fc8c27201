/*
 * Builds CSS class strings and inline style strings for payroll table cells and headers with
 * MudBlazor's CssBuilder and StyleBuilder. Fixed strings are built once into static readonly
 * fields. The methods build a new string on every call from their flags and sizes, and the
 * conditional AddClass and AddStyle overloads add an entry only when the flag is true.
 */
using MudBlazor;
using MudBlazor.Utilities;

namespace PRIVETEC.Shared.RazorLib.Payroll;

public static class PayrollCssBuilder
{
    public static readonly string CellInputCss = new CssBuilder("payroll-input").Build();
    public static readonly string HeaderCss = new CssBuilder("py-3").Build();
    public static readonly string HeaderStyle = new StyleBuilder()
        .AddStyle("white-space", "nowrap")
        .Build();

    /// <summary>
    /// CellCss(true, false) gives "payroll-table-cell cell-lg"; with both flags false only the base
    /// class remains.
    /// </summary>
    public static string CellCss(bool largeCell = false, bool strikethrough = false) => new CssBuilder("payroll-table-cell")
        .AddClass("cell-lg", largeCell)
        .AddClass("strikethrough", strikethrough)
        .Build();

    /// <summary>
    /// Always adds cell-sm; only strikethrough depends on the flag.
    /// </summary>
    public static string SmallCellCss(bool strikethrough = false) => new CssBuilder("payroll-table-cell")
        .AddClass("cell-sm")
        .AddClass("strikethrough", strikethrough)
        .Build();

    /// <summary>
    /// The width is given as a percentage, so an argument of 25 puts width 25% beside the nowrap
    /// rule.
    /// </summary>
    public static string ContractorHeaderStyle(double widthPercentage) => new StyleBuilder()
        .AddStyle("white-space", "nowrap")
        .AddStyle("width", $"{widthPercentage}%")
        .Build();

    /// <summary>
    /// The whole declaration goes in as one string through the single-argument AddStyle. For
    /// example, 4 and 8 give "padding: 4px 8px".
    /// </summary>
    public static string CellPaddingStyle(double verticalPadding, double horizontalPadding) => new StyleBuilder()
        .AddStyle($"padding: {verticalPadding}px {horizontalPadding}px")
        .Build();

    public static string CellInputBorderStyle(double borderSize) => new StyleBuilder()
        .AddStyle($"border: {borderSize}px")
        .Build();



    /// <summary>
    /// Sets both background-color and background, and only when showError is true; false yields an
    /// empty style.
    /// </summary>
    public static string ErrorCellStyle(bool showError) => new StyleBuilder()
        .AddStyle("background-color", Colors.Red.Default, showError)
        .AddStyle("background", Colors.Red.Default, showError)
        .Build();

    public static string WarningCellStyle(bool showError) => new StyleBuilder()
        .AddStyle("background-color", Colors.Orange.Default, showError)
        .AddStyle("background", Colors.Orange.Default, showError)
        .Build();
    
    /// <summary>
    /// Pins the cell to the left edge while the table scrolls sideways. The -webkit-sticky value
    /// comes before sticky, z-index 1 keeps the cell above scrolled cells, and an opaque background
    /// hides what passes beneath it.
    /// </summary>
    public static string StickyCellStyle(bool darkMode) => new StyleBuilder()
        .AddStyle("white-space", "nowrap")
        .AddStyle("position", "-webkit-sticky")
        .AddStyle("position", "sticky")
        .AddStyle("background-color", darkMode ? "var(--mud-palette-black)" : Colors.Gray.Lighten4)
        .AddStyle("background", darkMode ? "var(--mud-palette-black)" : Colors.Gray.Lighten4)
        .AddStyle("left", "0px")
        .AddStyle("z-index", "1 !important")
        .Build();

    /// <summary>
    /// Uses the same dark and light background as StickyCellStyle, so group headers match the
    /// pinned cells.
    /// </summary>
    public static string GroupHeaderStyle(bool darkMode) => new StyleBuilder()
        .AddStyle("background-color", darkMode ? "var(--mud-palette-black)" : Colors.Gray.Lighten4)
        .AddStyle("background", darkMode ? "var(--mud-palette-black)" : Colors.Gray.Lighten4)
        .Build();
}
