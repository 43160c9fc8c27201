/*
 * Builds a MudBlazor page from one installment payment object through a single render method.
 * Every section repeats one pattern: a bold subtitle heading, a divider, then a grid of items,
 * each with a bold label over a body value. Each value is read from Payment inside a nested
 * child-content delegate, and formatted with a date format string or with the ToCurrency and
 * Description extensions. Two conditions decide whether the skipped payment and the semimonthly
 * cycle are shown. The only input is the Payment parameter, which must be set before the first
 * render.
 */
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Installment;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Components;

/// <summary>
/// Read-only view of one installment plan in four titled sections: payments, billing, cardholder
/// and other details. It keeps no state of its own and reads every value from Payment each time it
/// renders.
/// </summary>
public class InstallmentDetails : ComponentBase
{
    /// <summary>
    /// The null! initializer only silences the nullable warning. A parent must supply Payment
    /// before the first render, because the render body reads its members and Payment.Address
    /// directly, and a null there would throw instead of showing an empty view.
    /// </summary>
    [Parameter, EditorRequired]
    public InstallmentPayment Payment { get; set; } = null!;

    /// <summary>
    /// Runs on every render. Each value is read again from Payment, so changing a property on the
    /// same object shows up only when the component renders again.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The integer passed with each builder call is a Blazor sequence number. These must stay
        // literal constants that only increase through the method, so the diff can match frames
        // between renders. Conditional blocks own fixed ranges (42 to 55 for the skipped payment,
        // 174 to 187 for the semimonthly cycle), so their siblings keep their numbers whether or
        // not the block renders. Add new calls with unused numbers rather than computing or
        // renumbering them.
        __builder.OpenElement(0, "div");
        // This is the section heading pattern used four times: fw-bold with Typo.subtitle1 makes
        // the heading stand out, and the same pair on MudText inside each item styles the field
        // labels. Changing one heading leaves the others as they are, since nothing here shares a
        // style definition.
        __builder.OpenComponent<MudText>(1);
        __builder.AddComponentParameter(2, "Class", (object?)"fw-bold");
        __builder.AddComponentParameter(3, "Typo", Typo.subtitle1);
        // ChildContent is passed as a RenderFragment delegate, so its body does not run here. It
        // runs when MudText renders its content, and any Payment read inside it happens then.
        // Inside a fragment, frames must go to the lambda's own builder (__builder2 and so on).
        // Writing to an outer builder from inside would put frames into the wrong part of the
        // tree.
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2)
            => __builder2.AddContent(5, "Payments Information")
        ));
        // Each OpenComponent or OpenElement must be matched by one Close call in the same builder
        // before the fragment or method ends. A missing or extra Close gives a malformed frame
        // tree, and rendering then fails.
        __builder.CloseComponent();
        // Whitespace markup between components only reproduces spacing between elements and
        // carries no data.
        __builder.AddMarkupContent(6, "\n    ");
        // The divider's mt-1 and mb-4 classes add a small top margin and a larger bottom margin,
        // which separate the heading from the grid below it.
        __builder.OpenComponent<MudDivider>(7);
        __builder.AddComponentParameter(8, "Class", (object?)"mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(9, "\n    ");
        // The mb-12 class puts a large bottom margin under each grid, which is the only thing
        // spacing one section from the next heading.
        __builder.OpenComponent<MudGrid>(10);
        __builder.AddComponentParameter(11, "Class", (object?)"mb-12");
        __builder.AddAttribute(12, "ChildContent", (RenderFragment)((__builder2)
            => {
                // Each MudItem is one labelled field: a bold subtitle label followed by a body1
                // value. Copy the full Open to Close block when adding a field, and give it fresh
                // sequence numbers.
                __builder2.OpenComponent<MudItem>(13);
                // MudGrid uses 12 columns, so sm 4 puts three items per row from the small
                // breakpoint up, and xs 12 stacks them one per row on the narrowest screens.
                __builder2.AddComponentParameter(14, "sm", 4);
                __builder2.AddComponentParameter(15, "xs", 12);
                // Nesting depth is mirrored in the builder names: __builder2 writes the grid's
                // children, __builder3 an item's children, and __builder4 a MudText's text. Each
                // name is valid only inside its own lambda.
                __builder2.AddAttribute(16, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(17);
                        __builder3.AddComponentParameter(18, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(19, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(20, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(21, "Last Payment")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(22, "\n            ");
                        __builder3.OpenComponent<MudText>(23);
                        __builder3.AddComponentParameter(24, "Typo", Typo.body1);
                        __builder3.AddAttribute(25, "ChildContent", (RenderFragment)((__builder4)
                            => {
                                // __builder5 is a second name for the same RenderTreeBuilder
                                // object as __builder4, because the builder is a class and
                                // assignment copies the reference. Writing through either appends
                                // to the same fragment.
                                var __builder5 = __builder4;
                                // A null LastPaymentDate makes the null-conditional yield null,
                                // which renders as empty text under the heading rather than
                                // throwing. The format gives weekday name, abbreviated month,
                                // two-digit day and four-digit year. The names come from the
                                // current culture.
                                __builder5.AddContent(26, Payment.LastPaymentDate?.ToString("dddd, MMM dd, yyyy"));
                            }
                        ));
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                // Whitespace markup between items is only layout text inside the grid. Removing it
                // changes nothing that is shown except spacing.
                __builder2.AddMarkupContent(27, "\n        ");
                // Next Payment uses the same format and the same null handling as Last Payment, so
                // a plan with no next date shows the label over an empty line.
                __builder2.OpenComponent<MudItem>(28);
                __builder2.AddComponentParameter(29, "sm", 4);
                __builder2.AddComponentParameter(30, "xs", 12);
                __builder2.AddAttribute(31, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(32);
                        __builder3.AddComponentParameter(33, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(34, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(35, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(36, "Next Payment")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(37, "\n            ");
                        __builder3.OpenComponent<MudText>(38);
                        __builder3.AddComponentParameter(39, "Typo", Typo.body1);
                        __builder3.AddAttribute(40, "ChildContent", (RenderFragment)((__builder4)
                            => {
                                var __builder5 = __builder4;
                                // Payment.NextPaymentDate is read here and again for the skip test
                                // below. Both reads happen during the same render pass, but the
                                // fragment body runs only when this MudText renders.
                                __builder5.AddContent(41, Payment.NextPaymentDate?.ToString("dddd, MMM dd, yyyy"));
                            }
                        ));
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                // The dates are copied into locals so that one read of each feeds the whole
                // comparison.
                var nextPaymentDate = Payment.NextPaymentDate;
                // The explicit DateTime? type matches the type var infers for the line above, so
                // both locals compare as nullable dates in the test.
                DateTime? nextSkippedDate = Payment.NextSkippedDate;
                // For a nullable DateTime, default is null, so the first two tests mean "has a
                // value". The skipped payment shows only when both dates exist and the next
                // payment falls on or after the skipped one; equal dates count. For example, with
                // the skip on day 3 and the next payment on day 10, it is shown. With the skip on
                // day 17 and the next payment on day 10, it is hidden, as it is when either date
                // is missing.
                if (
                    (
                        (nextPaymentDate) != default &&
                        (nextSkippedDate) != default &&
                        (nextPaymentDate).GetValueOrDefault() >= (nextSkippedDate).GetValueOrDefault()
                    )
                )
                {
                    // When this block is skipped, the Payments item becomes the third item in the
                    // row. With sm 4 the grid then shows Last, Next and Payments on one row. When
                    // Skip Payment renders, it takes the third slot and Payments wraps onto a
                    // second row by itself.
                    __builder2.OpenComponent<MudItem>(42);
                    __builder2.AddComponentParameter(43, "sm", 4);
                    __builder2.AddComponentParameter(44, "xs", 12);
                    __builder2.AddAttribute(45, "ChildContent", (RenderFragment)((__builder3)
                        => {
                            __builder3.OpenComponent<MudText>(46);
                            __builder3.AddComponentParameter(47, "Class", (object?)"fw-bold");
                            __builder3.AddComponentParameter(48, "Typo", Typo.subtitle1);
                            __builder3.AddAttribute(49, "ChildContent", (RenderFragment)((__builder4)
                                => __builder4.AddContent(50, "Skip Payment")
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(51, "\n                ");
                            __builder3.OpenComponent<MudText>(52);
                            __builder3.AddComponentParameter(53, "Typo", Typo.body1);
                            __builder3.AddAttribute(54, "ChildContent", (RenderFragment)((__builder4)
                                => {
                                    var __builder5 = __builder4;
                                    // This reads the property again rather than the local. It is
                                    // the same value the condition just checked, so inside this
                                    // block it is never null.
                                    __builder5.AddContent(55, Payment.NextSkippedDate?.ToString("dddd, MMM dd, yyyy"));
                                }
                            ));
                            __builder3.CloseComponent();
                        }
                    ));
                    __builder2.CloseComponent();
                }

                // The Payments item is always rendered, and it uses numbers from 56 on, so it
                // keeps the same frames whether or not the skip block above produced output.
                __builder2.OpenComponent<MudItem>(56);
                __builder2.AddComponentParameter(57, "sm", 4);
                __builder2.AddComponentParameter(58, "xs", 12);
                __builder2.AddAttribute(59, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(60);
                        __builder3.AddComponentParameter(61, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(62, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(63, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(64, "Payments")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(65, "\n            ");
                        __builder3.OpenComponent<MudText>(66);
                        __builder3.AddComponentParameter(67, "Typo", Typo.body1);
                        __builder3.AddAttribute(68, "ChildContent", (RenderFragment)((__builder4)
                            => {
                                var __builder5 = __builder4;
                                // Output is "completed / total", for example "3 / 12". Both
                                // numbers render as they are; nothing here checks that completed
                                // stays within total.
                                __builder5.AddContent(69, Payment.CompletedInstallments);
                                // The separator is a literal with a space on each side. Together
                                // with the two numbers it makes three separate text frames rather
                                // than one joined string.
                                __builder5.AddContent(70, " / ");
                                // TotalInstallments is passed as a value rather than a string.
                                // AddContent turns it into text itself, so no format string
                                // applies here.
                                __builder5.AddContent(71, Payment.TotalInstallments);
                            }
                        ));
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
            }
        ));
        // This closes the payments grid, which ends the first section. The markup after it holds
        // the blank line between sections.
        __builder.CloseComponent();
        __builder.AddMarkupContent(72, "\n    \n    ");
        // The Billing Information section starts here. It follows the same heading, divider and
        // grid structure as the payments section, with sm 4 items, three per row.
        __builder.OpenComponent<MudText>(73);
        __builder.AddComponentParameter(74, "Class", (object?)"fw-bold");
        __builder.AddComponentParameter(75, "Typo", Typo.subtitle1);
        __builder.AddAttribute(76, "ChildContent", (RenderFragment)((__builder2)
            => __builder2.AddContent(77, "Billing Information")
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(78, "\n    ");
        __builder.OpenComponent<MudDivider>(79);
        __builder.AddComponentParameter(80, "Class", (object?)"mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(81, "\n    ");
        __builder.OpenComponent<MudGrid>(82);
        __builder.AddComponentParameter(83, "Class", (object?)"mb-12");
        // Every billing field is an item of its own, so the number of items per row follows the
        // item count and the sm width, not the data.
        __builder.AddAttribute(84, "ChildContent", (RenderFragment)((__builder2)
            => {
                __builder2.OpenComponent<MudItem>(85);
                __builder2.AddComponentParameter(86, "sm", 4);
                __builder2.AddComponentParameter(87, "xs", 12);
                __builder2.AddAttribute(88, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(89);
                        __builder3.AddComponentParameter(90, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(91, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(92, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(93, "Total")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(94, "\n            ");
                        __builder3.OpenComponent<MudText>(95);
                        __builder3.AddComponentParameter(96, "Typo", Typo.body1);
                        __builder3.AddAttribute(97, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(98, Payment.TotalAmount.ToCurrency()))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(99, "\n        ");
                __builder2.OpenComponent<MudItem>(100);
                __builder2.AddComponentParameter(101, "sm", 4);
                __builder2.AddComponentParameter(102, "xs", 12);
                __builder2.AddAttribute(103, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(104);
                        __builder3.AddComponentParameter(105, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(106, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(107, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(108, "Amount")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(109, "\n            ");
                        __builder3.OpenComponent<MudText>(110);
                        __builder3.AddComponentParameter(111, "Typo", Typo.body1);
                        // Amount and Total are separate fields of Payment, and this component
                        // shows each one as it is. No amount here is computed from another.
                        __builder3.AddAttribute(112, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(113, Payment.Amount.ToCurrency()))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(114, "\n        ");
                __builder2.OpenComponent<MudItem>(115);
                __builder2.AddComponentParameter(116, "sm", 4);
                __builder2.AddComponentParameter(117, "xs", 12);
                __builder2.AddAttribute(118, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(119);
                        __builder3.AddComponentParameter(120, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(121, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(122, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(123, "Sales Tax")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(124, "\n            ");
                        __builder3.OpenComponent<MudText>(125);
                        __builder3.AddComponentParameter(126, "Typo", Typo.body1);
                        // Unlike the dates, SalesTax has a fallback value: GetValueOrDefault turns
                        // a missing tax into zero before formatting. The field therefore shows a
                        // zero currency amount, not an empty line, when no tax is set.
                        __builder3.AddAttribute(127, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(128, Payment.SalesTax.GetValueOrDefault().ToCurrency()))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(129, "\n        ");
                __builder2.OpenComponent<MudItem>(130);
                __builder2.AddComponentParameter(131, "sm", 4);
                __builder2.AddComponentParameter(132, "xs", 12);
                __builder2.AddAttribute(133, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(134);
                        __builder3.AddComponentParameter(135, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(136, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(137, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(138, "Card Number")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(139, "\n            ");
                        __builder3.OpenComponent<MudText>(140);
                        __builder3.AddComponentParameter(141, "Typo", Typo.body1);
                        // MaskedCard is shown exactly as stored, and no masking or formatting
                        // happens in this component. AddContent with a string writes encoded text,
                        // so any markup characters in it appear literally.
                        __builder3.AddAttribute(142, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(143, Payment.MaskedCard))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(144, "\n        ");
                __builder2.OpenComponent<MudItem>(145);
                __builder2.AddComponentParameter(146, "sm", 4);
                __builder2.AddComponentParameter(147, "xs", 12);
                __builder2.AddAttribute(148, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(149);
                        __builder3.AddComponentParameter(150, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(151, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(152, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(153, "Expiration")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(154, "\n            ");
                        __builder3.OpenComponent<MudText>(155);
                        __builder3.AddComponentParameter(156, "Typo", Typo.body1);
                        __builder3.AddAttribute(157, "ChildContent", (RenderFragment)((__builder4)
                            => {
                                var __builder5 = __builder4;
                                // MM/yy gives a two-digit month and year; month 7 of 2027 shows as
                                // "07/27". A null expiration leaves the field empty.
                                __builder5.AddContent(158, Payment.CardExpiration?.ToString("MM/yy"));
                            }
                        ));
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(159, "\n        ");
                __builder2.OpenComponent<MudItem>(160);
                __builder2.AddComponentParameter(161, "sm", 4);
                __builder2.AddComponentParameter(162, "xs", 12);
                __builder2.AddAttribute(163, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(164);
                        __builder3.AddComponentParameter(165, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(166, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(167, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(168, "Billing Cycle")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(169, "\n            ");
                        __builder3.OpenComponent<MudText>(170);
                        __builder3.AddComponentParameter(171, "Typo", Typo.body1);
                        // Description converts the billing cycle enum into display text. The
                        // wording comes from that extension, and the semimonthly item below uses
                        // the same call.
                        __builder3.AddAttribute(172, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(173, Payment.BillingCycle.Description()))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                // The extra semimonthly item renders only for that cycle. For every other cycle,
                // SemiMonthlyBilling is never shown, whatever value it holds, and the Start Date
                // item moves up into its place.
                if (Payment.BillingCycle == BillingCyclePeriod.Semimonthly)
                {
                    // This conditional block owns the sequence range 174 to 187, so adding or
                    // removing it between renders leaves the Start Date item's numbers unchanged.
                    __builder2.OpenComponent<MudItem>(174);
                    __builder2.AddComponentParameter(175, "sm", 4);
                    __builder2.AddComponentParameter(176, "xs", 12);
                    __builder2.AddAttribute(177, "ChildContent", (RenderFragment)((__builder3)
                        => {
                            __builder3.OpenComponent<MudText>(178);
                            __builder3.AddComponentParameter(179, "Class", (object?)"fw-bold");
                            __builder3.AddComponentParameter(180, "Typo", Typo.subtitle1);
                            __builder3.AddAttribute(181, "ChildContent", (RenderFragment)((__builder4)
                                => __builder4.AddContent(182, "Semimonthly Cycle")
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(183, "\n                ");
                            __builder3.OpenComponent<MudText>(184);
                            __builder3.AddComponentParameter(185, "Typo", Typo.body1);
                            __builder3.AddAttribute(186, "ChildContent", (RenderFragment)((__builder4)
                                => __builder4.AddContent(187, Payment.SemiMonthlyBilling.Description()))
                            );
                            __builder3.CloseComponent();
                        }
                    ));
                    __builder2.CloseComponent();
                }
                // Start Date always renders. Its position in the grid is sixth or seventh,
                // depending on whether the semimonthly item is present.
                __builder2.OpenComponent<MudItem>(188);
                __builder2.AddComponentParameter(189, "sm", 4);
                __builder2.AddComponentParameter(190, "xs", 12);
                __builder2.AddAttribute(191, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(192);
                        __builder3.AddComponentParameter(193, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(194, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(195, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(196, "Start Date")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(197, "\n            ");
                        __builder3.OpenComponent<MudText>(198);
                        __builder3.AddComponentParameter(199, "Typo", Typo.body1);
                        // StartDate is formatted directly with no null-conditional, unlike the
                        // other dates. There is no empty-text fallback here, and the value is
                        // shown with the same weekday, month, day and year format as the payment
                        // dates.
                        __builder3.AddAttribute(200, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(201, Payment.StartDate.ToString("dddd, MMM dd, yyyy")))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
            }
        ));
        // This closes the billing grid. The markup text that follows holds the blank line before
        // the cardholder heading.
        __builder.CloseComponent();
        __builder.AddMarkupContent(202, "\n\n    ");
        // The Cardholder Information section starts here. Its grid uses sm 6, two items per row,
        // for Name and Email, and a full row for the address.
        __builder.OpenComponent<MudText>(203);
        __builder.AddComponentParameter(204, "Class", (object?)"fw-bold");
        __builder.AddComponentParameter(205, "Typo", Typo.subtitle1);
        __builder.AddAttribute(206, "ChildContent", (RenderFragment)((__builder2)
            => __builder2.AddContent(207, "Cardholder Information")
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(208, "\n    ");
        __builder.OpenComponent<MudDivider>(209);
        __builder.AddComponentParameter(210, "Class", (object?)"mt-1 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(211, "\n    ");
        __builder.OpenComponent<MudGrid>(212);
        __builder.AddComponentParameter(213, "Class", (object?)"mb-12");
        __builder.AddAttribute(214, "ChildContent", (RenderFragment)((__builder2)
            => {
                __builder2.OpenComponent<MudItem>(215);
                // The cardholder grid uses sm 6, giving two items per row. Address below has only
                // xs 12, so it always takes a full row.
                __builder2.AddComponentParameter(216, "sm", 6);
                __builder2.AddComponentParameter(217, "xs", 12);
                __builder2.AddAttribute(218, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(219);
                        __builder3.AddComponentParameter(220, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(221, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(222, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(223, "Name")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(224, "\n            ");
                        __builder3.OpenComponent<MudText>(225);
                        __builder3.AddComponentParameter(226, "Typo", Typo.body1);
                        __builder3.AddAttribute(227, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(228, Payment.FullName))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(229, "\n        ");
                __builder2.OpenComponent<MudItem>(230);
                __builder2.AddComponentParameter(231, "sm", 6);
                __builder2.AddComponentParameter(232, "xs", 12);
                __builder2.AddAttribute(233, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(234);
                        __builder3.AddComponentParameter(235, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(236, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(237, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(238, "Email")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(239, "\n            ");
                        __builder3.OpenComponent<MudText>(240);
                        __builder3.AddComponentParameter(241, "Typo", Typo.body1);
                        __builder3.AddAttribute(242, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(243, Payment.Email))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(244, "\n        ");
                __builder2.OpenComponent<MudItem>(245);
                // Only xs 12 is set on the address item. With no sm value, it takes the full width
                // at every breakpoint, and it always starts a row after the two sm 6 items.
                __builder2.AddComponentParameter(246, "xs", 12);
                __builder2.AddAttribute(247, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(248);
                        __builder3.AddComponentParameter(249, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(250, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(251, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(252, "Address")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(253, "\n            ");
                        __builder3.OpenComponent<MudText>(254);
                        __builder3.AddComponentParameter(255, "Typo", Typo.body1);
                        // Payment.Address is dereferenced with no null check for each of the two
                        // lines. Each line sits in its own body1 MudText, so they stack
                        // vertically. An empty AddressLine2 still produces its MudText element,
                        // with no text in it.
                        __builder3.AddAttribute(256, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(257, Payment.Address.AddressLine1))
                        );
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(258, "\n            ");
                        __builder3.OpenComponent<MudText>(259);
                        __builder3.AddComponentParameter(260, "Typo", Typo.body1);
                        __builder3.AddAttribute(261, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(262, Payment.Address.AddressLine2))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
            }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(263, "\n\n    ");
        // The Other Details section starts here and holds only the description field.
        __builder.OpenComponent<MudText>(264);
        __builder.AddComponentParameter(265, "Class", (object?)"fw-bold");
        __builder.AddComponentParameter(266, "Typo", Typo.subtitle1);
        __builder.AddAttribute(267, "ChildContent", (RenderFragment)((__builder2)
            => __builder2.AddContent(268, "Other Details")
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(269, "\n    ");
        __builder.OpenComponent<MudDivider>(270);
        // This divider uses mt-2, a slightly larger top margin than the mt-1 on the other three
        // dividers. The bottom margin matches theirs.
        __builder.AddComponentParameter(271, "Class", (object?)"mt-2 mb-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(272, "\n    ");
        __builder.OpenComponent<MudGrid>(273);
        __builder.AddComponentParameter(274, "Class", (object?)"mb-12");
        __builder.AddAttribute(275, "ChildContent", (RenderFragment)((__builder2)
            => {
                // Description takes a full row through xs 12 alone, the same sizing as the address
                // item. Its text from Payment.Description is written as plain encoded text, so
                // long text wraps within the row.
                __builder2.OpenComponent<MudItem>(276);
                __builder2.AddComponentParameter(277, "xs", 12);
                __builder2.AddAttribute(278, "ChildContent", (RenderFragment)((__builder3)
                    => {
                        __builder3.OpenComponent<MudText>(279);
                        __builder3.AddComponentParameter(280, "Class", (object?)"fw-bold");
                        __builder3.AddComponentParameter(281, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(282, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(283, "Description")
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(284, "\n            ");
                        __builder3.OpenComponent<MudText>(285);
                        __builder3.AddComponentParameter(286, "Typo", Typo.body1);
                        __builder3.AddAttribute(287, "ChildContent", (RenderFragment)((__builder4)
                            => __builder4.AddContent(288, Payment.Description))
                        );
                        __builder3.CloseComponent();
                    }
                ));
                __builder2.CloseComponent();
            }
        ));
        __builder.CloseComponent();
        // The last frame closes the outer div opened with sequence 0. Every section sits inside
        // it, so any content added after this line would fall outside that container.
        __builder.CloseElement();
    }
}
