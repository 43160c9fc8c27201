/*
 * Declares navigation to a URL in a target that defaults to "_blank".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Text.Json;

namespace PRIVETEC.Shared.Client.Interop;

public interface INavigationInterop
{
    Task NavigateTo(string url, string navigationTarget = "_blank");
}
