/*
 * Shows a drawer whose open state comes from the company benefit selected in the Fluxor store:
 * selecting a benefit opens it, and dispatching a null selection closes it. Edit mode is a local
 * copy of the selected benefit. Update and delete go through the benefit commands and close the
 * drawer when they succeed. Delete first needs a confirmation dialog that shows the benefit id.
 * Disposing the component clears the selection.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Drawers
{
    public partial class ViewCompanyBenefitDrawer : FluxorComponent, IDisposable
    {
        [Inject] public IDialogService DialogService { get; set; } = null!;
        [Inject] public IDispatcher Dispatcher { get; set; } = null!;
        [Inject] public IState<CompanyBenefitState> CompanyBenefitState { get; set; } = null!;
        [Inject] public CompanyBenefitCommands CompanyBenefitCommands { get; set; } = null!;

        private CheckCompanyBenefit? Benefit => CompanyBenefitState.Value.SelectedCompanyBenefit;
        /// <summary>
        /// A non-null copy is what marks edit mode; it starts as null, so the drawer opens in view
        /// mode.
        /// </summary>
        private CheckCompanyBenefit? BenefitCopy { get; set; } = null!;

        private bool LoadOverlay { get; set; } = false;

        private bool IsOpen
        {
            get => Benefit is not null;
            // Any write leaves edit mode, but only false clears the selection; true does nothing
            // more, because opening goes through OpenDrawer.
            set
            {
                EditMode = false;
                if (value is false)
                    Dispatcher.Dispatch(new SelectCompanyBenefitAction(null));
            }
        }

        private bool EditMode
        {
            get => BenefitCopy is not null;
            // If no benefit is selected, the copy stays null, so edit mode cannot turn on.
            set => BenefitCopy = value ? Benefit?.Copy() : null;
        }

        public void OpenDrawer(CheckCompanyBenefit benefit)
        {
            Dispatcher.Dispatch(new SelectCompanyBenefitAction(benefit));
        }

        private async Task Update()
        {
            if (Benefit is null)
                return;

            // The overlay is reset after the await whatever the outcome; on success the drawer
            // also closes.
            LoadOverlay = true;
            var response = await CompanyBenefitCommands.Update(Benefit, true, true);
            if (response.Succeeded)
                IsOpen = false;
            LoadOverlay = false;
        }

        private void ConfirmDelete()
        {
            if (Benefit is null)
                return;

            var parameters = new DialogParameters<ConfirmDialog>
            {
                { x => x.SubmitActionAsync, Delete },
                { x => x.SubmitColor, Color.Error },
                { x => x.Verification, Benefit.Id },
                { x => x.ConfirmButtonText, "Delete Benefit" },
                { x => x.Title, "Delete Benefit" },
                { x => x.Message1, $"Confirm deletion" },
                { x => x.Message2, $"Enter the benefit id below and confirm if you are sure you want to delete benefit for {Benefit.Description}. This action cannot be reversed." },
                { x => x.Message3, $"Benefit Id: {Benefit.Id}" },
            };

            DialogService.Show<ConfirmDialog>("", parameters);
        }

        private async Task Delete()
        {
            if (Benefit is null)
                return;

            LoadOverlay = true;
            var response = await CompanyBenefitCommands.Delete(Benefit.Id, true, true);
            if (response.Succeeded)
                IsOpen = false;
            LoadOverlay = false;
            // Forces a rerender so the reset overlay and the closed drawer appear.
            StateHasChanged();
        }

        void IDisposable.Dispose()
        {
            base.Dispose();
            // The selection lives in the store, which outlives this component, so clearing it here
            // means the next drawer starts closed.
            Dispatcher.Dispatch(new SelectCompanyBenefitAction(null));
        }
    }
}
