#pragma warning disable 1591
#pragma warning disable 0414
#pragma warning disable 8618
#nullable enable

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib
{
}
