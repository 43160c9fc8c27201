// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Text.Json.Nodes;
using NodaTime;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;

namespace PortalApi.Routes;

/// <summary>
/// Stand-in for the timekeeping routes that do more than keep a record (RecordRoutes keeps the rest):
/// TimecardApproval/ApproveEmployeeTimecards sets the named pending timecards of the business to
/// approved and answers them, and EmployeeTimecard/GetAll lists the business's timecards that match
/// the request's employee, workplace and period (clock-in within the period's days). A break, a
/// timecard change and a break change are kept on their timecard (its timecardBreaks, timecardChanges
/// and the break's timecardBreakChanges, with the original values beside the new ones), the new values
/// take effect, and the timecard is answered, as the client expects. Each timecard answered carries its
/// employee and workplace, as the screens read them. All in memory.
/// </summary>
public static class TimekeepingRoutes
{
    // TimecardStatus of PRIVETEC.Shared, as the client serializes it (a number).
    private const int Pending = 1, Approved = 2;

    public static void Map(RouteGroupBuilder api)
    {
        api.MapPost("TimecardApproval/ApproveEmployeeTimecards", (JsonObject request, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            var ids = (request["timecardIds"] as JsonArray ?? []).Select(id => id?.ToString()).OfType<string>().ToHashSet(StringComparer.OrdinalIgnoreCase);
            lock (store.Gate)
            {
                var approved = store.Collection($"{me.Profile.BusinessPId}/EmployeeTimecard").Values
                    .Where(t => ids.Contains(t["publicId"]?.ToString() ?? "") && t["status"]?.GetValue<int>() == Pending)
                    .ToList();
                foreach (var timecard in approved)
                    timecard["status"] = Approved;
                return Answers.Ok(approved.Select(t => Joined(store, me.Profile.BusinessPId, t)).ToList());
            }
        });

        api.MapPost("EmployeeTimecard/GetAll", (JsonObject request, HttpContext context, PortalStore store) =>
        {
            var me = SignedInUser.Of(context);
            if (me is null) return Answers.Unauthorized();
            var start = request["periodStart"]?.GetValue<DateTimeOffset>();
            var end = request["periodEnd"]?.GetValue<DateTimeOffset>().AddDays(1);
            bool Same(JsonObject timecard, string member) =>
                request[member] is null || string.Equals(timecard[member]?.ToString(), request[member]!.ToString(), StringComparison.OrdinalIgnoreCase);
            lock (store.Gate)
                return Answers.Ok(store.Collection($"{me.Profile.BusinessPId}/EmployeeTimecard").Values
                    .Where(t => Same(t, "employeePId") && Same(t, "workplacePId"))
                    .Where(t => t["clockIn"]?.GetValue<DateTimeOffset>() is not { } clockIn || ((start is null || clockIn >= start) && (end is null || clockIn < end)))
                    .Select(t => Joined(store, me.Profile.BusinessPId, t))
                    .ToList());
        });
        api.MapPost("EmployeeTimecardBreak/Add", (JsonObject timecardBreak, HttpContext context, PortalStore store) =>
            WithTimecard(context, store, timecardBreak["timecardPId"]?.ToString(), timecard =>
            {
                timecardBreak["publicId"] = Guid.NewGuid().ToString();
                timecardBreak["timecardBreakChanges"] ??= new JsonArray();
                Array(timecard, "timecardBreaks").Add(timecardBreak);
            }));

        api.MapPost("EmployeeTimecard/AddChange", (JsonObject request, HttpContext context, PortalStore store) =>
            WithTimecard(context, store, request["timecardPId"]?.ToString(), timecard =>
            {
                var change = Change(request, timecard["publicId"]!.ToString(), "timecardPId");
                foreach (var (member, original) in new[] { ("workplacePId", "originalWorkplacePId"), ("status", "originalStatus"), ("clockIn", "originalClockIn"), ("clockOut", "originalClockOut") })
                {
                    change[original] = timecard[member]?.DeepClone();
                    timecard[member] = request["new" + char.ToUpperInvariant(member[0]) + member[1..]]?.DeepClone();
                }
                Array(timecard, "timecardChanges").Add(change);
            }));

        api.MapPost("EmployeeTimecardBreak/AddChange", (JsonObject request, HttpContext context, PortalStore store) =>
        {
            var breakId = request["timecardBreakPId"]?.ToString();
            string? timecardId;
            var me = SignedInUser.Of(context);
            lock (store.Gate)
                timecardId = store.Collection($"{me?.Profile.BusinessPId}/EmployeeTimecard").Values
                    .FirstOrDefault(t => Array(t, "timecardBreaks").OfType<JsonObject>().Any(b => b["publicId"]?.ToString() == breakId))?["publicId"]?.ToString();
            return WithTimecard(context, store, timecardId, timecard =>
            {
                var timecardBreak = Array(timecard, "timecardBreaks").OfType<JsonObject>().First(b => b["publicId"]?.ToString() == breakId);
                var change = Change(request, breakId!, "timecardBreakPId");
                foreach (var (member, original) in new[] { ("type", "originalType"), ("acceptedStatus", "originalAcceptedStatus"), ("breakStart", "originalBreakStart"), ("breakEnd", "originalBreakEnd") })
                {
                    change[original] = timecardBreak[member]?.DeepClone();
                    timecardBreak[member] = request["new" + char.ToUpperInvariant(member[0]) + member[1..]]?.DeepClone();
                }
                Array(timecardBreak, "timecardBreakChanges").Add(change);
            });
        });

        api.MapGet("EmployeeTimesheet/Get", (Guid? employeePId, Guid? payrollPId, bool? adjustPeriodStart, HttpContext context, PortalStore store) =>
            Timesheets(context, store, payrollPId, adjustPeriodStart ?? true, employeePId, sheets =>
                sheets.Count == 0 ? Answers.NotFound("The employee") : Answers.Ok(sheets[0])));
        api.MapGet("EmployeeTimesheet/GetAll", (Guid? payrollPId, bool? adjustPeriodStart, HttpContext context, PortalStore store) =>
            Timesheets(context, store, payrollPId, adjustPeriodStart ?? true, null, Answers.Ok));
    }

    /// <summary>
    /// The timesheets of the payroll's period, one for the named employee or for each employee with
    /// approved timecards in it: the approved timecards clocked in (in their workplace's time zone)
    /// from the period's start, moved back to the work week's first day of the timekeeping settings
    /// when adjustPeriodStart, to its end. 004's EmployeeTimesheetModel works out their hours
    /// (unpaid breaks off, regular and overtime by the settings), as the client reads them.
    /// </summary>
    private static IResult Timesheets(HttpContext context, PortalStore store, Guid? payrollPId, bool adjustPeriodStart, Guid? employeePId, Func<List<EmployeeTimesheetModel>, IResult> answer) =>
        PayrollRoutes.WithPayrolls(context, store, (me, payrolls) =>
        {
            if (payrolls.Values.FirstOrDefault(p => p.Dto.PublicId == payrollPId)?.Dto is not { } payroll) return Answers.NotFound("The payroll");
            var business = payroll.BusinessPId;
            var settings = PayrollRoutes.Records<TimekeepingSettingsDto>(store, business, "TimekeepingSettings").FirstOrDefault() ?? new TimekeepingSettingsDto(business);
            var start = payroll.PeriodStart.ToDateTime(TimeOnly.MinValue);
            var end = payroll.PeriodEnd.ToDateTime(TimeOnly.MinValue);
            DateTime? adjusted = adjustPeriodStart ? start.AddDays(-(((int)start.DayOfWeek - (int)settings.DefaultWeekStart + 7) % 7)) : null;
            foreach (var timecard in store.Collection($"{business}/EmployeeTimecard").Values)
                Joined(store, business, timecard);
            var timecards = PayrollRoutes.Records<EmployeeTimecardDto>(store, business, "EmployeeTimecard")
                .Where(t => t.Status == TimecardStatus.Approved && t.ClockIn is not null && t.ClockOut is not null && t.Workplace is not null)
                .Where(t => Instant.FromDateTimeOffset(t.ClockIn!.Value).InZone(t.Workplace!.Settings.DateTimeZone).Date is var day
                    && day >= LocalDate.FromDateTime(adjusted ?? start) && day <= LocalDate.FromDateTime(end))
                .ToList();
            return answer(PayrollRoutes.Records<EmployeeDto>(store, business, "Employee")
                .Where(e => employeePId is null ? timecards.Any(t => t.EmployeePId == e.PublicId) : e.PublicId == employeePId)
                .Select(e =>
                {
                    var sheet = new EmployeeTimesheetModel(e, timecards.Where(t => t.EmployeePId == e.PublicId).ToList(), settings)
                        { PeriodStart = start, PeriodEnd = end, AdjustedPeriodStart = adjusted };
                    sheet.CalculateEarningsHours();
                    return sheet;
                })
                .ToList());
        });

    /// <summary>Runs the change on the signed-in business's timecard and answers the timecard.</summary>
    private static IResult WithTimecard(HttpContext context, PortalStore store, string? timecardId, Action<JsonObject> change)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
        {
            if (timecardId is null || !store.Collection($"{me.Profile.BusinessPId}/EmployeeTimecard").TryGetValue(timecardId, out var timecard))
                return Answers.NotFound("The timecard");
            change(timecard);
            return Answers.Ok(Joined(store, me.Profile.BusinessPId, timecard));
        }
    }

    /// <summary>The timecard with its employee and workplace as the business holds them now.</summary>
    private static JsonObject Joined(PortalStore store, Guid? businessId, JsonObject timecard)
    {
        foreach (var (member, collection) in new[] { ("employee", "Employee"), ("workplace", "Workplace") })
            timecard[member] = timecard[member + "PId"]?.ToString() is { } id && store.Collection($"{businessId}/{collection}").TryGetValue(id, out var record)
                ? record.DeepClone()
                : null;
        return timecard;
    }

    private static JsonArray Array(JsonObject owner, string member) =>
        owner[member] as JsonArray ?? (JsonArray)(owner[member] = new JsonArray());

    /// <summary>The change record: the request's new values and reason, without the timecard it carries.</summary>
    private static JsonObject Change(JsonObject request, string ownerId, string ownerMember)
    {
        var change = new JsonObject { ["publicId"] = Guid.NewGuid().ToString(), [ownerMember] = ownerId, ["modifiedDateUtc"] = DateTime.UtcNow };
        foreach (var (key, value) in request)
            if (key is not ("timecard" or "validator") && !change.ContainsKey(key))
                change[key] = value?.DeepClone();
        return change;
    }
}
