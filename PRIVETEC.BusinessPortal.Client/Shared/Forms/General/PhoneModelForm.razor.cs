/*
 * Form code-behind: the parent supplies the phone model, the button text and an async submit
 * callback.
 */
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Validators;

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Forms.General {
    public partial class PhoneModelForm : ComponentBase {
        [Parameter]
        public PhoneModel Phone { get; set; }

        [Parameter]
        public string ButtonText { get; set; }

        [Parameter]
        public Func<Task> OnSubmitAsync { get; set; }

        /// <summary>
        /// Validation runs again on every read, so edits to Phone show up.
        /// </summary>
        public bool CanSubmit => ModelValidator.Validate(Phone).Succeeded;
    }
}
