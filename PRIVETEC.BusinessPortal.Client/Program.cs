/*
 * Starts the WebAssembly client. It mounts App on the app element and HeadOutlet after the head
 * content, picks an API base address from the host's own base address, and registers services
 * before building and running the host. A single HttpClient is created up front with an api/ path
 * suffix and a five-minute timeout, then handed out per scope with interception enabled. After
 * that come the interceptor services, the project's own registrations, and Fluxor, which scans
 * this assembly and the shared store assembly.
 */
using PRIVETEC.Shared.Client.Middleware;
using PRIVETEC.BusinessPortal.Client.Startup;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;
using Blazored.LocalStorage;
using PRIVETEC.Shared.RazorLib;
using PRIVETEC.Shared.Client.Store;
using Toolbelt.Blazor.Extensions.DependencyInjection;

namespace PRIVETEC.BusinessPortal.Client;

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        builder.RootComponents.Add<App>("app");
        builder.RootComponents.Add<HeadOutlet>("head::after");

        Console.WriteLine("Env: " + builder.HostEnvironment.Environment);

        string apiBaseAddress = "";

        var currentBaseAddress = builder.HostEnvironment.BaseAddress;
        // The checks run in order, so a base address containing both localhost and demo uses the
        // local API. Any address matching neither check falls through to production.
        if (currentBaseAddress.Contains("localhost"))
            apiBaseAddress = "https://localhost:5001/"; // Local development environment
        else if (currentBaseAddress.Contains("demo"))
            apiBaseAddress = "https://demo.server.example/"; // Demo environment
        else
            apiBaseAddress = "https://api.example/"; // Production environment

        // HTTP CLIENT
        var httpClient = new HttpClient() {
            BaseAddress = new Uri(apiBaseAddress + "api/"),
            Timeout = TimeSpan.FromMinutes(5)
        };

        builder.Services.AddScoped(sp => httpClient.EnableIntercept(sp));

        builder.Services.AddHttpClientInterceptor();

        // DEPENDENCY INJECTION CONFIG

        builder.Services.Inject();

        // FLUXOR CONFIGURATION

        var currentAssembly = typeof(Program).Assembly;
        var sharedStoreAssembly = typeof(PRIVETEC.Shared.Client.Store.ISharedClientStoreMarker).Assembly;
        builder.Services.AddFluxor(options =>
        {
            options
                .ScanAssemblies(
                    currentAssembly,
                    sharedStoreAssembly
                );
        });


        await builder.Build().RunAsync();
    }
}
