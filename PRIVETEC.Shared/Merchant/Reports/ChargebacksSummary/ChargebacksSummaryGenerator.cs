/*
 * Renders transactions as CSV text: a fixed header, then one line per transaction from
 * ChargebackSummaryRow cells, each escaped where needed and joined by commas and newlines.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Merchant.Reports.ChargebacksSummary;

public static class ChargebacksSummaryGenerator
{
    public static string ToCsvString(IEnumerable<BatchTransactionModel> transactions)
    {
        List<string> header =
        [
            "MID",
            "Reference Number",
            "Chargeback Date",
            "Amount",
            "Surcharge",
            "Convenience",
            "Card Plan",
            "Card Number",
            "Card Type",
            "Charge Type",
            "Charge Description",
            "Check Number",
            "Chargeback Control Number",
            "Chargeback Reason Code",
            "Chargeback Reason Description",
            "CBACQ Reference Id",
            "Terminal Id"
        ];
        IEnumerable<ChargebackSummaryRow> rows = transactions.Select(x => new ChargebackSummaryRow(x));

        string headerRow = string.Join(",", header);
        IEnumerable<string> rowStrings = rows.Select(x => string.Join(",", x.Cells.Select(EscapeCell)));

        // No trailing newline; with no transactions the result is the header followed by a single
        // newline.
        return headerRow + "\n" + string.Join("\n", rowStrings);
    }

    /// <summary>
    /// Quotes a cell that contains a comma, quote, CR or LF and doubles its inner quotes, so an
    /// amount formatted as $1,234.50 under an en-US culture becomes "$1,234.50" in quotes; null
    /// passes through and Join writes it as empty.
    /// </summary>
    private static string? EscapeCell(string? value) =>
        value is not null && (value.Contains(',') || value.Contains('"') || value.Contains('\n') || value.Contains('\r'))
            ? "\"" + value.Replace("\"", "\"\"") + "\""
            : value;
}
