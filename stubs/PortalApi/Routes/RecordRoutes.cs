// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace PortalApi.Routes;

/// <summary>
/// The payroll, timekeeping and merchant controllers that the clients of 003 and 006 call, each route
/// listed below with the verb the client uses. Their bodies are kept as the JSON the client sent (the
/// shared DTOs of PRIVETEC.Shared as serialized by the client), one collection per controller and
/// business: Add stores a record under a new publicId, Get finds it by the query the client sends
/// (xxxPId is a publicId), GetAll and Query list the business's records, Update replaces one, Delete and
/// Remove drop it; Company, CheckQuestionnaire and TimekeepingSettings are one per business. A route whose answer would come from a system the stand-in has not (Check's payroll
/// engine, Elavon's card processing) answers 501 with a message saying so.
/// </summary>
public static class RecordRoutes
{
    public enum Kind { Add, Get, GetAll, Update, Delete, Single, SaveSingle, ToggleActive, SetPrimary, Link, SendLink, NotHere }

    /// <summary>By names the member a Get's one query value is matched against, where it is not the publicId.</summary>
    public record Route(string Verb, string Path, Kind Kind, string? Collection = null, string? By = null);

    private static Route R(string verb, string path, Kind kind, string? collection = null, string? by = null) =>
        new(verb, path, kind, collection ?? path[..path.IndexOf('/')], by);

    /// <summary>Every route of this kind the clients call (verb, path after /api/).</summary>
    public static readonly Route[] Routes =
    [
        // Payroll company and its setup
        R("POST", "Company/Add", Kind.SaveSingle), R("POST", "Company/Update", Kind.SaveSingle),
        R("POST", "CheckQuestionnaire/Create", Kind.SaveSingle), R("GET", "CheckQuestionnaire/Get", Kind.Single), R("POST", "CheckQuestionnaire/Update", Kind.SaveSingle),
        R("POST", "TimekeepingSettings/Add", Kind.SaveSingle), R("GET", "TimekeepingSettings/GetByBusiness", Kind.Single), R("GET", "TimekeepingSettings/Get", Kind.Single), R("POST", "TimekeepingSettings/Update", Kind.SaveSingle),

        // Workers
        R("POST", "Employee/Add", Kind.Add), R("GET", "Employee/Get", Kind.Get), R("GET", "Employee/GetByCheckId", Kind.Get, by: "checkEmployeeId"), R("POST", "Employee/GetAll", Kind.GetAll),
        R("POST", "Employee/Update", Kind.Update), R("GET", "Employee/Sync", Kind.GetAll),
        R("POST", "Contractor/Add", Kind.Add), R("GET", "Contractor/Get", Kind.Get), R("POST", "Contractor/GetAll", Kind.GetAll),
        R("POST", "Contractor/Update", Kind.Update), R("GET", "Contractor/Sync", Kind.GetAll),
        R("GET", "Contractor/GetByCheckId", Kind.Get, by: "checkContractorId"),
        R("POST", "Department/Add", Kind.Add), R("GET", "Department/Get", Kind.Get), R("GET", "Department/GetAll", Kind.GetAll), R("POST", "Department/Update", Kind.Update),
        R("POST", "Workplace/Add", Kind.Add), R("GET", "Workplace/Get", Kind.Get), R("GET", "Workplace/GetAll", Kind.GetAll), R("POST", "Workplace/Update", Kind.Update), R("GET", "Workplace/Sync", Kind.GetAll),
        R("POST", "EarningCode/Add", Kind.Add), R("GET", "EarningCode/Get", Kind.Get), R("GET", "EarningCode/GetAll", Kind.GetAll),
        R("POST", "PaySchedule/Add", Kind.Add), R("GET", "PaySchedule/Get", Kind.Get), R("GET", "PaySchedule/GetAll", Kind.GetAll),
        R("POST", "PaySchedule/Update", Kind.Update),
        R("POST", "PaySchedule/UpdateActiveStatus", Kind.ToggleActive), R("GET", "PaySchedule/UpdateActiveStatus", Kind.ToggleActive),

        // Benefits and deductions: BenefitRoutes

        // Payrolls and their items: PayrollRoutes, PayrollEngineRoutes and PaperCheckRoutes serve them

        // Onboarding and integration links open the payroll provider's components (a stand-in in the browser)
        R("GET", "Onboard/GetCompanyOnboardLink", Kind.Link), R("GET", "Onboard/GetBankAccountSetupLink", Kind.Link),
        R("GET", "Onboard/GetCompanyBankAccountSetupLink", Kind.Link), R("GET", "Onboard/GetFilingAuthorizationLink", Kind.Link),
        R("GET", "Onboard/GetCompanyFilingAuthorizationLink", Kind.Link), R("GET", "Onboard/GetCompanyTaxSetupLink", Kind.Link),
        R("GET", "Onboard/GetCompanyEmployeeSetupLink", Kind.Link), R("GET", "Onboard/GetCompanyAccountingIntegrationLink", Kind.Link),
        R("GET", "Onboard/GetEmployeeOnboardLink", Kind.Link), R("GET", "Onboard/GetContractorOnboardLink", Kind.Link),
        R("GET", "BenefitsProvider/GetComponentLink", Kind.Link), R("GET", "RetirementPlans/GetIntegrationLink", Kind.Link),
        R("GET", "WorkersComp/GetIntegrationLink", Kind.Link),
        R("GET", "Onboard/SendEmployeeOnboardLink", Kind.SendLink, "Employee"), R("GET", "Onboard/SendContractorOnboardLink", Kind.SendLink, "Contractor"),

        // Timekeeping
        R("POST", "EmployeeTimecard/Add", Kind.Add), R("GET", "EmployeeTimecard/Get", Kind.Get),
        // EmployeeTimesheet/Get and GetAll: TimekeepingRoutes works them out of the approved timecards

        // Merchant services
        R("POST", "Contact/Create", Kind.Add), R("GET", "Contact/Get", Kind.Get), R("GET", "Contact/GetAll", Kind.GetAll),
        R("POST", "Contact/Update", Kind.Update), R("DELETE", "Contact/Delete", Kind.Delete),
        R("POST", "MerchantApplication/Create", Kind.Add), R("GET", "MerchantApplication/Get", Kind.Get), R("GET", "MerchantApplication/GetAll", Kind.GetAll),
        R("POST", "MerchantApplication/Update", Kind.Update), R("DELETE", "MerchantApplication/Delete", Kind.Delete),
        R("POST", "Merchant/Query", Kind.GetAll), R("GET", "MerchantTerminal/Get", Kind.Get), R("POST", "MerchantTerminal/Query", Kind.GetAll),
        R("GET", "MerchantPricing/GetAll", Kind.GetAll),
        R("GET", "Batch/Get", Kind.Get), R("POST", "Batch/GetAll", Kind.GetAll),
        R("POST", "Contact/UpdatePrimaryEmail", Kind.NotHere), R("POST", "Contact/UpdatePrimaryPhone", Kind.NotHere), R("POST", "Contact/UpdatePrimaryAddress", Kind.NotHere),

        // Employee portal accounts live in another portal: WorkerRoutes

        // Users of corporations and partners
        R("POST", "CorporationUser/Add", Kind.Add), R("GET", "CorporationUser/Get", Kind.Get), R("GET", "CorporationUser/GetAll", Kind.GetAll),
        R("POST", "CorporationUser/Update", Kind.Update), R("GET", "CorporationUser/Delete", Kind.Delete),
        R("POST", "PartnerUser/Add", Kind.Add), R("GET", "PartnerUser/Get", Kind.Get), R("GET", "PartnerUser/GetAll", Kind.GetAll),
        R("POST", "PartnerUser/Update", Kind.Update), R("GET", "PartnerUser/Delete", Kind.Delete),
    ];

    public static void Map(RouteGroupBuilder api)
    {
        foreach (var route in Routes)
            api.MapMethods(route.Path, [route.Verb], (HttpContext context, PortalStore store) => Answer(route, context, store));
    }

    /// <summary>
    /// The employee time-clock code routes of 006's IEmployeeService.Endpoints.CODE: PATCH gives the
    /// employee a new six-digit code, GET finds the employee by it.
    /// </summary>
    public static void MapEmployeeCodes(WebApplication app)
    {
        app.MapPatch("/api/{businessId:guid}/payroll/employees/{employeeId:guid}/code", (Guid businessId, Guid employeeId, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            if (me.Profile.BusinessPId != businessId) return Answers.Forbidden();
            lock (store.Gate)
            {
                var employees = store.Collection($"{businessId}/Employee");
                if (!employees.TryGetValue(employeeId.ToString(), out var employee)) return Answers.NotFound("The employee");
                var taken = employees.Values.Select(e => e["code"]?.ToString()).ToHashSet();
                string code;
                do code = System.Security.Cryptography.RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
                while (taken.Contains(code));
                employee["code"] = code;
                return Answers.Ok(code);
            }
        });

        app.MapGet("/api/{businessId:guid}/payroll/employees/{code}", (Guid businessId, string code, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            if (me.Profile.BusinessPId != businessId) return Answers.Forbidden();
            lock (store.Gate)
                return store.Collection($"{businessId}/Employee").Values.FirstOrDefault(e => e["code"]?.ToString() == code) is { } employee
                    ? Answers.Ok(employee)
                    : Answers.NotFound("An employee with this code");
        });
    }

    private static async Task<IResult> Answer(Route route, HttpContext context, PortalStore store)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        var businessId = me.Profile.BusinessPId?.ToString() ?? string.Empty;

        JsonNode? body = null;
        var text = await new StreamReader(context.Request.Body).ReadToEndAsync();
        if (!string.IsNullOrWhiteSpace(text))
        {
            try { body = JsonNode.Parse(text); }
            catch (JsonException) { return Answers.BadRequest("The body is not JSON"); }
        }
        var query = context.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString(), StringComparer.OrdinalIgnoreCase);

        lock (store.Gate)
        {
            var records = store.Collection($"{businessId}/{route.Collection}");
            switch (route.Kind)
            {
                case Kind.Add:
                {
                    if (body is JsonArray many)
                        return Answers.Ok(many.OfType<JsonObject>().Select(item => WorkerRoutes.WithDetails(store, businessId, route.Collection, Insert(records, item, businessId, route.Collection))).ToList());
                    if (body is not JsonObject item) return Answers.BadRequest("The request has no body");
                    return Answers.Ok(WorkerRoutes.WithDetails(store, businessId, route.Collection, Insert(records, item, businessId, route.Collection)));
                }
                case Kind.Get:
                {
                    var found = route.By is null
                        ? Find(records, query, body)
                        : records.Values.FirstOrDefault(r => query.Values.FirstOrDefault() is { } value && r[route.By]?.ToString() == value);
                    return found is null ? Answers.NotFound(route.Collection!) : Answers.Ok(WorkerRoutes.WithDetails(store, businessId, route.Collection, found));
                }
                case Kind.GetAll:
                    return Answers.Ok(records.Values.Where(r => Matches(r, query)).Select(r => WorkerRoutes.WithDetails(store, businessId, route.Collection, r)).ToList());
                case Kind.Update:
                {
                    var items = body is JsonArray array ? array.OfType<JsonObject>().ToList() : body is JsonObject one ? [one] : [];
                    if (items.Count == 0) return Answers.BadRequest("The request has no body");
                    foreach (var item in items)
                    {
                        var id = Id(item);
                        if (id is null || !records.ContainsKey(id)) return Answers.NotFound(route.Collection!);
                        item["businessPId"] ??= businessId;
                        records[id] = WorkerRoutes.WithDetails(store, businessId, route.Collection, item);
                    }
                    return body is JsonArray ? Answers.Ok(items) : Answers.Ok(items[0]);
                }
                case Kind.Delete:
                {
                    var found = Find(records, query, body);
                    if (found is null) return Answers.NotFound(route.Collection!);
                    records.Remove(Id(found)!);
                    return Answers.Ok();
                }
                // A business that has none yet (a new one has no payroll company) gets an empty answer,
                // which the client's stores keep as "none".
                case Kind.Single:
                    return Answers.Ok(records.Values.FirstOrDefault());
                case Kind.SaveSingle:
                {
                    // Company/Add is sent 004's CreateCompanyRequest {businessPId, company}: the company it carries is kept.
                    if (route.Path == "Company/Add") body = (body as JsonObject)?["company"]?.DeepClone();
                    if (body is not JsonObject item) return Answers.BadRequest("The request has no body");
                    var existing = records.Values.FirstOrDefault();
                    item["publicId"] = existing is null ? Guid.NewGuid().ToString() : Id(existing);
                    item["businessPId"] ??= businessId;
                    if (route.Collection == "Company" && item["id"] is null && existing?["id"] is { } companyId)
                        item["id"] = companyId.ToString();
                    GiveProviderId(route.Collection, item);
                    records.Clear();
                    records[Id(item)!] = item;
                    // The business and its users carry the payroll company's id once there is one.
                    if (route.Collection == "Company" && me.Profile.BusinessPId is { } ownId && store.Businesses.TryGetValue(ownId, out var business))
                    {
                        business.CheckCompanyId = item["id"]!.ToString();
                        foreach (var user in store.Users.Values.Where(u => u.Profile.BusinessPId == ownId))
                            user.Profile.CheckCompanyId = business.CheckCompanyId;
                    }
                    return Answers.Ok(item);
                }
                case Kind.ToggleActive:
                {
                    var found = Find(records, query, body);
                    if (found is null) return Answers.NotFound(route.Collection!);
                    found["active"] = !(found["active"]?.GetValue<bool>() ?? false);
                    return Answers.Ok(found);
                }
                // The named record becomes the primary one among the records of the same parent (the
                // body's other id, such as customerPId), which are answered.
                case Kind.SetPrimary:
                {
                    var found = Find(records, query, body);
                    if (found is null || body is not JsonObject ids) return Answers.NotFound(route.Collection!);
                    var parent = ids.FirstOrDefault(p => p.Value is JsonValue v && v.ToString() != Id(found));
                    var siblings = records.Values
                        .Where(r => parent.Key is null || string.Equals(r[parent.Key]?.ToString(), parent.Value?.ToString(), StringComparison.OrdinalIgnoreCase))
                        .ToList();
                    foreach (var sibling in siblings)
                        sibling["isPrimary"] = sibling == found;
                    return Answers.Ok(siblings);
                }
                case Kind.Link:
                {
                    // The link names the worker or business it is for (the signer title the client may send is not one).
                    var subject = query.Values.FirstOrDefault(v => Guid.TryParse(v, out _)) ?? businessId;
                    return Answers.Ok(new { url = ComponentUrl(context, route, subject) });
                }
                case Kind.SendLink:
                {
                    var worker = Find(records, query, body);
                    if (worker is null) return Answers.NotFound(route.Collection!);
                    var email = worker["email"]?.ToString();
                    if (string.IsNullOrWhiteSpace(email)) return Answers.BadRequest($"The {route.Collection!.ToLowerInvariant()} has no email");
                    context.RequestServices.GetRequiredService<Outbox>().Send(email, "Complete your onboarding", ComponentUrl(context, route, Id(worker)!));
                    return Answers.Ok();
                }
                default:
                    return Answers.Fail(System.Net.HttpStatusCode.NotImplemented,
                        $"{route.Path} needs a service the API stand-in does not have (payroll provider or card processor)");
            }
        }
    }

    /// <summary>Where the payroll provider's component would be; the stand-in serves a page there.</summary>
    private static string ComponentUrl(HttpContext context, Route route, string subject) =>
        $"{context.Request.Scheme}://{context.Request.Host}/stand-in/component/{route.Path}/{Uri.EscapeDataString(subject)}";

    /// <summary>
    /// Records that the payroll provider would also hold carry its id too (as Check's ids look); the
    /// stand-in gives one where the client sent none.
    /// </summary>
    private static readonly Dictionary<string, (string Member, string Prefix)> ProviderIds = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Company"] = ("id", "com"),
        ["Employee"] = ("checkEmployeeId", "emp"),
        ["Contractor"] = ("checkContractorId", "ctr"),
        ["Workplace"] = ("checkWorkplaceId", "wrk"),
        ["PaySchedule"] = ("checkPayScheduleId", "sch"),
        ["EarningCode"] = ("checkEarningCodeId", "erc"),
    };

    private static void GiveProviderId(string? collection, JsonObject item)
    {
        if (collection is not null && ProviderIds.TryGetValue(collection, out var provider) && string.IsNullOrWhiteSpace(item[provider.Member]?.ToString()))
            item[provider.Member] = $"{provider.Prefix}_{Guid.NewGuid():N}"[..24];
    }

    private static JsonObject Insert(Dictionary<string, JsonObject> records, JsonObject item, string businessId, string? collection)
    {
        var id = Guid.NewGuid().ToString();
        GiveProviderId(collection, item);
        item["publicId"] = id;
        item["businessPId"] ??= businessId;
        item["dateCreatedUTC"] ??= DateTime.UtcNow;
        records[id] = item;
        return item;
    }

    private static string? Id(JsonObject item) =>
        item.FirstOrDefault(p => string.Equals(p.Key, "publicId", StringComparison.OrdinalIgnoreCase)).Value?.ToString();

    /// <summary>
    /// The record the query names (xxxPId or a member's own name), or the one whose publicId the body
    /// holds (a bare id or an object with publicId).
    /// </summary>
    private static JsonObject? Find(Dictionary<string, JsonObject> records, Dictionary<string, string> query, JsonNode? body)
    {
        if (query.Count > 0)
            return records.Values.FirstOrDefault(r => Matches(r, query, byId: true));
        var id = body switch
        {
            JsonValue value => value.ToString(),
            JsonObject item => Id(item) ?? item.Select(p => p.Value).OfType<JsonValue>().Select(v => v.ToString()).FirstOrDefault(records.ContainsKey),
            _ => null,
        };
        return id is not null && records.TryGetValue(id, out var found) ? found : null;
    }

    /// <summary>
    /// A record matches when each query value equals the member of that name; an xxxPId or xxxId that
    /// the record has no member for is read as its publicId when byId is set, and is not a filter
    /// otherwise (businessPId and the like name the business, which the token already gives).
    /// </summary>
    private static bool Matches(JsonObject record, Dictionary<string, string> query, bool byId = false)
    {
        foreach (var (key, value) in query)
        {
            if (string.IsNullOrWhiteSpace(value)) continue;
            var member = record.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));
            if (member.Key is not null)
            {
                if (!string.Equals(member.Value?.ToString(), value, StringComparison.OrdinalIgnoreCase)) return false;
            }
            else if (byId && (key.EndsWith("PId", StringComparison.OrdinalIgnoreCase) || key.EndsWith("Id", StringComparison.OrdinalIgnoreCase)))
            {
                if (!string.Equals(Id(record), value, StringComparison.OrdinalIgnoreCase)) return false;
            }
        }
        return true;
    }
}
