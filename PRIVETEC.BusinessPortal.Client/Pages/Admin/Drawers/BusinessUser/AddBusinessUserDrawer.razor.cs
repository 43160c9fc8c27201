/*
 * Drawer component for creating a business user. Setting IsOpen to true builds a fresh
 * BusinessUserModel from the selected business's PublicId, and setting it to false drops that
 * model. The render tree shows the BusinessUserForm only while a model exists and wires the form's
 * submit to Create. Create shows a loading overlay, sends the model through
 * BusinessUserCommands.Add and closes the drawer only when the result reports success.
 */
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Forms.BusinessUser;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Shared.Drawers;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Client.Store.Commands.Users;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Models.Account;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Drawers.BusinessUser
{
    public class AddBusinessUserDrawer : SessionStateComponent
    {
        private bool _isOpen;
        [Inject] public BusinessUserCommands BusinessUserCommands { get; set; } = default!;
        [Inject] public IState<BusinessState> BusinessState { get; set; } = default!;
        public PRIVETEC.Shared.Models.Account.BusinessUserModel BusinessUser { get; set; } = default!;
        public bool LoadOverlay { get; set; } = false;
        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                _isOpen = value;
                // Each opening gets a new model, so entries from an earlier attempt do not carry
                // over. If no business is selected, the constructor receives null. Closing sets
                // the model to null, and BuildRenderTree uses that null to leave the form out.
                BusinessUser = value ? new(BusinessState.Value.SelectedBusiness?.PublicId) : null;
            }
        }
        public void OpenDrawer()
        {
            IsOpen = true;
            // OpenDrawer is called from another component's handler rather than from an event of
            // this component, so the re-render is requested here.
            StateHasChanged();
        }
        public async Task Create()
        {
            this.LoadOverlay = true;
            // The overlay is rendered before the request is awaited, so it stays visible while Add
            // is pending.
            StateHasChanged();
            var result = await BusinessUserCommands.Add(BusinessUser, true, true);
            if (result.Succeeded)
            {
                // On failure the drawer stays open with the same model, so the user's entries
                // remain for another attempt.
                IsOpen = false;
            }
            this.LoadOverlay = false;
            StateHasChanged();
        }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Drawer>(0);
            builder.AddAttribute(1, "Open", IsOpen);
            // When the drawer closes itself, this goes through the IsOpen setter, so the model is
            // cleared the same way as after a successful Create.
            builder.AddAttribute(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => { IsOpen = value; }));
            builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
            {
                header.OpenElement(4, "div");
                header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
                header.OpenComponent<MudText>(6);
                header.AddAttribute(7, "Class", "fw-bold");
                header.AddAttribute(8, "Typo", Typo.h5);
                header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Add Business User")));
                header.CloseComponent();
                header.CloseElement();
            }));
            builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content =>
            {
                content.OpenElement(12, "div");
                content.AddAttribute(13, "class", "d-flex flex-column h-100");
                if (BusinessUser != null)
                {
                    content.OpenComponent<BusinessUserForm>(14);
                    content.AddAttribute(15, "BusinessUser", BusinessUser);
                    content.AddAttribute(16, "OnSubmitAsync", new Func<Task>(Create));
                    content.AddAttribute(17, "ButtonText", "Add Business User");
                    content.CloseComponent();
                }
                content.CloseElement();
            }));
            builder.CloseComponent();
            // The overlay is a sibling of the drawer, not part of its content, so it is rendered
            // whether or not the drawer is open.
            builder.OpenComponent<LoadingOverlay>(19);
            builder.AddAttribute(20, "Loading", LoadOverlay);
            builder.CloseComponent();
        }
    }
}
