/*
 * Renders a contractor paystub as two titled sections, Company and Summary, each made of a
 * MudBlazor heading, a divider and a responsive grid of label/value cells. BuildRenderTree writes
 * the whole tree by hand with fixed sequence numbers. Company fields and dates are read through a
 * cast of Paystub to CheckPaystub. The six money values are delegated to private helper methods,
 * which use null-conditional access on Paystub and currency formatting. The helpers take the
 * sequence numbers left out of BuildRenderTree (134, 139–140, 155, 160–161, 176, 181–182), so no
 * number is used twice. Nothing is cached: every render reads the current Paystub parameter again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

using PRIVETEC.Shared.DTOs.Check.Paystub;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorPaystubDetails : ComponentBase
{
    /// <summary>
    /// Gives a short month name, a two-digit day and a four-digit year. Month names follow the
    /// current culture, because ToString is called without a format provider.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    [Parameter, EditorRequired]
    public CheckContractorPaystub Paystub { get; set; }

    /// <summary>
    /// Sequence numbers are literal constants so Blazor's diff can match frames between renders.
    /// When adding or moving a cell, pick numbers that no other frame uses, including those in the
    /// helper methods below.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        builder.OpenComponent<MudText>(1);
        builder.AddComponentParameter(2, "Class", "fw-bold");
        builder.AddComponentParameter(3, "Typo", Typo.subtitle1);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, "Company")));
        builder.CloseComponent();
        // These markup strings only add whitespace text between siblings. They matter only where
        // elements render inline.
        builder.AddMarkupContent(6, "\n    ");
        builder.OpenComponent<MudDivider>(7);
        builder.AddComponentParameter(8, "Class", "mt-1 mb-2");
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n    ");

        // Four cells, each sm 6 of a 12-column grid, so from the sm breakpoint up they sit two per
        // row. xs 12 stacks them one per row on the narrowest screens.
        builder.OpenComponent<MudGrid>(10);
        builder.AddComponentParameter(11, "Class", "mb-12");
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(13);
            grid.AddComponentParameter(14, "sm", 6);
            grid.AddComponentParameter(15, "xs", 12);
            grid.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(17);
                item.AddComponentParameter(18, "Class", "fw-bold");
                item.AddComponentParameter(19, "Typo", Typo.body1);
                item.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, "Legal Name")));
                item.CloseComponent();
                item.AddMarkupContent(22, "\n            ");
                item.OpenComponent<MudText>(23);
                item.AddComponentParameter(24, "Typo", Typo.body1);
                // Company is reached through the cast to CheckPaystub rather than through Paystub
                // itself. A null Company or null field renders as empty text.
                item.AddAttribute(25, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(26, ((CheckPaystub)Paystub).Company?.LegalName)));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(27, "\n        ");

            grid.OpenComponent<MudItem>(28);
            grid.AddComponentParameter(29, "sm", 6);
            grid.AddComponentParameter(30, "xs", 12);
            grid.AddAttribute(31, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(32);
                item.AddComponentParameter(33, "Class", "fw-bold");
                item.AddComponentParameter(34, "Typo", Typo.body1);
                item.AddAttribute(35, "ChildContent", (RenderFragment)(text => text.AddContent(36, "DBA Name")));
                item.CloseComponent();
                item.AddMarkupContent(37, "\n            ");
                item.OpenComponent<MudText>(38);
                item.AddComponentParameter(39, "Typo", Typo.body1);
                item.AddAttribute(40, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(41, ((CheckPaystub)Paystub).Company?.TradeName)));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(42, "\n        ");

            grid.OpenComponent<MudItem>(43);
            grid.AddComponentParameter(44, "sm", 6);
            grid.AddComponentParameter(45, "xs", 12);
            grid.AddAttribute(46, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(47);
                item.AddComponentParameter(48, "Class", "fw-bold");
                item.AddComponentParameter(49, "Typo", Typo.body1);
                item.AddAttribute(50, "ChildContent", (RenderFragment)(text => text.AddContent(51, "Address")));
                item.CloseComponent();
                item.AddMarkupContent(52, "\n            ");
                item.OpenComponent<MudText>(53);
                item.AddComponentParameter(54, "Typo", Typo.body1);
                // The two address lines each get their own div, so they stack vertically. An
                // absent AddressLine2 still leaves an empty div.
                item.AddAttribute(55, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenElement(56, "div");
                    text.AddContent(57, ((CheckPaystub)Paystub).Company?.Address?.AddressLine1);
                    text.CloseElement();
                    text.AddMarkupContent(58, "\n                ");
                    text.OpenElement(59, "div");
                    text.AddContent(60, ((CheckPaystub)Paystub).Company?.Address?.AddressLine2);
                    text.CloseElement();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(61, "\n        ");

            grid.OpenComponent<MudItem>(62);
            grid.AddComponentParameter(63, "sm", 6);
            grid.AddComponentParameter(64, "xs", 12);
            grid.AddAttribute(65, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(66);
                item.AddComponentParameter(67, "Class", "fw-bold");
                item.AddComponentParameter(68, "Typo", Typo.body1);
                item.AddAttribute(69, "ChildContent", (RenderFragment)(text => text.AddContent(70, "Phone")));
                item.CloseComponent();
                item.AddMarkupContent(71, "\n            ");
                item.OpenComponent<MudText>(72);
                item.AddComponentParameter(73, "Typo", Typo.body1);
                item.AddAttribute(74, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(75, ((CheckPaystub)Paystub).Company?.Phone)));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(76, "\n\n    ");

        // The second section repeats the heading, divider and grid pattern of the Company section.
        builder.OpenComponent<MudText>(77);
        builder.AddComponentParameter(78, "Class", "fw-bold");
        builder.AddComponentParameter(79, "Typo", Typo.subtitle1);
        builder.AddAttribute(80, "ChildContent", (RenderFragment)(content => content.AddContent(81, "Summary")));
        builder.CloseComponent();
        builder.AddMarkupContent(82, "\n    ");
        builder.OpenComponent<MudDivider>(83);
        builder.AddComponentParameter(84, "Class", "mt-1 mb-2");
        builder.CloseComponent();
        builder.AddMarkupContent(85, "\n    ");

        // Widths add up to two rows at sm and above: Payday (4) plus Pay Period (8) fill 12
        // columns. Then Combined Pay, Gross Pay and Reimbursements (4 each) fill the next 12.
        builder.OpenComponent<MudGrid>(86);
        builder.AddComponentParameter(87, "Class", "mb-12");
        builder.AddAttribute(88, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(89);
            grid.AddComponentParameter(90, "sm", 4);
            grid.AddComponentParameter(91, "xs", 12);
            grid.AddAttribute(92, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(93);
                item.AddComponentParameter(94, "Class", "fw-bold");
                item.AddComponentParameter(95, "Typo", Typo.body1);
                item.AddAttribute(96, "ChildContent", (RenderFragment)(text => text.AddContent(97, "Payday")));
                item.CloseComponent();
                item.AddMarkupContent(98, "\n            ");
                item.OpenComponent<MudText>(99);
                item.AddComponentParameter(100, "Typo", Typo.body1);
                item.AddAttribute(101, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(102, ((CheckPaystub)Paystub).Payday.ToString(DateFormat))));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(103, "\n        ");

            grid.OpenComponent<MudItem>(104);
            grid.AddComponentParameter(105, "sm", 8);
            grid.AddComponentParameter(106, "xs", 12);
            grid.AddAttribute(107, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(108);
                item.AddComponentParameter(109, "Class", "fw-bold");
                item.AddComponentParameter(110, "Typo", Typo.body1);
                item.AddAttribute(111, "ChildContent", (RenderFragment)(text => text.AddContent(112, "Pay Period")));
                item.CloseComponent();
                item.AddMarkupContent(113, "\n            ");
                item.OpenComponent<MudText>(114);
                item.AddComponentParameter(115, "Typo", Typo.body1);
                item.AddAttribute(116, "ChildContent", (RenderFragment)(text =>
                {
                    // Start and end are joined by an arrow in one text run, giving for example
                    // "<start> → <end>" with both dates in DateFormat.
                    text.AddContent(117, ((CheckPaystub)Paystub).PeriodStart.ToString(DateFormat));
                    text.AddContent(118, " → ");
                    text.AddContent(119, ((CheckPaystub)Paystub).PeriodEnd.ToString(DateFormat));
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(120, "\n        ");

            grid.OpenComponent<MudItem>(121);
            grid.AddComponentParameter(122, "sm", 4);
            grid.AddComponentParameter(123, "xs", 12);
            grid.AddAttribute(124, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(125);
                item.AddComponentParameter(126, "Class", "fw-bold");
                item.AddComponentParameter(127, "Typo", Typo.body1);
                item.AddAttribute(128, "ChildContent", (RenderFragment)(text => text.AddContent(129, "Combined Pay")));
                item.CloseComponent();
                item.AddMarkupContent(130, "\n            ");
                item.OpenComponent<MudText>(131);
                item.AddComponentParameter(132, "Typo", Typo.body1);
                // The method group is cast to RenderFragment so the helper runs inside MudText's
                // child content. Its sequence number 134 is left out of this builder on purpose.
                item.AddAttribute(133, "ChildContent", (RenderFragment)RenderNetPay);
                item.CloseComponent();
                // Each money cell shows the period amount in body1 with the year-to-date amount
                // beneath it in the smaller body2 style.
                item.AddMarkupContent(135, "\n            ");
                item.OpenComponent<MudText>(136);
                item.AddComponentParameter(137, "Typo", Typo.body2);
                item.AddAttribute(138, "ChildContent", (RenderFragment)RenderNetPayYtd);
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(141, "\n        ");

            grid.OpenComponent<MudItem>(142);
            grid.AddComponentParameter(143, "sm", 4);
            grid.AddComponentParameter(144, "xs", 12);
            grid.AddAttribute(145, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(146);
                item.AddComponentParameter(147, "Class", "fw-bold");
                item.AddComponentParameter(148, "Typo", Typo.body1);
                item.AddAttribute(149, "ChildContent", (RenderFragment)(text => text.AddContent(150, "Gross Pay")));
                item.CloseComponent();
                item.AddMarkupContent(151, "\n            ");
                item.OpenComponent<MudText>(152);
                item.AddComponentParameter(153, "Typo", Typo.body1);
                // The "Gross Pay" label shows Paystub.Amount; see RenderGrossPay.
                item.AddAttribute(154, "ChildContent", (RenderFragment)RenderGrossPay);
                item.CloseComponent();
                item.AddMarkupContent(156, "\n            ");
                item.OpenComponent<MudText>(157);
                item.AddComponentParameter(158, "Typo", Typo.body2);
                item.AddAttribute(159, "ChildContent", (RenderFragment)RenderGrossPayYtd);
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(162, "\n        ");

            grid.OpenComponent<MudItem>(163);
            grid.AddComponentParameter(164, "sm", 4);
            grid.AddComponentParameter(165, "xs", 12);
            grid.AddAttribute(166, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(167);
                item.AddComponentParameter(168, "Class", "fw-bold");
                item.AddComponentParameter(169, "Typo", Typo.body1);
                item.AddAttribute(170, "ChildContent", (RenderFragment)(text => text.AddContent(171, "Reimbursements")));
                item.CloseComponent();
                item.AddMarkupContent(172, "\n            ");
                item.OpenComponent<MudText>(173);
                item.AddComponentParameter(174, "Typo", Typo.body1);
                // Both reimbursement values come through helpers that use the same null handling
                // and currency format as the pay values.
                item.AddAttribute(175, "ChildContent", (RenderFragment)RenderReimbursement);
                item.CloseComponent();
                item.AddMarkupContent(177, "\n            ");
                item.OpenComponent<MudText>(178);
                item.AddComponentParameter(179, "Typo", Typo.body2);
                item.AddAttribute(180, "ChildContent", (RenderFragment)RenderReimbursementYtd);
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        // Closes the outer div opened first, which wraps both sections.
        builder.CloseElement();
    }

    /// <summary>
    /// Formats NetPay with the "C" currency format of the current culture, for example 1234.5 as
    /// "$1,234.50" under en-US. A null Paystub or NetPay gives null content, which renders as empty
    /// text.
    /// </summary>
    private void RenderNetPay(RenderTreeBuilder builder)
    {
        builder.AddContent(134, Paystub?.NetPay?.ToString("C"));
    }

    /// <summary>
    /// Writes the year-to-date net pay and then a fixed " (YTD)" suffix. The suffix is added even
    /// when the amount is null, so the cell then reads just " (YTD)".
    /// </summary>
    private void RenderNetPayYtd(RenderTreeBuilder builder)
    {
        builder.AddContent(139, Paystub?.NetPayYTD?.ToString("C"));
        builder.AddContent(140, " (YTD)");
    }

    /// <summary>
    /// Gross pay comes from the Amount property, not a field named for gross pay. It uses the same
    /// currency format and null handling as RenderNetPay.
    /// </summary>
    private void RenderGrossPay(RenderTreeBuilder builder)
    {
        builder.AddContent(155, Paystub?.Amount?.ToString("C"));
    }

    /// <summary>
    /// Same shape as RenderNetPayYtd but reads AmountYTD, taking sequence numbers 160 and 161.
    /// </summary>
    private void RenderGrossPayYtd(RenderTreeBuilder builder)
    {
        builder.AddContent(160, Paystub?.AmountYTD?.ToString("C"));
        builder.AddContent(161, " (YTD)");
    }

    /// <summary>
    /// Shows the period reimbursement in currency. It renders empty when Paystub or Reimbursement
    /// is null.
    /// </summary>
    private void RenderReimbursement(RenderTreeBuilder builder)
    {
        builder.AddContent(176, Paystub?.Reimbursement?.ToString("C"));
    }

    /// <summary>
    /// Year-to-date reimbursement plus the " (YTD)" suffix, using sequence numbers 181 and 182.
    /// </summary>
    private void RenderReimbursementYtd(RenderTreeBuilder builder)
    {
        // The formatted value and the suffix go in as separate text frames. Keep this order so the
        // suffix follows the amount.
        builder.AddContent(181, Paystub?.ReimbursementYTD?.ToString("C"));
        builder.AddContent(182, " (YTD)");
    }
}
