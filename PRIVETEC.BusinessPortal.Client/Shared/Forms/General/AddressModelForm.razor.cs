/*
 * Form code-behind: the parent supplies the address model, the button text and an async submit
 * callback, and CanSubmit reports whether the model passes validation.
 */
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Validators;

using Microsoft.AspNetCore.Components;

using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Forms.General {
    public partial class AddressModelForm : ComponentBase {
        [Parameter]
        public AddressModel Address { get; set; }

        [Parameter]
        public string ButtonText { get; set; }

        [Parameter]
        public Func<Task> OnSubmitAsync { get; set; }

        /// <summary>
        /// Validation runs again on every read, so edits to Address show up at once.
        /// </summary>
        public bool CanSubmit => ModelValidator.Validate(Address).Succeeded;
    }
}
