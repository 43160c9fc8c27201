// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll.General;

namespace PortalApi.Routes;

/// <summary>
/// Stand-in for the payroll provider's documents, as 003's DocumentService calls the Document
/// controller. The provider files tax forms and keeps the company's signed authorizations; the
/// stand-in files nothing. It lists, from what it holds, the documents such a provider would have:
/// the company's reporting-agent authorization once there is a payroll company, a quarterly Form 941
/// for each quarter with approved payrolls, a W-2 for each employee and a 1099-NEC for each
/// contractor paid in a year. Each listed document is kept (so its id stays the same) and its PDF is a
/// plain one-page file naming it and the amounts it rests on. The CSVs (employee and contractor
/// journals, W-2 preview, W-4 exempt status) are computed from the employees, contractors and payrolls
/// held. Amounts are the gross pay the payroll items give (hours x rate plus amounts, and
/// reimbursements); taxes need the provider's tax engine and are not computed, so no withholding is
/// shown. Payrolls count once approved (any status but draft).
/// </summary>
public static class DocumentRoutes
{
    private const string Documents = "Document";

    public static void Map(RouteGroupBuilder api)
    {
        api.MapGet("Document/CompanyAuthorizationDocuments", (string? year, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(Listed<CheckCompanyAuthorizationDocument>(store, business, CheckDocumentCategory.CompanyAuthorizationDocument)
                .Where(d => Number(year) is not { } forYear || d.Year == forYear).ToList())));

        api.MapGet("Document/CompanyTaxDocuments", (string? year, string? quarter, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(Listed<CheckCompanyTaxDocument>(store, business, CheckDocumentCategory.CompanyTaxDocument)
                .Where(d => (Number(year) is not { } forYear || d.Year == forYear) && (!Enum.TryParse<Quarter>(quarter, true, out var inQuarter) || d.Quarter == inQuarter)).ToList())));

        api.MapGet("Document/EmployeeTaxDocuments", (string? employeePId, string? year, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(Listed<CheckEmployeeTaxDocument>(store, business, CheckDocumentCategory.EmployeeTaxDocument)
                .Where(d => (!Guid.TryParse(employeePId, out var employee) || d.EmployeeDetails?.PublicId == employee) && (Number(year) is not { } forYear || d.Year == forYear)).ToList())));

        api.MapGet("Document/ContractorTaxDocuments", (string? contractorPId, string? year, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Answers.Ok(Listed<CheckContractorTaxDocument>(store, business, CheckDocumentCategory.ContractorTaxDocument)
                .Where(d => (!Guid.TryParse(contractorPId, out var contractor) || d.ContractorDetails?.PublicId == contractor) && (Number(year) is not { } forYear || d.Year == forYear)).ToList())));

        foreach (var action in new[] { "CompanyAuthorizationDocumentPdf", "CompanyTaxDocumentPdf", "EmployeeTaxDocumentPdf", "ContractorTaxDocumentPdf" })
            api.MapGet($"Document/{action}", (string? documentId, HttpContext context, PortalStore store) =>
                WithBusiness(context, store, business =>
                {
                    Refresh(store, business);
                    return documentId is not null && store.Collection($"{business}/{Documents}").TryGetValue(documentId, out var document)
                        ? Answers.Ok(new FileData(Pdf(document["lines"]!.AsArray().Select(line => line!.ToString()).ToList())))
                        : Answers.NotFound("The document");
                }));

        api.MapPost("Document/EmployeeJournalCsv", (CheckJournalRequest? request, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Csv(
                ["payroll", "payday", "period_start", "period_end", "employee", "employee_name", "gross_earnings", "reimbursements", "gross_pay"],
                Journal(store, business, request).SelectMany(p => p.Dto.EmployeeItems.Select(item => Paid(item)).Select(item => new object?[]
                {
                    p.Check.Id, Day(p.Check.Payday), Day(p.Check.PeriodStart), Day(p.Check.PeriodEnd),
                    item.Employee?.CheckEmployeeId, item.Employee?.Name, item.GrossEarnings, item.GrossReimbursements, item.GrossPay,
                })))));

        api.MapPost("Document/ContractorJournalCsv", (CheckJournalRequest? request, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business => Csv(
                ["payroll", "payday", "period_start", "period_end", "contractor", "contractor_name", "business_name", "amount", "reimbursement_amount", "net_pay"],
                Journal(store, business, request).SelectMany(p => p.Dto.ContractorItems.Select(item => new object?[]
                {
                    p.Check.Id, Day(p.Check.Payday), Day(p.Check.PeriodStart), Day(p.Check.PeriodEnd),
                    item.Contractor?.CheckContractorId, item.Contractor?.Name, item.Contractor?.BusinessName, item.GrossPay, item.Reimbursement ?? 0, item.NetPay,
                })))));

        // Box 1 (wages) of each employee's W-2 for the year, from the approved payrolls paid in it.
        api.MapGet("Document/W2PreviewCsv", (string? year, bool? includeIds, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business =>
            {
                var forYear = Number(year) ?? DateTime.UtcNow.Year;
                var wages = EmployeeWages(store, business, forYear);
                string[] header = ["year", "employee_name", "email", "wages_tips_other_compensation"];
                return Csv(includeIds != false ? ["employee", .. header] : header,
                    Records<EmployeeDto>(store, business, "Employee").Where(e => wages.ContainsKey(e.CheckEmployeeId ?? "")).Select(e =>
                    {
                        object?[] row = [forYear, e.FullName, e.Email, wages[e.CheckEmployeeId!]];
                        return includeIds != false ? [e.CheckEmployeeId, .. row] : row;
                    }));
            }));

        // The W-4 elections are made in the provider's onboarding, which the stand-in has not: none is
        // held, so each employee on the books that year reads as not exempt.
        api.MapGet("Document/W4ExemptStatusCsv", (string? year, HttpContext context, PortalStore store) =>
            WithBusiness(context, store, business =>
            {
                var forYear = Number(year) ?? DateTime.UtcNow.Year;
                return Csv(["year", "employee", "employee_name", "email", "w4_exempt"],
                    Records<EmployeeDto>(store, business, "Employee")
                        .Where(e => (e.StartDate?.Year ?? forYear) <= forYear && (e.TerminationDate?.Year ?? forYear) >= forYear)
                        .Select(e => new object?[] { forYear, e.CheckEmployeeId, e.FullName, e.Email, false }));
            }));
    }

    /// <summary>The approved payrolls a journal covers: those named, or those paid between Start and End.</summary>
    private static IEnumerable<PayrollRecord> Journal(PortalStore store, Guid business, CheckJournalRequest? request) =>
        Approved(store, business)
            .Where(p => request?.PayrollIds is not { Count: > 0 } ids || ids.Contains(p.Check.Id!))
            .Where(p => (request?.Start is null || p.Check.Payday >= request.Start) && (request?.End is null || p.Check.Payday <= request.End))
            .OrderBy(p => p.Check.Payday);

    private static IEnumerable<PayrollRecord> Approved(PortalStore store, Guid business) =>
        store.Payrolls.TryGetValue(business, out var payrolls) ? payrolls.Values.Where(p => p.Check.Status != CheckPayrollStatus.Draft) : [];

    /// <summary>The payments carry the item's frequency, which their gross pay reads (as the client sets it).</summary>
    private static PayrollEmployeeItemDto Paid(PayrollEmployeeItemDto item)
    {
        item.UpdatePassthroughValues();
        return item;
    }

    private static Dictionary<string, decimal> EmployeeWages(PortalStore store, Guid business, int year) =>
        Approved(store, business).Where(p => p.Check.Payday?.Year == year)
            .SelectMany(p => p.Dto.EmployeeItems).Where(i => i.Employee?.CheckEmployeeId is not null)
            .GroupBy(i => i.Employee!.CheckEmployeeId!).ToDictionary(g => g.Key, g => g.Sum(i => Paid(i).GrossEarnings));

    private static Dictionary<string, decimal> ContractorPay(PortalStore store, Guid business, int year) =>
        Approved(store, business).Where(p => p.Check.Payday?.Year == year)
            .SelectMany(p => p.Dto.ContractorItems).Where(i => i.Contractor?.CheckContractorId is not null)
            .GroupBy(i => i.Contractor!.CheckContractorId!).ToDictionary(g => g.Key, g => g.Sum(i => i.GrossPay));

    /// <summary>
    /// Keeps one document for each form the held records call for (by kind, subject and period), with
    /// the lines its PDF shows brought up to date.
    /// </summary>
    private static void Refresh(PortalStore store, Guid business)
    {
        var documents = store.Collection($"{business}/{Documents}");
        var company = store.Collection($"{business}/Company").Values.FirstOrDefault();
        var companyId = company?["id"]?.ToString();
        if (companyId is null) return;
        var companyName = company!["legal_name"]?.ToString() ?? store.Businesses.GetValueOrDefault(business)?.LegalName;
        var today = DateTime.UtcNow.Date;

        void Keep(string key, CheckDocument document, params string[] lines)
        {
            var existing = documents.Values.FirstOrDefault(d => d["key"]?.ToString() == key);
            document.DocumentId = existing?["id"]?.ToString() ?? $"doc_{Guid.NewGuid():N}"[..24];
            document.FiledOn = existing?["document"]?["filed_on"] is { } filed ? DateTime.ParseExact(filed.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture) : today;
            document.Jurisdiction = "US";
            documents[document.DocumentId] = new JsonObject
            {
                ["id"] = document.DocumentId,
                ["key"] = key,
                ["document"] = JsonSerializer.SerializeToNode(document, document.GetType(), Json.Options),
                ["lines"] = new JsonArray([document.Label!, $"Company: {companyName} ({companyId})", .. lines, $"Filed on: {document.FiledOn:yyyy-MM-dd}"]),
            };
        }

        Keep("authorization", new CheckCompanyAuthorizationDocument
        {
            CompanyId = companyId, Category = CheckDocumentCategory.CompanyAuthorizationDocument,
            Label = "Form 8655 Reporting Agent Authorization", Year = today.Year,
        }, "The company authorizes its payroll provider to file and pay its payroll taxes.");

        foreach (var quarter in Approved(store, business).GroupBy(p => (p.Check.Payday!.Value.Year, Quarter: (Quarter)((p.Check.Payday.Value.Month - 1) / 3))))
        {
            var (year, q) = quarter.Key;
            var wages = quarter.SelectMany(p => p.Dto.EmployeeItems).Sum(i => Paid(i).GrossEarnings);
            Keep($"941/{year}/{q}", new CheckCompanyTaxDocument
            {
                CompanyId = companyId, Category = CheckDocumentCategory.CompanyTaxDocument, Year = year, Quarter = q,
                Label = $"Form 941 {year} {q.Description()}", Description = "Employer's Quarterly Federal Tax Return",
            }, $"Payrolls approved: {quarter.Count()}", $"Wages, tips and other compensation: {Money(wages)}", "Taxes: not computed by the stand-in");
        }

        var employees = Records<EmployeeDto>(store, business, "Employee").ToList();
        var contractors = Records<ContractorDto>(store, business, "Contractor").ToList();
        foreach (var year in Approved(store, business).Select(p => p.Check.Payday!.Value.Year).Distinct())
        {
            foreach (var (checkEmployeeId, wages) in EmployeeWages(store, business, year))
            {
                var employee = employees.FirstOrDefault(e => e.CheckEmployeeId == checkEmployeeId);
                Keep($"W-2/{year}/{checkEmployeeId}", new CheckEmployeeTaxDocument
                {
                    EmployeeId = checkEmployeeId, Category = CheckDocumentCategory.EmployeeTaxDocument, Year = year, Label = $"{year} W-2",
                    EmployeeDetails = new CheckEmployeeTaxDocument.Employee(employee?.PublicId, employee?.FullName ?? checkEmployeeId, employee?.Email ?? ""),
                }, $"Employee: {employee?.FullName} ({checkEmployeeId})", $"Box 1 wages, tips, other compensation: {Money(wages)}", "Withholding: not computed by the stand-in");
            }
            foreach (var (checkContractorId, pay) in ContractorPay(store, business, year))
            {
                var contractor = contractors.FirstOrDefault(c => c.CheckContractorId == checkContractorId);
                var name = contractor is null ? checkContractorId : $"{contractor.FirstName} {contractor.LastName}".Trim();
                Keep($"1099/{year}/{checkContractorId}", new CheckContractorTaxDocument
                {
                    ContractorId = checkContractorId, Category = CheckDocumentCategory.ContractorTaxDocument, Year = year, Label = $"{year} 1099-NEC",
                    Description = "Nonemployee Compensation",
                    ContractorDetails = new CheckContractorTaxDocument.Contractor(contractor?.PublicId, name, contractor?.Email ?? ""),
                }, $"Recipient: {name} ({checkContractorId})", $"Box 1 nonemployee compensation: {Money(pay)}");
            }
        }
    }

    private static IEnumerable<T> Listed<T>(PortalStore store, Guid business, CheckDocumentCategory category) where T : CheckDocument
    {
        Refresh(store, business);
        return store.Collection($"{business}/{Documents}").Values
            .Select(d => d["document"].Deserialize<T>(Json.Options)!)
            .Where(d => d.Category == category)
            .OrderByDescending(d => d.Year);
    }

    /// <summary>A CSV file (comma separated, quoted where a value needs it) in the FileData the client saves.</summary>
    private static IResult Csv(string[] header, IEnumerable<object?[]> rows)
    {
        var text = new StringBuilder().AppendLine(string.Join(",", header));
        foreach (var row in rows)
            text.AppendLine(string.Join(",", row.Select(value => Field(value))));
        return Answers.Ok(new FileData(Encoding.UTF8.GetBytes(text.ToString())));
    }

    private static string Field(object? value)
    {
        var text = value switch
        {
            null => "",
            decimal amount => amount.ToString("0.00", CultureInfo.InvariantCulture),
            bool flag => flag ? "true" : "false",
            IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString() ?? "",
        };
        return text.IndexOfAny([',', '"', '\n', '\r']) >= 0 ? $"\"{text.Replace("\"", "\"\"")}\"" : text;
    }

    /// <summary>The client sends "year=" when it names none, which is no filter.</summary>
    private static int? Number(string? text) => int.TryParse(text, out var number) ? number : null;

    private static string? Day(DateTime? date) => date?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    private static string Money(decimal amount) => amount.ToString("$#,##0.00", CultureInfo.InvariantCulture);

    /// <summary>A one-page PDF that shows the given lines of text (Helvetica, top to bottom).</summary>
    internal static byte[] Pdf(IReadOnlyList<string> lines)
    {
        static string Escape(string text) => new string(text.Select(c => c < 32 || c > 126 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var content = new StringBuilder("BT /F1 12 Tf 16 TL 56 760 Td");
        foreach (var line in lines)
            content.Append($" ({Escape(line)}) Tj T*");
        content.Append(" ET");
        string[] objects =
        [
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
        ];
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
            pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    /// <summary>The records RecordRoutes keeps for the business, read as the shared DTO they were sent as.</summary>
    private static IEnumerable<T> Records<T>(PortalStore store, Guid business, string collection)
    {
        foreach (var record in store.Collection($"{business}/{collection}").Values)
        {
            T? item;
            try { item = record.Deserialize<T>(Json.Options); }
            catch (JsonException) { continue; }
            if (item is not null) yield return item;
        }
    }

    private static IResult WithBusiness(HttpContext context, PortalStore store, Func<Guid, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
            return answer(me.Profile.BusinessPId ?? Guid.Empty);
    }
}
