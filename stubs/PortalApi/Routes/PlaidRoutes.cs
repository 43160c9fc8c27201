// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Security.Cryptography;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Plaid.DTOs.Responses;

namespace PortalApi.Routes;

/// <summary>
/// Bank accounts through Plaid, as 003's PlaidLinkService, PlaidItemService and PlaidService call them.
/// Plaid itself is not here: Link/CreateToken and Link/UpdateToken hand out a link token for the Plaid
/// Link stand-in in the browser, and the public token it returns is exchanged here for a stored item
/// built from the Link metadata (institution and accounts) the client sends along.
/// </summary>
public static class PlaidRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("Plaid/Link/CreateToken", (HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) => Answers.Ok(NewLinkToken(tokens, null))));

        api.MapGet("Plaid/Link/UpdateToken", (Guid? plaidItemId, HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) =>
                plaidItemId is not null && items.ContainsKey(plaidItemId.Value)
                    ? Answers.Ok(NewLinkToken(tokens, plaidItemId))
                    : Answers.NotFound("The bank connection")));

        api.MapPost("Plaid/Item/ExchangeToken", (ExchangeTokenRequest request, HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) =>
            {
                if (string.IsNullOrWhiteSpace(request?.PublicToken))
                    return Answers.BadRequest("The public token is missing");
                var item = new PlaidItemModel { Id = Guid.NewGuid() };
                Fill(item, request.Metadata, items.Values);
                items[item.Id.Value] = item;
                return Answers.Ok(item);
            }));

        api.MapPost("Plaid/Item/ExchangeUpdateToken", (UpdateExchangeTokenRequest request, HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) =>
            {
                if (string.IsNullOrWhiteSpace(request?.PublicToken))
                    return Answers.BadRequest("The public token is missing");
                if (!items.TryGetValue(request.PlaidItemId, out var item))
                    return Answers.NotFound("The bank connection");
                Fill(item, request.Metadata, items.Values.Where(other => other != item));
                return Answers.Ok(item);
            }));

        api.MapGet("Plaid/GetAll", (HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) => Answers.Ok(items.Values.ToList())));

        api.MapGet("Plaid/Get", (Guid? plaidItemId, HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) =>
                plaidItemId is not null && items.TryGetValue(plaidItemId.Value, out var item)
                    ? Answers.Ok(item)
                    : Answers.NotFound("The bank connection")));

        api.MapPost("Plaid/Update", (PlaidItemModel request, HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) =>
            {
                if (request?.Id is null || !items.ContainsKey(request.Id.Value))
                    return Answers.NotFound("The bank connection");
                foreach (var account in request.PlaidAccounts ?? [])
                    account.PlaidItemId = request.Id;
                items[request.Id.Value] = request;
                return Answers.Ok(request);
            }));

        api.MapDelete("Plaid/Delete", (Guid? plaidItemId, HttpContext context, PortalStore store) =>
            WithItems(context, store, (tokens, items) =>
                plaidItemId is not null && items.Remove(plaidItemId.Value)
                    ? Answers.Ok()
                    : Answers.NotFound("The bank connection")));
    }

    private static CreateTokenResponse NewLinkToken(Dictionary<string, Guid?> tokens, Guid? plaidItemId)
    {
        var token = $"link-stand-in-{TokenIssuer.Base64Url(RandomNumberGenerator.GetBytes(18))}";
        tokens[token] = plaidItemId;
        return new CreateTokenResponse { LinkToken = token };
    }

    /// <summary>
    /// Sets the item's institution and accounts from Link's metadata. The business's first account
    /// becomes the account it is billed from, while no other item holds one.
    /// </summary>
    private static void Fill(PlaidItemModel item, LinkMetadata? metadata, IEnumerable<PlaidItemModel> otherItems)
    {
        if (metadata is null) return;
        item.InstitutionName = metadata.Institution?.Name ?? item.InstitutionName;
        if (metadata.Accounts is not { Count: > 0 }) return;
        item.PlaidAccounts = metadata.Accounts
            .Select(account => new PlaidAccountModel
            {
                PlaidItemId = item.Id,
                AccountName = string.IsNullOrWhiteSpace(account.Mask) ? account.Name : $"{account.Name} ••••{account.Mask}",
                AccountActive = true,
                IsBillingAccount = account == metadata.Accounts[0] && !otherItems.Any(other => other.PlaidAccounts.Any(a => a.IsBillingAccount)),
            })
            .ToList();
    }

    /// <summary>Runs the answer with the signed-in user's business's link tokens and items.</summary>
    private static IResult WithItems(HttpContext context, PortalStore store, Func<Dictionary<string, Guid?>, Dictionary<Guid, PlaidItemModel>, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
        {
            var key = me.Profile.BusinessPId ?? Guid.Empty;
            if (!store.PlaidItems.TryGetValue(key, out var items))
                store.PlaidItems[key] = items = new Dictionary<Guid, PlaidItemModel>();
            if (!store.PlaidLinkTokens.TryGetValue(key, out var tokens))
                store.PlaidLinkTokens[key] = tokens = new Dictionary<string, Guid?>();
            return answer(tokens, items);
        }
    }
}
