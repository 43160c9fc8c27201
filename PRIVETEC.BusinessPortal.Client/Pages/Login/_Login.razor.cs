/*
 * Login page at /login, shown inside LoginLayout, that renders only the LoginForm component and
 * passes it no parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.BusinessPortal.Client.Shared.Forms;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;

namespace PRIVETEC.BusinessPortal.Client.Pages.Login;

[Layout(typeof(LoginLayout))]
[Route("/login")]
public class _Login : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LoginForm>(0);
        builder.CloseComponent();
    }
}
