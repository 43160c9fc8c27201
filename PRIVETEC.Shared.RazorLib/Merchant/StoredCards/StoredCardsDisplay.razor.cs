/*
 * Lays out the stored-card screen as one MudGrid with two full-width rows: the
 * StoredCardsDataCards component on top, and the StoredCardsTable inside an elevated MudPaper
 * below. Neither child gets any parameters from here, and the table reads the CustomerRequest
 * cascading value from its own ancestors.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Tables;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.ComponentModel.DataAnnotations;
namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards;
public class StoredCardsDisplay : Microsoft.AspNetCore.Components.ComponentBase
{
    [CascadingParameter(Name = "CustomerRequest")]
    public bool CustomerRequest { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The renderer matches frames between renders by these sequence numbers, so each call site
        // keeps its own constant value, including those inside the nested fragments.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
        {
            gridBuilder.OpenComponent<MudItem>(2);
            gridBuilder.AddComponentParameter(3, "xs", 12);
            gridBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<StoredCardsDataCards>(5);
                itemBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();

            gridBuilder.OpenComponent<MudItem>(6);
            gridBuilder.AddComponentParameter(7, "xs", 12);
            gridBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudPaper>(9);
                itemBuilder.AddComponentParameter(10, "Elevation", 8);
                itemBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(paperBuilder =>
                {
                    paperBuilder.OpenComponent<StoredCardsTable>(12);
                    paperBuilder.CloseComponent();
                }));
                itemBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
