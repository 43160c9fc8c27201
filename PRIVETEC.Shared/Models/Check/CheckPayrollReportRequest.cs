/*
 * Carries an optional date range and a list of payroll ids for a payroll report.
 */
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckPayrollReportRequest
    {

        public CheckPayrollReportRequest()
        {
            // Starts as an empty list rather than null, so callers can add ids right away.
            this.PayrollIds = new List<string>();
        }

        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }

        public List<string> PayrollIds { get; set; }
    }
}
