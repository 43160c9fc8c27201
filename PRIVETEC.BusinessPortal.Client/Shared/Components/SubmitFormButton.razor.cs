/*
 * Code-behind for a submit button that takes a FluentValidation result, an asynchronous submit
 * callback and the button label.
 */
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components
{
    public partial class SubmitFormButton : ComponentBase
    {
        [Parameter]
        public ValidationResult ValidationResult { get; set; }
        /// <summary>
        /// Typed as Func&lt;Task&gt;, so the submission can be awaited.
        /// </summary>
        [Parameter]
        public Func<Task> OnSubmitAsync { get; set; }
        [Parameter]
        public string ButtonText { get; set; }
    }
}
