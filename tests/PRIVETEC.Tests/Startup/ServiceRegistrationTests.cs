using System.Reflection;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Xunit;

namespace PRIVETEC.Tests.Startup;

public class ServiceRegistrationTests
{
    /// <summary>
    /// Start-up: the client's services, registered as Program registers them, can all be constructed
    /// (the check the WebAssembly host makes in Development before the first page shows).
    /// </summary>
    [Fact]
    public void Every_service_the_client_registers_can_be_constructed()
    {
        using var host = new BunitContext();
        var services = new ServiceCollection();
        // What the WebAssembly host itself provides.
        services.AddLogging();
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        services.AddSingleton(host.JSInterop.JSRuntime);
        services.AddSingleton(host.Services.GetRequiredService<NavigationManager>());

        var program = typeof(PRIVETEC.BusinessPortal.Client.Program);
        services.AddScoped(sp => new HttpClient { BaseAddress = new Uri("https://localhost:5001/api/") }.EnableIntercept(sp));
        services.AddHttpClientInterceptor();
        program.Assembly.GetType("PRIVETEC.BusinessPortal.Client.Startup.DependencyInjection")!
            .GetMethod("Inject", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [services]);
        services.AddFluxor(o => o.ScanAssemblies(program.Assembly, typeof(PRIVETEC.Shared.Client.Store.ISharedClientStoreMarker).Assembly));

        using var provider = services.BuildServiceProvider(new ServiceProviderOptions { ValidateOnBuild = true, ValidateScopes = true });
    }
}
