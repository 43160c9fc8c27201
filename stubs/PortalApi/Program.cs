// Stand-in for the portal's API, which can't be had here.
//
// The real API is a separate server that this project does not ship. The client sends every call to
// https://localhost:5001/api/ when its page is served from localhost, so this small ASP.NET Core program
// listens there and serves the routes that the API clients in parts 003 and 006 call. It keeps what it is
// sent in memory (nothing survives a restart), answers with the HttpResult wrapper the clients read, signs
// users in with a locally signed JWT (no identity provider), and "sends" e-mail by writing each message to
// its log and to an outbox that GET /stand-in/outbox?to=ADDRESS lists (a mail server is not part of it
// either). What other systems would put in (billing statements, pricing, white-label settings) goes in
// through POST /stand-in/records/{collection}?businessPId=... (see Routes/StandInRoutes.cs). Calls that
// need the payroll provider's engine or the card processor answer 501 saying so.
//
// Start: dotnet run --project stubs/PortalApi   (https://localhost:5001; `dotnet dev-certs https` first)
// Another address: --urls http://127.0.0.1:5081   or   ASPNETCORE_URLS=...
using PortalApi;
using PortalApi.Routes;

var builder = WebApplication.CreateBuilder(args);

// The client is built to call https://localhost:5001; --urls or ASPNETCORE_URLS choose another address.
if (string.IsNullOrWhiteSpace(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("https://localhost:5001");

builder.Services.ConfigureHttpJsonOptions(options => Json.Configure(options.SerializerOptions));
builder.Services.AddSingleton<PortalStore>();
builder.Services.AddSingleton<TokenIssuer>();
builder.Services.AddSingleton<Outbox>();
builder.Services.AddSingleton<MerchantBook>();

// The client runs on another localhost port (the DevServer), so its origin is allowed with the headers
// it sends (Authorization, Content-Type) and credentials.
builder.Services.AddCors(options => options.AddDefaultPolicy(policy => policy
    .SetIsOriginAllowed(origin => Uri.TryCreate(origin, UriKind.Absolute, out var uri) && (uri.IsLoopback || uri.Host == "localhost"))
    .AllowAnyHeader()
    .AllowAnyMethod()
    .AllowCredentials()));

var app = builder.Build();

app.UseCors();
app.Use(SignedInUser.ReadBearerToken);

var api = app.MapGroup("/api");
AuthenticationRoutes.Map(api);
RegistrationRoutes.Map(api);
AccountRoutes.Map(api);
BusinessRoutes.Map(api);
BusinessUserRoutes.Map(api);
AuthorizationRoutes.Map(api);
BillingRoutes.Map(api);
PlaidRoutes.Map(api);
ContactDetailRoutes.Map(api);
PayrollRoutes.Map(api);
PayScheduleRoutes.Map(api);
PayrollEngineRoutes.Map(app);
PaystubRoutes.Map(api);
WorkerRoutes.Map(app);
BenefitRoutes.Map(api);
PaperCheckRoutes.Map(app);
CustomerRoutes.Map(api);
DocumentRoutes.Map(api);
MerchantProcessingRoutes.Map(app, api);
RecordRoutes.Map(api);
TimekeepingRoutes.Map(api);
RecordRoutes.MapEmployeeCodes(app);
BusinessRoutes.MapTimekeepingCode(app);
StandInRoutes.Map(app);

app.Run();

/// <summary>Visible to the tests, which run the stand-in in-process.</summary>
public partial class Program { }
