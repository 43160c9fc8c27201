/*
 * Renders the contractor's table cell: a menu button with a single remove option, followed by the
 * contractor's name and business name on two stacked lines. Choosing the menu item only opens a
 * ConfirmDialog. The removal command runs through the callback handed to that dialog, not directly
 * from the click. RemoveContractorItem raises LoadOverlay around the awaited Remove call and
 * lowers it afterwards.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

public class ContractorColumn : ComponentBase
{
    /// <summary>
    /// Both injected services are assigned by the framework before rendering; the null-forgiving
    /// default only silences the nullable warning.
    /// </summary>
    [Inject]
    public IDialogService DialogService { get; set; } = null!;
    [Inject]
    public ContractorItemCommands ContractorItemCommands { get; set; } = null!;

    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;

    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    public bool LoadOverlay { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The whole cell is one MudTd whose content is nested RenderFragments. Each lambda writes
        // to its own builder, so every open and close call must pair within that same lambda.
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(true, false));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenElement(3, "div");
            cell.AddAttribute(4, "class", PayrollCssBuilder.CellInputCss);
            cell.AddAttribute(5, "style", PayrollCssBuilder.CellPaddingStyle(12d, 14d));
            cell.OpenElement(6, "div");
            cell.AddAttribute(7, "class", "d-flex align-center gap-3");

            cell.OpenComponent<MudMenu>(8);
            cell.AddComponentParameter(9, "ActivationEvent", MouseEvent.LeftClick);
            cell.AddComponentParameter(10, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 18h18v-2H3v2zm0-5h18v-2H3v2zm0-7v2h18V6H3z\"/>");
            cell.AddComponentParameter(11, "Color", Color.Info);
            cell.AddComponentParameter(12, "Size", Size.Small);
            cell.AddAttribute(13, "ChildContent", (RenderFragment)(menu =>
            {
                menu.OpenComponent<MudMenuItem>(14);
                // The click removes nothing by itself; it opens the confirmation dialog built in
                // DeleteItemConfirm.
                menu.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteItemConfirm));
                menu.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddMarkupContent(17, "Remove Contractor");
                }));
                menu.CloseComponent();
            }));
            cell.CloseComponent();

            cell.OpenElement(19, "div");
            cell.OpenComponent<MudText>(20);
            cell.AddComponentParameter(21, "Style", "white-space: nowrap;");
            cell.AddComponentParameter(22, "Typo", Typo.body1);
            cell.AddAttribute(23, "ChildContent", (RenderFragment)(text =>
            {
                // With the null-conditional, a missing Contractor renders an empty line here
                // instead of throwing.
                text.AddContent(24, ContractorItem.Contractor?.Name);
            }));
            cell.CloseComponent();
            cell.OpenComponent<MudText>(26);
            cell.AddComponentParameter(27, "Style", "white-space: nowrap;");
            cell.AddComponentParameter(28, "Typo", Typo.body2);
            cell.AddAttribute(29, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(30, ContractorItem.Contractor?.BusinessName);
            }));
            cell.CloseComponent();
            cell.CloseElement();

            cell.CloseElement();
            cell.CloseElement();
        }));
        builder.CloseComponent();
    }

    private async Task RemoveContractorItem()
    {
        // LoadOverlay stays true for the whole awaited Remove call and is reset once the call
        // completes; if Remove throws, the reset line is not reached.
        LoadOverlay = true;

        await ContractorItemCommands.Remove(
            ContractorItem.PublicId,
            true,
            true);

        LoadOverlay = false;
    }

    private void DeleteItemConfirm()
    {
        // Keys are matched by name to ConfirmDialog's parameters, so they must be kept in step
        // with that component. RemoveContractorItem is passed as SubmitActionAsync. Message2 asks
        // the user to enter the contractor's name, and the same name is passed as Verification.
        DialogParameters parameters = new()
        {
            { "SubmitActionAsync", (Func<Task>)RemoveContractorItem },
            { "SubmitColor", Color.Error },
            { "Verification", ContractorItem.Contractor.Name },
            { "ConfirmButtonText", "Remove Contractor" },
            { "Title", "Remove Contractor" },
            { "Message1", "Confirm removal" },
            { "Message2", "Enter the contractor's name and confirm you are sure you want to remove them from this payroll" },
            { "Message3", $"Contractor: {ContractorItem.Contractor.Name}" },
        };

        // The title argument is empty; the heading text is passed in the Title parameter instead.
        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }
}
