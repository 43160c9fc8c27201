using System.Runtime.CompilerServices;

namespace PRIVETEC.Tests;

/// <summary>
/// The screens under test wait on the in-process API stand-in; a loaded CI machine can take longer
/// than bunit's default second.
/// </summary>
internal static class WaitTimeout
{
    [ModuleInitializer]
    internal static void Set() => Bunit.BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
}
