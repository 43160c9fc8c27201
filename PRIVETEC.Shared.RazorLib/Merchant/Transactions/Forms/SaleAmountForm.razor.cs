/*
 * Edits a sale amount and its sales tax as two side-by-side inputs, where the tax is entered
 * either as a currency value or as a percentage of the amount. Amount and SalesTax are parameters
 * that report each real change through their callbacks, while the percentage and the
 * currency/percent mode stay private. In percent mode, changing the amount or the percentage
 * recomputes the tax, and toggling the mode clears the value the other mode owned. Each input's
 * ValueChanged routes back into these setters, so all recalculation happens in the setters and not
 * during render.
 */
using PRIVETEC.Shared.RazorLib.Controls;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;

public class SaleAmountForm : ComponentBase
{
    private decimal? _amount;
    private decimal? _salesTax;
    /// <summary>
    /// Set only when the user types a percentage or when an amount change pins the derived value;
    /// while null, Percentage is derived from SalesTax and Amount.
    /// </summary>
    private decimal? _percentage;
    private bool _useCurrency;

    [Parameter]
    public EventCallback<decimal?> AmountChanged { get; set; }

    [Parameter]
    public EventCallback<decimal?> SalesTaxChanged { get; set; }

    [Parameter]
    public decimal? Amount
    {
        get => _amount;
        set
        {
            // Skipping equal values keeps re-sent parameters from firing AmountChanged and
            // recomputing the tax again.
            if (_amount == value)
                return;

            // This is read before _amount changes, so a derived percentage comes from the old
            // amount: with amount 200 and tax 10 it gives 5, and setting 300 then pins 5 and makes
            // the tax 15.00.
            var percentage = Percentage;
            _amount = value;
            AmountChanged.InvokeAsync(value);

            if (UseCurrency is false)
            {
                _percentage ??= percentage;
                SalesTax = CalculateSalesTax();
            }
        }
    }

    [Parameter]
    public decimal? SalesTax
    {
        get => _salesTax;
        set
        {
            // The equality guard stops a value echoed back from the parent from raising
            // SalesTaxChanged a second time.
            if (_salesTax == value)
                return;

            _salesTax = value;
            SalesTaxChanged.InvokeAsync(value);
        }
    }

    private decimal? Percentage
    {
        get => _percentage ?? (UseCurrency ? null : CalculatePercentage());
        set
        {
            _percentage = value;
            // Clearing the percentage sets the tax to 0, not null.
            SalesTax = value is null ? 0 : CalculateSalesTax();
        }
    }

    private bool UseCurrency
    {
        get => _useCurrency;
        set
        {
            _useCurrency = value;

            // Switching to currency clears the percentage, whose setter sets the tax to 0.
            // Switching to percent clears the tax, so Percentage derives as null until a new value
            // is typed.
            if (value)
            {
                Percentage = null;
            }
            else
            {
                SalesTax = null;
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "md", 6);
        builder.AddComponentParameter(2, "xs", 12);
        // First column holds the required amount, bound back through the Amount setter so tax
        // recalculation runs on every edit.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(amountBuilder =>
        {
            amountBuilder.OpenComponent<NumericField>(4);
            amountBuilder.AddComponentParameter(5, "Label", "Amount");
            amountBuilder.AddComponentParameter(6, "IsRequired", true);
            amountBuilder.AddComponentParameter(7, "IsCurrency", true);
            amountBuilder.AddComponentParameter(8, "MinValue", (decimal?)0m);
            amountBuilder.AddComponentParameter(9, "Value", Amount);
            amountBuilder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Amount = value));
            amountBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(11, "\n\n");

        builder.OpenComponent<MudItem>(12);
        builder.AddComponentParameter(13, "md", 6);
        builder.AddComponentParameter(14, "xs", 12);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(taxBuilder =>
        {
            const decimal maxPercentage = 100;

            taxBuilder.OpenElement(16, "div");
            taxBuilder.AddAttribute(17, "class", "d-flex align-center gap-5");

            // Only one tax input is rendered at a time: the currency one edits SalesTax directly,
            // and the percent one goes through Percentage and is capped at 100.
            if (UseCurrency)
            {
                taxBuilder.OpenComponent<NumericField>(18);
                taxBuilder.AddComponentParameter(19, "Label", "Sales Tax");
                taxBuilder.AddComponentParameter(20, "IsCurrency", true);
                taxBuilder.AddComponentParameter(21, "Clearable", true);
                taxBuilder.AddComponentParameter(22, "MinValue", (decimal?)0m);
                taxBuilder.AddComponentParameter(23, "Value", SalesTax);
                taxBuilder.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => SalesTax = value));
                taxBuilder.CloseComponent();
            }
            else
            {
                taxBuilder.OpenComponent<NumericField>(25);
                taxBuilder.AddComponentParameter(26, "Label", "Sales Tax");
                taxBuilder.AddComponentParameter(27, "AdornmentPosition", (Adornment?)Adornment.Start);
                taxBuilder.AddComponentParameter(28, "AdornmentText", "%");
                taxBuilder.AddComponentParameter(29, "Clearable", true);
                taxBuilder.AddComponentParameter(30, "MinValue", (decimal?)0m);
                taxBuilder.AddComponentParameter(31, "MaxValue", (decimal?)maxPercentage);
                taxBuilder.AddComponentParameter(32, "Value", Percentage);
                taxBuilder.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Percentage = value));
                taxBuilder.CloseComponent();
            }

            taxBuilder.OpenComponent<MudTooltip>(34);
            // The tooltip names the mode the checkbox switches to, not the current one.
            taxBuilder.AddComponentParameter(35, "Text", UseCurrency ? "Use Percent" : "Use Currency");
            taxBuilder.AddComponentParameter(36, "Placement", Placement.Start);
            taxBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<MudCheckBox<bool>>(38);
                tooltipBuilder.AddComponentParameter(39, "Color", Color.Info);
                tooltipBuilder.AddComponentParameter(40, "Size", Size.Small);
                tooltipBuilder.AddComponentParameter(41, "Value", UseCurrency);
                tooltipBuilder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => UseCurrency = value));
                tooltipBuilder.CloseComponent();
            }));
            taxBuilder.CloseComponent();

            taxBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }

    private decimal? CalculateSalesTax()
    {
        // A missing amount or percentage counts as zero, and decimal.Round to 2 places uses
        // banker's rounding by default: 19.99 at 8.25% gives 1.649175, which rounds to 1.65.
        return decimal.Round(Amount.GetValueOrDefault() * Percentage.GetValueOrDefault() / 100, 2);
    }

    private decimal? CalculatePercentage()
    {
        const decimal multiplier = 100;

        // Returns null instead of dividing by a zero or missing amount; the resulting percentage
        // is not rounded.
        if (Amount is null || Amount == 0 || SalesTax is null)
            return null;

        return SalesTax / Amount * multiplier;
    }
}
