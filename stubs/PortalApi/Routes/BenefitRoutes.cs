// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json.Nodes;

namespace PortalApi.Routes;

/// <summary>
/// Stand-in for the payroll provider's (Check's) company benefits, employee benefits and post-tax
/// deductions, as 003's CompanyBenefitService, EmployeeBenefitService and EmployeeDeductionService call
/// them. These records are the provider's: the client names them by their provider id ("id", sent back
/// as benefitId / deductionId) and an employee's by the employee's provider id ("employee"), so they are
/// kept by that id, given one on Add as the provider would. They live in the business's
/// CompanyBenefit, EmployeeBenefit and EmployeeDeduction collections, which PayrollEngineRoutes reads
/// when it computes a payroll.
/// </summary>
public static class BenefitRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        foreach (var (controller, prefix, idName) in new[] { ("CompanyBenefit", "cben", "benefitId"), ("EmployeeBenefit", "ben", "benefitId"), ("EmployeeDeduction", "ded", "deductionId") })
        {
            api.MapPost($"{controller}/Add", (JsonObject record, HttpContext context, PortalStore store) =>
                WithRecords(context, store, controller, (business, records) =>
                {
                    var id = $"{prefix}_{Guid.NewGuid():N}"[..24];
                    record["id"] = id;
                    records[id] = record;
                    return Answers.Ok(record);
                }));
            api.MapGet($"{controller}/Get", (HttpContext context, PortalStore store) =>
                WithRecords(context, store, controller, (business, records) =>
                    records.TryGetValue(context.Request.Query[idName].ToString(), out var record) ? Answers.Ok(record) : Answers.NotFound(controller)));
            api.MapGet($"{controller}/GetAll", (HttpContext context, PortalStore store) =>
                WithRecords(context, store, controller, (business, records) => Answers.Ok(records.Values.ToList())));
            api.MapPost($"{controller}/Update", (JsonObject record, HttpContext context, PortalStore store) =>
                WithRecords(context, store, controller, (business, records) =>
                {
                    var id = record["id"]?.ToString();
                    if (id is null || !records.ContainsKey(id)) return Answers.NotFound(controller);
                    records[id] = record;
                    return Answers.Ok(record);
                }));
            api.MapDelete($"{controller}/Delete", (HttpContext context, PortalStore store) =>
                WithRecords(context, store, controller, (business, records) =>
                    records.Remove(context.Request.Query[idName].ToString()) ? Answers.Ok() : Answers.NotFound(controller)));
            if (controller == "CompanyBenefit") continue;
            // The employee is named by the portal's id; the records name it by the provider's.
            api.MapGet($"{controller}/GetAllByEmployee", (Guid? employeePId, HttpContext context, PortalStore store) =>
                WithRecords(context, store, controller, (business, records) =>
                {
                    var employee = store.Collection($"{business}/Employee").Values.FirstOrDefault(e => e["publicId"]?.ToString() == employeePId?.ToString());
                    if (employee is null) return Answers.NotFound("The employee");
                    var checkId = employee["checkEmployeeId"]?.ToString();
                    return Answers.Ok(records.Values.Where(r => r["employee"]?.ToString() == checkId).ToList());
                }));
        }
    }

    private static IResult WithRecords(HttpContext context, PortalStore store, string collection, Func<Guid, Dictionary<string, JsonObject>, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        var business = me.Profile.BusinessPId ?? Guid.Empty;
        lock (store.Gate)
            return answer(business, store.Collection($"{business}/{collection}"));
    }
}
