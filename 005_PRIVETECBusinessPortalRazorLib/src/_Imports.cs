global using PRIVETEC.Shared.RazorLib.StructuralDisplays;
global using PRIVETEC.Shared.Store.Store.IdempotentAction.Actions;
global using PRIVETEC.Shared.Store.Store.IdempotentAction;
global using PRIVETEC.Shared.Client.Store.Store.PersonCase;
global using PRIVETEC.Shared.Client.Store.Store.PersonCase.Actions;
global using PRIVETEC.Shared.Client.Store.Store.PersonCase.NestedActions;
global using PRIVETEC.Shared.Client.Store.Store.Auth;
global using PRIVETEC.Shared.Client.Store.Store.Auth.Actions;
global using Fluxor;
global using PRIVETEC.Shared.Enums;
global using Microsoft.AspNetCore.Authorization;
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Components.Web;
global using PRIVETEC.Shared.Constants;
global using Ste = PRIVETEC.Shared.Store.Store.Person.PersonEntityCase.PersonEntityState;
global using Stec = PRIVETEC.Shared.Store.Store.Person.PersonEntityCase.StateCollection;
global using Mpe = PRIVETEC.Shared.Client.Store.Store.Person;
global using Mape = PRIVETEC.Shared.Store.Store.User;

namespace PRIVETEC.BusinessPortal.RazorLib;

/// <summary>
/// Empty component that only anchors the namespace for the global usings above. It adds no markup.
/// </summary>
public class _Imports : ComponentBase
{
}
