/*
 * Renders transactions as CSV text: a fixed header, then one line per transaction from
 * TransactionSummaryRow cells, each escaped where needed and joined by commas and newlines.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Merchant.Reports.TransactionsSummary;

public static class TransactionsSummaryGenerator
{
    public static string ToCsvString(IEnumerable<BatchTransactionModel> transactions)
    {
        List<string> header =
        [
            "MID",
            "Reference Number",
            "Transaction Date",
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
        IEnumerable<TransactionSummaryRow> rows = transactions.Select(x => new TransactionSummaryRow(x));

        string headerRow = string.Join(",", header);
        IEnumerable<string> rowStrings = rows.Select(x => string.Join(",", x.Cells.Select(EscapeCell)));

        // No trailing newline; an empty input yields the header plus one newline.
        return headerRow + "\n" + string.Join("\n", rowStrings);
    }

    /// <summary>
    /// Wraps a cell that contains a comma, quote, CR or LF in quotes and doubles its inner quotes,
    /// so Smith "Jr" becomes "Smith ""Jr""" with outer quotes added; null cells stay null and Join
    /// writes them as empty.
    /// </summary>
    private static string? EscapeCell(string? value) =>
        value is not null && (value.Contains(',') || value.Contains('"') || value.Contains('\n') || value.Contains('\r'))
            ? "\"" + value.Replace("\"", "\"\"") + "\""
            : value;
}
