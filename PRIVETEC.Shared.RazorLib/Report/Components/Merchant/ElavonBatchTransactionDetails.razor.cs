/*
 * Renders a read-only detail panel for one batch transaction, built directly as a Blazor render
 * tree from MudBlazor components. The layout is one outer div holding three MudGrid blocks. The
 * first block holds reference, date and terminal. "Card Details" and "Chargeback Details" each get
 * a subtitle heading and a divider before their grid. Every cell is a MudItem with two stacked
 * MudText lines: a fixed label in subtitle2 typography above a value read from Transaction in
 * body1. The component keeps no state of its own, so each render reflects whatever the Transaction
 * parameter holds at that moment.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.RazorLib.Report.Components.Merchant;

/// <summary>
/// Displays the full detail of a single <see cref="BatchTransactionModel"/>.
/// </summary>
public class ElavonBatchTransactionDetails : ComponentBase
{
    /// <summary>
    /// The transaction to display.
    /// </summary>
    [Parameter, EditorRequired]
    public BatchTransactionModel Transaction { get; set; }

    /// <summary>
    /// Emits the whole panel in one pass, with no branches or loops, so every render produces the
    /// same frame structure and only text values change. The integer passed to each builder call is
    /// a fixed sequence number that the renderer's diff uses to match frames between renders. They
    /// rise through the method and may skip values, but they must stay literal constants; numbers
    /// computed at run time would defeat the frame matching. EditorRequired only raises an editor
    /// or build warning, so nothing here stops a render with Transaction unset, and any value read
    /// from a null Transaction throws.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The outer div wraps all three sections and is closed by the final CloseElement. Every
        // Open call must be paired with a Close call in reverse order, or the render tree is
        // malformed.
        __builder.OpenElement(0, "div");
        // The first grid gives each item xs=6. MudBlazor grids are twelve columns wide, so two
        // items fit per row. Its three items lay out as Reference No. and Transaction Date on the
        // first row, with Terminal Id wrapping onto the second.
        __builder.OpenComponent<global::MudBlazor.MudGrid>(1);
        __builder.AddComponentParameter(2, "Class", "mb-12");
        // The lambda is cast to RenderFragment because AddAttribute needs a concrete delegate
        // type. The fragment is not run here: MudGrid invokes it with its own builder, __builder2,
        // when it renders its child content.
        __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // Each MudItem carries "mb-2" so that stacked rows of label and value pairs keep a
            // small gap below them.
            __builder2.OpenComponent<global::MudBlazor.MudItem>(4);
            __builder2.AddComponentParameter(5, "Class", "mb-2");
            __builder2.AddComponentParameter(6, "xs", ((global::System.Int32)(6)));
            __builder2.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // Label and value form a pair of MudText components, subtitle2 for the fixed
                // caption and body1 for the data. Every cell in all three grids repeats this
                // pattern, so any new field should copy it to match.
                __builder3.OpenComponent<global::MudBlazor.MudText>(8);
                __builder3.AddComponentParameter(9, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(10, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(11, "Reference No.");
                }
                ));
                __builder3.CloseComponent();
                // Whitespace-only markup between sibling components adds no visible content
                // between these block-level texts. It still holds its own sequence number, so
                // removing it only leaves a gap in the numbering, which the renderer accepts.
                __builder3.AddMarkupContent(12, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(13);
                __builder3.AddComponentParameter(14, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(15, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // ReferenceNumber is passed to AddContent as it stands, with no formatting
                    // applied in this component.
                    __builder4.AddContent(16, Transaction.ReferenceNumber);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(17, "\n\n        ");
            // Second cell of the first grid. It uses the same xs=6 width, so it shares the first
            // row with the reference number.
            __builder2.OpenComponent<global::MudBlazor.MudItem>(18);
            __builder2.AddComponentParameter(19, "Class", "mb-2");
            __builder2.AddComponentParameter(20, "xs", ((global::System.Int32)(6)));
            __builder2.AddAttribute(21, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(22);
                __builder3.AddComponentParameter(23, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(24, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(25, "Transaction Date");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(26, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(27);
                __builder3.AddComponentParameter(28, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(29, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // __builder5 is only another name for __builder4. Writing through either one
                    // appends to the same fragment.
                    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5 = __builder4;
                    // The null-conditional leaves a null string when TransactionDate has no value,
                    // and the text cell then renders empty instead of throwing. The format pattern
                    // produces the full weekday name, the abbreviated month name, a two-digit day
                    // and a four-digit year. Names and separators come from the current thread
                    // culture, because no culture is passed to ToString.
                    __builder5.AddContent(30, Transaction.TransactionDate?.ToString("dddd, MMM dd, yyyy"));
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(31, "\n\n        ");
            // This third xs=6 item exceeds the twelve columns used by the first two and wraps
            // alone onto a second row.
            __builder2.OpenComponent<global::MudBlazor.MudItem>(32);
            __builder2.AddComponentParameter(33, "Class", "mb-2");
            __builder2.AddComponentParameter(34, "xs", ((global::System.Int32)(6)));
            __builder2.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(36);
                __builder3.AddComponentParameter(37, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(38, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(39, "Terminal Id");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(40, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(41);
                __builder3.AddComponentParameter(42, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(43, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // TerminalId is rendered as given, with no formatting or null check here.
                    __builder4.AddContent(44, Transaction.TerminalId);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // Closes the first MudGrid opened above. Its "mb-12" class sets a large bottom margin that
        // separates it from the Card Details heading.
        __builder.CloseComponent();
        __builder.AddMarkupContent(45, "\n\n    ");
        // Section heading for the card fields. It is a bare MudText outside any grid, so it spans
        // the full width of the div.
        __builder.OpenComponent<global::MudBlazor.MudText>(46);
        __builder.AddComponentParameter(47, "Typo", global::MudBlazor.Typo.subtitle2);
        __builder.AddAttribute(48, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(49, "Card Details");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(50, "\n    ");
        // The divider has no child content, so it is opened and closed with only its spacing
        // class, "mt-2 mb-4", which puts a small margin above and a larger one below.
        __builder.OpenComponent<global::MudBlazor.MudDivider>(51);
        __builder.AddComponentParameter(52, "Class", "mt-2 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(53, "\n    ");
        // The Card Details grid gives each item xs=4, which fits three items per twelve-column
        // row. Its seven items lay out as three rows: Amount, Surcharge, Convenience; then Card
        // Brand, Card No., Check No.; then Card Type and Charge Type, with Charge Description
        // alone on the last row.
        __builder.OpenComponent<global::MudBlazor.MudGrid>(54);
        __builder.AddComponentParameter(55, "Class", "mb-12");
        __builder.AddAttribute(56, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudItem>(57);
            __builder2.AddComponentParameter(58, "Class", "mb-2");
            __builder2.AddComponentParameter(59, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(60, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(61);
                __builder3.AddComponentParameter(62, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(63, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(64, "Amount");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(65, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(66);
                __builder3.AddComponentParameter(67, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(68, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5 = __builder4;
                    // "C" formats the amount as currency in the current culture. For example, a
                    // value of 12.5 under en-US becomes "$12.50". When Amount has no value, the
                    // null-conditional yields null and the cell shows nothing.
                    __builder5.AddContent(69, Transaction.Amount?.ToString("C"));
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(70, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(71);
            __builder2.AddComponentParameter(72, "Class", "mb-2");
            __builder2.AddComponentParameter(73, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(74, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(75);
                __builder3.AddComponentParameter(76, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(77, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(78, "Surcharge");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(79, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(80);
                __builder3.AddComponentParameter(81, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(82, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5 = __builder4;
                    // Same currency formatting and null handling as Amount, applied to
                    // SurchargeAmount. An absent surcharge shows as blank, while a value of zero
                    // shows as a formatted zero amount.
                    __builder5.AddContent(83, Transaction.SurchargeAmount?.ToString("C"));
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(84, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(85);
            __builder2.AddComponentParameter(86, "Class", "mb-2");
            __builder2.AddComponentParameter(87, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(88, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(89);
                __builder3.AddComponentParameter(90, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(91, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(92, "Convenience");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(93, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(94);
                __builder3.AddComponentParameter(95, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(96, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5 = __builder4;
                    // ConvenienceAmount follows the same currency formatting and null handling as
                    // the two amounts before it. All three cells therefore change together if the
                    // thread culture changes.
                    __builder5.AddContent(97, Transaction.ConvenienceAmount?.ToString("C"));
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(98, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(99);
            __builder2.AddComponentParameter(100, "Class", "mb-2");
            __builder2.AddComponentParameter(101, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(102, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(103);
                __builder3.AddComponentParameter(104, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(105, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(106, "Card Brand");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(107, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(108);
                __builder3.AddComponentParameter(109, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(110, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // The "Card Brand" caption is filled from CardPlan, not from a field named for
                    // the brand. Keep this pairing in mind when matching labels to model
                    // properties.
                    __builder4.AddContent(111, Transaction.CardPlan);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(112, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(113);
            __builder2.AddComponentParameter(114, "Class", "mb-2");
            __builder2.AddComponentParameter(115, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(116, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(117);
                __builder3.AddComponentParameter(118, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(119, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(120, "Card No.");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(121, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(122);
                __builder3.AddComponentParameter(123, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(124, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // CardNumber is rendered unchanged. This component applies no formatting or
                    // masking to it, so the cell shows exactly what the model holds.
                    __builder4.AddContent(125, Transaction.CardNumber);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(126, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(127);
            __builder2.AddComponentParameter(128, "Class", "mb-2");
            __builder2.AddComponentParameter(129, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(130, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(131);
                __builder3.AddComponentParameter(132, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(133, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(134, "Check No.");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(135, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(136);
                __builder3.AddComponentParameter(137, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(138, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // CheckNumber sits in the card grid alongside the card fields and is rendered
                    // as given.
                    __builder4.AddContent(139, Transaction.CheckNumber);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(140, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(141);
            __builder2.AddComponentParameter(142, "Class", "mb-2");
            __builder2.AddComponentParameter(143, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(144, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(145);
                __builder3.AddComponentParameter(146, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(147, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(148, "Card Type");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(149, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(150);
                __builder3.AddComponentParameter(151, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(152, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // CardType is rendered as given. This cell begins the third row of the card
                    // grid.
                    __builder4.AddContent(153, Transaction.CardType);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(154, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(155);
            __builder2.AddComponentParameter(156, "Class", "mb-2");
            __builder2.AddComponentParameter(157, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(158, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(159);
                __builder3.AddComponentParameter(160, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(161, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(162, "Charge Type");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(163, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(164);
                __builder3.AddComponentParameter(165, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(166, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // ChargeType is written directly, with no lookup or mapping in this component.
                    __builder4.AddContent(167, Transaction.ChargeType);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(168, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(169);
            __builder2.AddComponentParameter(170, "Class", "mb-2");
            __builder2.AddComponentParameter(171, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(172, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(173);
                __builder3.AddComponentParameter(174, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(175, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(176, "Charge Description");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(177, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(178);
                __builder3.AddComponentParameter(179, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(180, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // The "Charge Description" cell is filled from ChargeTypeDescription. It is
                    // the seventh xs=4 item, so it sits alone on the last row of this grid.
                    __builder4.AddContent(181, Transaction.ChargeTypeDescription);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // Closes the Card Details grid. Like the first grid, its "mb-12" margin separates it from
        // the next heading.
        __builder.CloseComponent();
        __builder.AddMarkupContent(182, "\n\n    ");
        // Heading for the chargeback section. It uses the same subtitle2 typography and full-width
        // placement as the Card Details heading.
        __builder.OpenComponent<global::MudBlazor.MudText>(183);
        __builder.AddComponentParameter(184, "Typo", global::MudBlazor.Typo.subtitle2);
        __builder.AddAttribute(185, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(186, "Chargeback Details");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(187, "\n    ");
        // The divider repeats the spacing used under the Card Details heading, so the two sections
        // line up visually.
        __builder.OpenComponent<global::MudBlazor.MudDivider>(188);
        __builder.AddComponentParameter(189, "Class", "mt-2 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(190, "\n    ");
        // The chargeback grid holds exactly three xs=4 items, filling one twelve-column row. It
        // renders even when the transaction has no chargeback, leaving the three values empty if
        // they are null.
        __builder.OpenComponent<global::MudBlazor.MudGrid>(191);
        __builder.AddComponentParameter(192, "Class", "mb-12");
        __builder.AddAttribute(193, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudItem>(194);
            __builder2.AddComponentParameter(195, "Class", "mb-2");
            __builder2.AddComponentParameter(196, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(197, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(198);
                __builder3.AddComponentParameter(199, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(200, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(201, "Chargeback Ref.");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(202, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(203);
                __builder3.AddComponentParameter(204, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(205, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // The "Chargeback Ref." caption shows ChargebackControlNumber.
                    __builder4.AddContent(206, Transaction.ChargebackControlNumber);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(207, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(208);
            __builder2.AddComponentParameter(209, "Class", "mb-2");
            __builder2.AddComponentParameter(210, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(211, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(212);
                __builder3.AddComponentParameter(213, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(214, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(215, "Reason Code");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(216, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(217);
                __builder3.AddComponentParameter(218, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(219, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // ChargebackReasonCode is shown as given. This component does not translate it
                    // into readable text.
                    __builder4.AddContent(220, Transaction.ChargebackReasonCode);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(221, "\n\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudItem>(222);
            __builder2.AddComponentParameter(223, "Class", "mb-2");
            __builder2.AddComponentParameter(224, "xs", ((global::System.Int32)(4)));
            __builder2.AddAttribute(225, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(226);
                __builder3.AddComponentParameter(227, "Typo", global::MudBlazor.Typo.subtitle2);
                __builder3.AddAttribute(228, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(229, "Description");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(230, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(231);
                __builder3.AddComponentParameter(232, "Typo", global::MudBlazor.Typo.body1);
                __builder3.AddAttribute(233, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // The readable text beside the reason code comes from
                    // ChargebackReasonDescription, under the short caption "Description".
                    __builder4.AddContent(234, Transaction.ChargebackReasonDescription);
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // Closes the chargeback MudGrid. It must come before CloseElement so that the grid ends
        // inside the outer div.
        __builder.CloseComponent();
        // Closes the div opened first. This leaves the builder balanced, as the renderer requires
        // when the method returns.
        __builder.CloseElement();
    }
}
