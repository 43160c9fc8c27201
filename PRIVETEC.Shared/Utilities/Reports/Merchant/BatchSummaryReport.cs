/*
 * Flattens merchant batches into CSV text with one row per transaction. Each row is built from its
 * batch and the transaction by BatchSummaryRow, whose Cells must follow the same order as the 25
 * headers declared here.
 */
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models.Reports.Merchant;

namespace PRIVETEC.Shared.Utilities.Reports.Merchant;

public static class BatchSummaryReport
{
    public static string ToCsvString(IEnumerable<BatchModel> batches)
    {
        // Create header
        var headers = new List<string>
        {
            "Payment Reference",
            "Batch Reference",
            "Batch Type",
            "Payment Date",
            "Settlement Date",
            "Customer Batch Reference",
            "Customer Name",
            "MID",
            "Batch Amount",
            "Transaction Reference Number",
            "Transaction Date",
            "Transaction Amount",
            "Surcharge Amount",
            "Convenience Amount",
            "Card Type",
            "Charge Type",
            "Charge Type Description",
            "Card Plan",
            "Card Number",
            "Check Number",
            "Chargeback Control Number",
            "Chargeback Reason Code",
            "Chargeback Reason Description",
            "CBACQ Reference Id",
            "Terminal Id"
        };

        var models = new List<BatchSummaryRow>();

        foreach (BatchModel batch in batches)
        {
            // A batch with no transactions contributes no rows; two batches holding 2 and 1
            // transactions produce 3 rows.
            models.AddRange(batch.Transactions.Select(x => new BatchSummaryRow(batch, x)));
        }

        // Lines are separated by "\n" with no trailing newline, and cell values are joined with
        // commas as they are. With no rows at all, the output is the header line followed by a
        // single "\n".
        var csvString = $"{string.Join(",", headers)}\n{string.Join("\n", models.Select(x => string.Join(",", x.Cells)))}";

        return csvString;
    }
}
