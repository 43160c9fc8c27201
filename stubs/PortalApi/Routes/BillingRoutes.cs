// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json.Nodes;

namespace PortalApi.Routes;

/// <summary>
/// Billing statements and pricing (003's BillingStatementService and both PayrollPricingServices), the
/// white-label configuration (006's WhitelabelService) and the lending tracking call. Statements,
/// pricing and white-label settings come from the billing and partner systems, which the stand-in has
/// not: they are the records put in through POST /stand-in/records/{collection} (see StandInRoutes), so
/// until then the lists are empty, the pricing is empty and the white-label configuration answers 404.
/// </summary>
public static class BillingRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("BillingStatement/GetAll", (HttpContext context, PortalStore store) =>
            WithRecords(context, store, "BillingStatement", records => Answers.Ok(records.Values.ToList())));

        api.MapGet("BillingStatement/Get", (Guid? billingStatementPId, HttpContext context, PortalStore store) =>
            WithRecords(context, store, "BillingStatement", records =>
                billingStatementPId is not null && records.TryGetValue(billingStatementPId.Value.ToString(), out var statement)
                    ? Answers.Ok(statement)
                    : Answers.NotFound("The billing statement")));

        api.MapGet("PayrollPricing/Get", (HttpContext context, PortalStore store) =>
            WithRecords(context, store, "PayrollPricing", records => Answers.Ok(records.Values.FirstOrDefault())));

        // A portal with no white-label configuration gets an empty answer: BrandingConfig then keeps
        // its own branding.
        api.MapGet("whitelabel/config", (PortalStore store) =>
        {
            lock (store.Gate)
                return Answers.Ok(store.Collection(StandInRoutes.Whitelabel).Values.FirstOrDefault());
        });

        api.MapGet("Tracking/LendingProcessInitiated", (string? action, HttpContext context, PortalStore store) =>
            WithRecords(context, store, "Tracking", records =>
            {
                var id = Guid.NewGuid().ToString();
                records[id] = new JsonObject { ["publicId"] = id, ["action"] = action, ["dateCreatedUTC"] = DateTime.UtcNow };
                return Answers.Ok();
            }));
    }

    /// <summary>Runs the answer with the signed-in user's business's records of one collection.</summary>
    public static IResult WithRecords(HttpContext context, PortalStore store, string collection, Func<Dictionary<string, JsonObject>, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
            return answer(store.Collection($"{me.Profile.BusinessPId}/{collection}"));
    }
}
