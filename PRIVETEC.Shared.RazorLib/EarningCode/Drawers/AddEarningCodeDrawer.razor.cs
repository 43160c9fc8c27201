/*
 * The drawer counts as open exactly while an AddEarningCodeRequest exists. OpenDrawer creates that
 * request for the selected business. Add sends it through EarningCodeCommands and clears it only
 * on success, so a failed add keeps the entered values.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Payroll.Earning;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.EarningCode.Drawers;

public partial class AddEarningCodeDrawer : FluxorComponent
{
    #region Injects

    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    public EarningCodeCommands EarningCodeCommands { get; set; } = null!;

    #endregion

    #region Variables

    private AddEarningCodeRequest? EarningCodeRequest { get; set; }
    private bool LoadOverlay { get; set; } = false;
    /// <summary>
    /// Setting true keeps the current request and cannot create one; setting false discards it.
    /// </summary>
    private bool IsOpen
    {
        get => EarningCodeRequest != null;
        set
        {
            EarningCodeRequest = value
                ? EarningCodeRequest
                : null;
        }
    }

    #endregion

    #region Methods

    public void OpenDrawer()
    {
        var businessPId = BusinessState.Value.SelectedBusiness.PublicId;
        EarningCodeRequest = new AddEarningCodeRequest
        {
            BusinessPId = businessPId!.Value
        };
        // OpenDrawer is called from the parent grid's handler, so this drawer must request its own
        // re-render.
        StateHasChanged();
    }

    private async Task Add()
    {
        if (EarningCodeRequest == null)
            return;
        LoadOverlay = true;
        var result = await EarningCodeCommands.Add(EarningCodeRequest);
        if (result.Succeeded)
        {
            IsOpen = false;
        }
        // The overlay clears whether or not the add succeeded.
        LoadOverlay = false;
    }

    #endregion
}
