// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json.Nodes;

namespace PortalApi.Routes;

/// <summary>
/// Routes of the stand-in itself, outside /api and called by no client: what other systems would put
/// into the API (billing statements, pricing, white-label settings), and the page a payroll provider's
/// component link leads to.
/// </summary>
public static class StandInRoutes
{
    public const string Whitelabel = "whitelabel";

    public static void Map(WebApplication app)
    {
        // POST /stand-in/records/BillingStatement?businessPId=... with a JSON object (or array) adds
        // records the way the billing system would; collection "whitelabel" takes no business. Each
        // record gets a publicId unless it has one.
        app.MapPost("/stand-in/records/{collection}", (string collection, Guid? businessPId, JsonNode body, PortalStore store) =>
        {
            if (businessPId is null && collection != Whitelabel)
                return Answers.BadRequest("businessPId is required");
            lock (store.Gate)
            {
                if (businessPId is not null && !store.Businesses.ContainsKey(businessPId.Value))
                    return Answers.NotFound("The business");
                var records = store.Collection(collection == Whitelabel ? Whitelabel : $"{businessPId}/{collection}");
                var items = body is JsonArray array ? array.OfType<JsonObject>().ToList() : body is JsonObject one ? [one] : [];
                foreach (var item in items)
                {
                    var id = item["publicId"]?.ToString() ?? Guid.NewGuid().ToString();
                    item["publicId"] = id;
                    if (businessPId is not null) item["businessPId"] ??= businessPId.ToString();
                    records[id] = item;
                }
                // A merchant put in by the processor's boarding turns merchant services on for the business.
                if (collection == "Merchant" && items.Count > 0 && store.Businesses.TryGetValue(businessPId!.Value, out var boarded))
                {
                    boarded.MerchantActivated = true;
                    boarded.MerchantOnboardingStatus = PRIVETEC.Shared.Enums.MerchantOnboardingStatus.Completed;
                    boarded.MerchantOnboardingCompletedDate ??= DateTime.UtcNow;
                }
                return Answers.Ok(items);
            }
        });

        app.MapGet("/stand-in/component/{controller}/{action}/{subject}", (string controller, string action, string subject) =>
            Results.Text($"Stand-in for the payroll provider's component: {controller}/{action} for {subject}.", "text/plain"));

        app.MapGet("/stand-in/outbox", (Outbox outbox, string? to) => Results.Json(outbox.For(to)));
    }
}
