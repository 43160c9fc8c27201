/*
 * Renders a dialog with no header that offers two ways to onboard the employee passed in as a
 * parameter: a self-onboarding path through the JavaScript interop service and a send-link path
 * through the onboarding commands. Both button handlers run the same steps: raise LoadOverlay,
 * await the service, lower LoadOverlay, then close the cascaded dialog only when the response
 * reports success. The render tree is built by hand, so the overlay reads LoadOverlay again on
 * each render.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Dialogs;

public class EmployeeOnboardDialog : ComponentBase
{
    [Inject]
    public EmployeeOnboardJsInterop EmployeeOnboardJsInterop { get; set; } = null!;

    [Inject]
    public EmployeeOnboardCommands EmployeeOnboardCommands { get; set; } = null!;
    
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog host and used without a null check, both at
    /// initialization and after a successful action.
    /// </summary>
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = null!;
    
    /// <summary>
    /// The send-link command reads only PublicId, while the interop call receives the whole DTO.
    /// </summary>
    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; } = null!;
    
    public bool LoadOverlay { get; set; }

    protected override void OnInitialized()
    {
        SetMudDialogOptions();
        base.OnInitialized();
    }

    private void SetMudDialogOptions()
    {
        // Hides the MudBlazor dialog header; the title is drawn instead as the first MudText in
        // the body.
        MudDialog.SetOptions(new DialogOptions { NoHeader = true });
    }

    private async Task SendOnboardLink()
    {
        // The handler runs through an EventCallback bound to this component, so Blazor re-renders
        // after the first await yields and again when the task finishes, showing the overlay
        // during the call.
        LoadOverlay = true;

        var response = await EmployeeOnboardCommands
            .SendOnboardLink(Employee.PublicId, true);
        
        LoadOverlay = false;

        // On a failed response the dialog stays open with the overlay cleared, so the user can
        // retry or pick the other option.
        if (response.Succeeded)
            MudDialog.Close();
    }

    public async Task GetOnboardLink()
    {
        LoadOverlay = true;

        var response = await EmployeeOnboardJsInterop
            .SelfOnboardEmployee(Employee);
        
        LoadOverlay = false;
        
        if (response.Succeeded)
            MudDialog.Close();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so Blazor's diff can match frames across renders;
        // gaps are allowed, but computed or reused numbers would confuse the diff.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pa-5");

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "");
        builder.AddComponentParameter(4, "Typo", Typo.h6);
        builder.AddComponentParameter(5, "Style", "max-width: 400px;");
        builder.AddAttribute(6, "ChildContent",
            (RenderFragment)(text => text.AddContent(7, "Onboard Employee")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(9);
        builder.AddComponentParameter(10, "Class", "mt-1 mb-3");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(12);
        builder.AddComponentParameter(13, "Class", "mb-12");
        builder.AddComponentParameter(14, "Typo", Typo.body1);
        builder.AddComponentParameter(15, "Style", "max-width: 500px;");
        builder.AddAttribute(16, "ChildContent",
            (RenderFragment)(text => text.AddContent(17,
                "All employees have access to a paystubs portal where they " +
                "can update tax information and bank accounts; however, you can also send " +
                "them a onboarding link that will expire in 24hr.")));
        builder.CloseComponent();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "d-flex gap-3");

        builder.OpenComponent<MudButton>(21);
        builder.AddComponentParameter(22, "FullWidth", true);
        builder.AddComponentParameter(23, "Variant", Variant.Outlined);
        builder.AddComponentParameter(24, "Color", Color.Primary);
        builder.AddComponentParameter(25, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, GetOnboardLink));
        builder.AddAttribute(26, "ChildContent",
            (RenderFragment)(text => text.AddContent(27, "Self Onboarding")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(29);
        builder.AddComponentParameter(30, "FullWidth", true);
        builder.AddComponentParameter(31, "Variant", Variant.Filled);
        builder.AddComponentParameter(32, "Color", Color.Primary);
        builder.AddComponentParameter(33, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, SendOnboardLink));
        builder.AddAttribute(34, "ChildContent",
            (RenderFragment)(text => text.AddContent(35, "Send Onboarding Link")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // Placed after the content div so the overlay is the last sibling, using LoadOverlay as it
        // stands at this render.
        builder.OpenComponent<LoadingOverlay>(37);
        builder.AddComponentParameter(38, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
