using Fluxor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Shared;
using PRIVETEC.Shared.RazorLib.Menus.BaseMenus;
using PRIVETEC.Shared.RazorLib.HeaderBase;
using PRIVETEC.Shared.RazorLib.BrowserApi;
using PRIVETEC.Shared.RazorLib.Layouts;
using PRIVETEC.Shared.Client.Store.Store.Person;
using PRIVETEC.Shared.Client.Store.Store.User.Actions;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;

[CascadingTypeParameter(nameof(TActor))]
[CascadingTypeParameter(nameof(TAccount))]
[CascadingTypeParameter(nameof(TPlan))]
public partial class LayoutWrapper<TActor, TAccount, TPlan>
	: ComponentBase
	where TActor : ActorState
{
}
