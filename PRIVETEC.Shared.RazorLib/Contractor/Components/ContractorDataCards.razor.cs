/*
 * Shows a contractor's pay totals as four cards in a MudGrid, each a DataCard holding a title and
 * a formatted value. The totals are summed from the contractor's paystubs each time they are read,
 * and read 0 while the paystubs are null. When parameters arrive without paystubs, the component
 * first asks the injected queries to load them.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorDataCards : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudGrid>(0);
        // The totals are read inside this fragment, so every render sums the paystubs again.
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            AddCard(grid, 2, "Gross Pay", GrossPay.ToString("C"));
            grid.AddMarkupContent(3, "\n    ");
            AddCard(grid, 4, "Net Pay", NetPay.ToString("C"));
            grid.AddMarkupContent(5, "\n    ");
            AddCard(grid, 6, "Reimbursements", Reimbursements.ToString("C"));
            grid.AddMarkupContent(7, "\n    ");
            AddCard(grid, 8, "Payments Made", PaymentsMade.ToString());
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// The region gives each card its own sequence numbering, which lets the inner numbers restart
    /// at 0 for every call.
    /// </summary>
    private static void AddCard(RenderTreeBuilder builder, int sequence, string title, string data)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        // Four cards share a row at md size (3 of 12 columns each), two at sm, and one at xs.
        builder.AddComponentParameter(1, "md", 3);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "xs", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<DataCard>(0);
            item.AddComponentParameter(1, "Title", title);
            item.AddComponentParameter(2, "Data", data);
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    [Inject]
    public ContractorQueries ContractorQueries { get; set; }

    [Parameter]
    [EditorRequired]
    public ContractorDto Contractor { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        // The query's return value is discarded; it is called with updateState so its result goes
        // to shared state.
        if (Contractor.Paystubs is null)
        {
            _ = await ContractorQueries.Paystubs(showSuccess: false, updateState: true);
        }
        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// "C" in the render formats money with the current culture; a paystub list that exists but is
    /// empty gives 0.
    /// </summary>
    public decimal GrossPay => this.Contractor.Paystubs?.Sum(x => x.Amount) ?? 0;
    public decimal NetPay => this.Contractor.Paystubs?.Sum(x => x.NetPay) ?? 0;
    public decimal Reimbursements => this.Contractor.Paystubs?.Sum(x => x.Reimbursement) ?? 0;
    public int PaymentsMade => this.Contractor.Paystubs?.Count ?? 0;
}
