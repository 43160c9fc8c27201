/*
 * Renders a billing card that shows payroll and merchant pricing for the selected business, built
 * directly with RenderTreeBuilder calls. On initialization LoadData makes sure a selected business
 * is in state. It then requests payroll or merchant pricing only when that product is activated,
 * sits at its pricing-agreement onboarding step, and has no pricing already held in
 * StateModel.BillingData. BuildRenderTree places two sections inside a MudPaper, and each shows a
 * loader, a placeholder or tables read from that shared billing state. Static helpers each open
 * their own region, so their sequence numbers can restart at zero.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Pricing;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Billing.Components;

/// <summary>
/// Builds its whole UI in BuildRenderTree, so every sequence number below must stay a fixed literal
/// per code position for Blazor's diffing to match frames between renders.
/// </summary>
public class PricingCard : SessionStateComponent
{
    [Inject] public BusinessQueries BusinessQueries { get; set; } = null!;
    [Inject] public IState<BusinessState> BusinessState { get; set; } = null!;
    
    /// <summary>
    /// Set by LoadData for its whole duration; both render sections check it first, so neither
    /// shows pricing until every fetch has finished.
    /// </summary>
    public bool LoadingData { get; set; } = false;

    /// <summary>
    /// Flattens the fee lists of every merchant pricing into one sequence. It is only enumerated
    /// after the merchant section has checked that MerchantPricings is non-empty, so the null case
    /// never reaches SelectMany.
    /// </summary>
    public IEnumerable<MerchantFeeModel> MerchantFees 
        => StateModel.BillingData.MerchantPricings.SelectMany(x => x.Fees);
    
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // OnInitializedAsync awaits LoadData, so Blazor can render once at the first incomplete
        // await while LoadingData is true, and renders again when the method finishes.
        await LoadData();
    }

    /// <summary>
    /// Each fetch runs only when its state slot is null, so pricing already held in
    /// StateModel.BillingData is reused rather than requested again.
    /// </summary>
    public async Task LoadData()
    {
        LoadingData = true;

        // Business details are fetched only when none is selected yet; the checks below then read
        // SelectedBusiness from the updated state.
        if (BusinessState.Value.SelectedBusiness is null)
        {
            await BusinessQueries.Get();
        }
            
        // Payroll pricing is requested only while payroll onboarding is at the pricing-agreement
        // step; at any other step the section renders its empty-state text.
        if (BusinessState.Value.SelectedBusiness!.PayrollActivated 
            && BusinessState.Value.SelectedBusiness!.CheckOnboardingStep == CheckOnboardingStep.PricingAgreement
            && StateModel.BillingData.PayrollPricing is null)
        {
            await GarridexQuery.GetPayrollPricing();
        }

        // Same rule for merchants, keyed on MerchantOnboardingStatus rather than
        // CheckOnboardingStep.
        if (BusinessState.Value.SelectedBusiness!.MerchantActivated 
            && BusinessState.Value.SelectedBusiness!.MerchantOnboardingStatus == MerchantOnboardingStatus.PricingAgreement
            && StateModel.BillingData.MerchantPricings is null)
        {
            await GarridexQuery.GetMerchantPricings();
        }
            
            
        // Cleared only on the normal path; if an awaited query throws, this line is not reached
        // and the flag stays true.
        LoadingData = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-5");
        builder.AddComponentParameter(2, "Elevation", 8);
        // Each section sits in its own region, so the two render methods can both number their
        // frames from zero without clashing.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenRegion(0);
            RenderPayrollPricing(content);
            content.CloseRegion();

            content.OpenRegion(1);
            RenderMerchantPricing(content);
            content.CloseRegion();
        }));
        builder.CloseComponent();
    }

    private void RenderPayrollPricing(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-16");
        AddText(builder, 2, Typo.h6, Text("Payroll Pricing"));
        AddDivider(builder, 3, "mt-1 mb-4");

        // Three exclusive states per section: loading, no payroll pricing, or the rate grid plus
        // an optional fee table. Sequences 4, 5 and 6 to 17 belong to different branches, so only
        // one group appears in any render.
        if (LoadingData)
        {
            AddLoading(builder, 4);
        }
        else if (StateModel.BillingData.PayrollPricing is null)
        {
            AddText(builder, 5, Typo.h6, Text("No Available Payroll Pricing"), Align.Center);
        }
        else
        {
            builder.OpenComponent<MudGrid>(6);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
            {
                // Each value is passed as a fragment and read lazily at render time; "C" formats
                // the rate as currency in the current culture.
                AddPricingItem(grid, 0, "Employee Rate ($/mo)",
                    value => value.AddContent(0, StateModel.BillingData.PayrollPricing?.EmployeeRate.ToString("C")));
                AddPricingItem(grid, 1, "Contractor Rate ($/mo)",
                    value => value.AddContent(0, StateModel.BillingData.PayrollPricing?.ContractorRate.ToString("C")));
                AddPricingItem(grid, 2, "Next-day Payroll ($/person/mo)",
                    value => value.AddContent(0, StateModel.BillingData.PayrollPricing?.NextDayPayrollRate.ToString("C")));
                AddPricingItem(grid, 3, "Monthly Minimum",
                    value => value.AddContent(0, StateModel.BillingData.PayrollPricing?.Minimum.ToString("C")));
            }));
            builder.CloseComponent();

            // The fee table is added only when Fees is non-null and has at least one entry; `==
            // true` treats a null list the same as an empty one.
            if (StateModel.BillingData.PayrollPricing.Fees?.Any() == true)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "mt-12");
                AddText(builder, 10, Typo.body2, Markup("<b>Additional Fees</b>"));
                AddDivider(builder, 11, "mt-0 mb-1");

                builder.OpenComponent<MudTable<PayrollFeeModel>>(12);
                builder.AddComponentParameter(13, "Items", (IEnumerable<PayrollFeeModel>)StateModel.BillingData.PayrollPricing.Fees);
                builder.AddComponentParameter(14, "Elevation", 0);
                builder.AddComponentParameter(15, "Dense", true);
                builder.AddAttribute(16, "HeaderContent", (RenderFragment)(header =>
                {
                    AddHeaderCell(header, 0, "Category");
                    AddHeaderCell(header, 1, "Description");
                    AddHeaderCell(header, 2, "Fee");
                    AddHeaderCell(header, 3, "Discount");
                }));
                // MudTable calls this template once per fee item, so each row's cells use the same
                // fixed sequences 0 to 3.
                builder.AddAttribute(17, "RowTemplate", (RenderFragment<PayrollFeeModel>)(fee => row =>
                {
                    AddCell(row, 0, Text(fee.Category));
                    AddCell(row, 1, Text(fee.Description));
                    AddCell(row, 2, Text(fee.Fee.ToString("C")));
                    AddCell(row, 3, Text(fee.Discount.ToString("C")));
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Follows the same loading, empty and populated pattern as the payroll section. The populated
    /// branch lists discount rates per merchant, then optional additional fees, then a monthly
    /// minimum per merchant.
    /// </summary>
    private void RenderMerchantPricing(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-4");
        AddText(builder, 2, Typo.h6, Text("Merchant Pricing"));
        AddDivider(builder, 3, "mt-1 mb-4");

        if (LoadingData)
        {
            AddLoading(builder, 4);
        }
        else if (StateModel.BillingData.MerchantPricings?.Any() != true)
        {
            AddText(builder, 5, Typo.h6, Text("No Available Merchant Pricing"), Align.Center);
        }
        else
        {
            builder.OpenElement(6, "div");
            AddText(builder, 7, Typo.body2, Markup("<b>Discount Fees</b>"));
            AddDivider(builder, 8, "mt-0 mb-1");

            builder.OpenComponent<MudSimpleTable>(9);
            builder.AddComponentParameter(10, "Elevation", 0);
            builder.AddComponentParameter(11, "Dense", true);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(table =>
            {
                // Header titles are passed in the same order as the five cells written for each
                // row below.
                AddHeaderRow(table, 0, "Location", "MID", "Category", "Rate", "Fee");
                table.OpenElement(1, "tbody");
                // One row is written for each discount pricing of each merchant, so a merchant
                // with three discount categories gets three rows that repeat its location and MID.
                foreach (var merchantPricing in StateModel.BillingData.MerchantPricings)
                {
                    foreach (var discountPricing in merchantPricing.DiscountPricings)
                    {
                        // Sequences 2 to 7 repeat on every loop pass, which matches Blazor's rule
                        // that a sequence number marks a code position rather than an item.
                        table.OpenElement(2, "tr");
                        AddCell(table, 3, AddressLines(merchantPricing.Merchant?.Address));
                        AddCell(table, 4, Text(merchantPricing.Merchant?.Mid));
                        AddCell(table, 5, Text(discountPricing.Category.Description()));
                        // "P" multiplies by 100 and adds the culture's percent sign, so a
                        // DiscountRate of 0.025 shows as about 2.50 %.
                        AddCell(table, 6, Text(discountPricing.DiscountRate.ToString("P")));
                        AddCell(table, 7, Text(discountPricing.DiscountFee.ToString("C")));
                        table.CloseElement();
                    }
                }
                table.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Skipped entirely when no merchant has any fee; the monthly minimum table below is
            // always shown in this branch.
            if (MerchantFees.Any())
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "mt-12");
                AddText(builder, 15, Typo.body2, Markup("<b>Additional Fees</b>"));
                AddDivider(builder, 16, "mt-0 mb-1");

                builder.OpenComponent<MudSimpleTable>(17);
                builder.AddComponentParameter(18, "Class", "");
                builder.AddComponentParameter(19, "Elevation", 0);
                builder.AddComponentParameter(20, "Dense", true);
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(table =>
                {
                    AddHeaderRow(table, 0, "Location", "MID", "Type", "Description", "Fee", "Discount");
                    table.OpenElement(1, "tbody");
                    // Walks the same merchant-then-fee nesting as MerchantFees, but keeps the
                    // parent merchant so each row can show its location and MID.
                    foreach (var merchantPricing in StateModel.BillingData.MerchantPricings)
                    {
                        foreach (var fee in merchantPricing.Fees)
                        {
                            table.OpenElement(2, "tr");
                            AddCell(table, 3, AddressLines(merchantPricing.Merchant?.Address));
                            AddCell(table, 4, Text(merchantPricing.Merchant?.Mid));
                            AddCell(table, 5, Text(fee.Category));
                            AddCell(table, 6, Text(fee.Description));
                            AddCell(table, 7, Text(fee.Fee.ToString("C")));
                            AddCell(table, 8, Text(fee.Discount.ToString("C")));
                            table.CloseElement();
                        }
                    }
                    table.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "mt-12");
            AddText(builder, 24, Typo.body2, Markup("<b>Monthly Minimums</b>"));
            AddDivider(builder, 25, "mt-0 mb-1");

            // Unlike the discount table, this has exactly one row per merchant pricing, produced
            // by MudTable from Items.
            builder.OpenComponent<MudTable<MerchantPricingModel>>(26);
            builder.AddComponentParameter(27, "Items", (IEnumerable<MerchantPricingModel>)StateModel.BillingData.MerchantPricings);
            builder.AddComponentParameter(28, "Elevation", 0);
            builder.AddComponentParameter(29, "Dense", true);
            builder.AddAttribute(30, "HeaderContent", (RenderFragment)(header =>
            {
                AddHeaderCell(header, 0, "Location");
                AddHeaderCell(header, 1, "MID");
                AddHeaderCell(header, 2, "Monthly Minimum");
            }));
            // Uses `?.` on merchantPricing, so a null item still yields empty address cells; the
            // next two cells do not guard it.
            builder.AddAttribute(31, "RowTemplate", (RenderFragment<MerchantPricingModel>)(merchantPricing => row =>
            {
                AddCell(row, 0, AddressLines(merchantPricing?.Merchant?.Address));
                AddCell(row, 1, Text(merchantPricing.Merchant?.Mid));
                AddCell(row, 2, Text(merchantPricing.Minimum.ToString("C")));
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Wraps any value as a text fragment. AddContent converts it to a string, and a null, such as
    /// a missing MID, leaves the cell empty.
    /// </summary>
    private static RenderFragment Text(object? value) => builder => builder.AddContent(0, value);

    /// <summary>
    /// Inserts the string as raw HTML. Only fixed literals from this class are passed in.
    /// </summary>
    private static RenderFragment Markup(string markup) => builder => builder.AddMarkupContent(0, markup);

    /// <summary>
    /// Writes the two address lines as stacked divs. A null address gives two empty divs, so the
    /// cell keeps its shape.
    /// </summary>
    private static RenderFragment AddressLines(IAddress? address) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddContent(1, address?.AddressLine1);
        builder.CloseElement();
        builder.OpenElement(2, "div");
        builder.AddContent(3, address?.AddressLine2);
        builder.CloseElement();
    };

    /// <summary>
    /// Wraps MudText in a region at the caller's sequence, so the inner numbers 0 to 3 never
    /// collide with the caller's own.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, RenderFragment content, Align? align = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", typo);
        // Align is set only when given; otherwise MudText keeps its default alignment.
        if (align.HasValue)
        {
            builder.AddComponentParameter(2, "Align", align.Value);
        }
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Adds a MudDivider whose spacing comes from the CSS class string passed in.
    /// </summary>
    private static void AddDivider(RenderTreeBuilder builder, int sequence, string cssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", cssClass);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The Size parameter is cast to a nullable Size to match the type the loading component
    /// receives.
    /// </summary>
    private static void AddLoading(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<PRIVETEC.BusinessPortal.Client.Shared.Components.LoadingData>(0);
        builder.AddComponentParameter(1, "Size", (Size?)Size.Medium);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a label above a value inside a MudItem grid cell.
    /// </summary>
    private static void AddPricingItem(RenderTreeBuilder builder, int sequence, string label, RenderFragment value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        // On MudGrid's 12-column layout these spans give four items per row at md, two at sm and
        // one at xs, so the four payroll rates fill one row on medium screens.
        builder.AddComponentParameter(1, "md", 3);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            AddText(item, 0, Typo.body2, Text(label));
            AddText(item, 1, Typo.body1, value);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Takes any number of column titles; an empty array still produces a header row with no cells.
    /// </summary>
    private static void AddHeaderRow(RenderTreeBuilder builder, int sequence, params string[] titles)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTHeadRow>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
        {
            // The loop index becomes the sequence number. This is allowed here because each title
            // sits in its own region inside this fragment.
            for (var i = 0; i < titles.Length; i++)
            {
                AddHeaderCell(row, i, titles[i]);
            }
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The pl-0 class removes left padding, so headers line up with AddCell's body cells, which use
    /// the same class.
    /// </summary>
    private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Class", "pl-0");
        builder.AddAttribute(2, "ChildContent", Text(title));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Every body cell in this card goes through here, whether it comes from MudTable row templates
    /// or from hand-built MudSimpleTable rows.
    /// </summary>
    private static void AddCell(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", "pl-0");
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
