using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Earnings;


// ReSharper disable InconsistentNaming

namespace PRIVETEC.Shared.Models.Check.Payroll;

/// <summary>
///   Model for managing employee payment calculations and earnings aggregation.
///   Handles the construction and management of employee earnings, reimbursements, 
///   and gross pay calculations based on payroll data and employee wage details.
/// </summary>
public class EmployeePayment
{
	#region Properties and Constructor

	/// <summary>
	///   Gets or sets a value indicating whether the payment has been initialized for regular payroll.
	///   Regular payroll includes shareholder payments on regular earnings.
	///   Set as false in situation of some other payroll like Check Run or off-cycle.
	///   Setting this to false will prevent shareholder payments from being included in the Regular Earnings Aggregation.
	/// </summary>
	public bool IsRegularPayroll { get; set; }
	
	/// <summary>
	/// Gets or sets the employee associated with this payment.
	/// </summary>
	public EmployeeDto Employee { get; set; }

	/// <summary>
	///   Gets or sets the pay frequency used for this payment.
	/// </summary>
	public CheckPayFrequency PayFrequency { get; set; }
	
	/// <summary>
	///   Gets or sets the payroll item containing earnings and reimbursements data.
	/// </summary>
	public CheckPayrollItem PayrollItem { get; set; }
	
	/// <summary>
	///   Gets or sets the list of check earning codes applicable for this payment.
	/// </summary>
	public List<CheckEarningCode> EarningCodes { get; set; }    
	

	/// <summary>
	///   Gets or sets the publicId value that will be used in the PaymentsServer. 
	///   The payment has no real PublicId when created on the client server.
	///   Need a unique key for the client to track payment by Guid.
	/// </summary>
	public Guid PublicId { get; set; } = Guid.NewGuid();

	/// <summary>
	///   Gets or sets the collection of aggregated earnings for different workplaces.
	/// </summary>
	public List<AggregatedEarning> AggregatedEarnings { get; set; } = new();

	public EmployeePayment(CheckPayFrequency payFrequency, List<CheckEarningCode> earningCodes,
		EmployeeDto employee, CheckPayrollItem payrollItem, bool isRegularPayroll)
	{
		PayFrequency = payFrequency;
		EarningCodes = earningCodes;
		Employee = employee;
		PayrollItem = payrollItem;
		IsRegularPayroll = isRegularPayroll;
		
		// Entries are built straight away, so a payment made with this constructor already has its
		// AggregatedEarnings and flags set.
		BuildAggregatedEarnings();
	}
    
	/// <summary>
	/// Parameterless constructor for serialization purposes.
	/// </summary>
	public EmployeePayment()
	{
	}

	#endregion

	#region Calculated Properties

	/// <summary>
	///   Gross Pay is the sum of all Gross Earnings and Reimbursements.
	/// </summary>
	public decimal GrossPay => GrossEarnings + GrossReimbursements;

	/// <summary>
	/// Gross Earnings is the sum of the Gross Earnings of all the Aggregated Earnings.
	/// </summary>
	public decimal GrossEarnings => AggregatedEarnings.Sum(x => x.GrossEarnings);

	/// <summary>
	/// Gross Reimbursements is the sum of all the Aggregated Reimbursements.
	/// </summary>
	public decimal GrossReimbursements => AggregatedEarnings.Sum(x => x.GrossReimbursements);

	#endregion

	#region Methods

	/// <summary>
	///   Adds a new aggregated earning record for the specified workplace.
	/// </summary>
	/// <param name="workplace">The workplace for the new aggregated earning.</param>
	/// <param name="useWageDetails">Indicates whether to use wage details from the employee's record.</param>
	/// <returns>The newly created aggregated earning.</returns>
	public AggregatedEarning AddAggregatedEarning(WorkplaceDto workplace = null, bool useWageDetails = true)
    {
        // A null workplace is allowed; with exactly one employee workplace it defaults to that one
        // below.
        var ae = new AggregatedEarning(Employee.WageDetails, EarningCodes, PayFrequency, workplace, useWageDetails);
        if (Employee.Workplaces?.Count == 1 && workplace == null)
            ae.Workplace = Employee.Workplaces?.FirstOrDefault();
        
        // The first entry in the list gets every flag. Later entries start with none and only get
        // the non-hourly flag through ChangeWorkplace or RemoveAggregatedEarning.
        if (AggregatedEarnings.Count == 0)
        {
            ae.CanSet_NonHourly = true;
            ae.CanSet_Reimbursement = true;
            ae.CanSet_Shareholder = true;
        }
        else if (AggregatedEarnings.Count > 0)
        {
            ae.CanSet_NonHourly = false;
            ae.CanSet_Reimbursement = false;
            ae.CanSet_Shareholder = false;
        }
        
        AggregatedEarnings.Add(ae);

        return ae;
    }

	/// <summary>
	///   Removes an aggregated earning record and adjusts flags for the remaining earning record.
	/// </summary>
	/// <param name="aggregatedEarning">The aggregated earning to be removed.</param>
	public void RemoveAggregatedEarning(AggregatedEarning aggregatedEarning)
    {
        // Flags are handed on below, so the removed entry's flags must be read after it leaves the
        // list.
        AggregatedEarnings.Remove(aggregatedEarning);

        // Workplaces are compared by PublicId here. Only another entry at the same workplace
        // inherits the non-hourly flag.
        var ae = AggregatedEarnings
            .FirstOrDefault(x => x.Workplace?.PublicId == aggregatedEarning.Workplace?.PublicId);

        // Update the flag for the nonhourly from the removed earning.
        if (ae != null && aggregatedEarning.CanSet_NonHourly)
            ae.CanSet_NonHourly = true;
        
        // Whatever entry is now first carries reimbursement and shareholder. Every other entry is
        // zeroed so those amounts exist on one entry only.
        ae = AggregatedEarnings.FirstOrDefault();
        if (ae != null) ae.CanSet_Reimbursement = true;
        if (ae != null) ae.CanSet_Shareholder = true;
        AggregatedEarnings.Skip(1).ToList().ForEach(x => x.ZeroReimbursement());
        AggregatedEarnings.Skip(1).ToList().ForEach(x => x.ZeroShareholder());
    }

	/// <summary>
	///   Changes the workplace for an aggregated earning and enforce all the rules for setting the flags.
	/// </summary>
	/// <param name="aggregatedEarning">The aggregated earning to be changed.</param>
	/// <param name="workplace">The new workplace for the aggregated earning.</param>
	/// <returns>True if the non-hourly flag was handed to another earning of the previous workplace; otherwise, False.</returns>
	public bool ChangeWorkplace(AggregatedEarning aggregatedEarning, WorkplaceDto? workplace)
    {
        // Becomes true only when the old workplace's remaining entries had no non-hourly holder
        // and one was given the flag.
        var anyNonHourly = false;
        var prevAgg =
            AggregatedEarnings.Where(x => x.Workplace != null &&
                                          x.PublicId != aggregatedEarning.PublicId &&
                                          x.Workplace?.PublicId == aggregatedEarning.Workplace?.PublicId);

        // Is the aggregated earning a prev workplace and doesn't have a non-hourly? Assign to the aggregatedEarning.
        if (prevAgg.Any())
        {
            // The entry being moved held the old workplace's non-hourly flag. Pass it to another
            // entry there so that workplace keeps one holder.
            if (prevAgg.All(x => !x.CanSet_NonHourly))
            {
                prevAgg.FirstOrDefault()!.CanSet_NonHourly = true;
                anyNonHourly = true;
            }
        }

            
        // Is the aggregated earning the target workplace already has a nonhourly? Don't assign to the aggregatedEarning.    
        var targetAggEarnings = AggregatedEarnings
            .Where(x => x.Workplace?.PublicId == workplace?.PublicId && x != aggregatedEarning);
        // A workplace has at most one non-hourly holder. If the target already has one, this entry
        // loses the flag.
        aggregatedEarning.CanSet_NonHourly = !targetAggEarnings.Any(x => x.CanSet_NonHourly);

        // Reimbursement and shareholder stay tied to the first entry in the list, whatever its
        // workplace.
        aggregatedEarning.CanSet_Reimbursement = AggregatedEarnings.FirstOrDefault() == aggregatedEarning;
        aggregatedEarning.CanSet_Shareholder = AggregatedEarnings.FirstOrDefault() == aggregatedEarning;

        // Amounts are cleared for every flag the entry lost, so no value remains where it can no
        // longer be edited.
        if (!aggregatedEarning.CanSet_NonHourly) aggregatedEarning.ZeroNonHourly();
        if (!aggregatedEarning.CanSet_Reimbursement) aggregatedEarning.ZeroReimbursement();
        if (!aggregatedEarning.CanSet_Shareholder) aggregatedEarning.ZeroShareholder();
        // Assigned last, because the checks above compare against the entry's old workplace.
        aggregatedEarning.Workplace = workplace;

        return anyNonHourly;
    }

	/// <summary>
	/// Builds aggregated earnings based on payroll earning types. It includes logic to calculate
	/// earnings for hourly/non-hourly
	/// employees at different workplaces.
	/// This method initializes the AggregatedEarnings list, retrieves and processes earnings
	/// based on
	/// employee workplaces and earning codes, and calculates pay rates specific to each workplace,
	/// incorporating
	/// conversion to decimal for pay rate adjustments.
	/// </summary>
	public void BuildAggregatedEarnings()
	{
	    // The list is rebuilt from PayrollItem each time, so any earlier edits to entries are
	    // dropped.
	    AggregatedEarnings = [];

	    // Create AggregatedEarning for each Workplace
	    var groupedEarnings = PayrollItem.Earnings
	        .GroupBy(x => new { x.Workplace, x.PayRate })
	        .OrderBy(x => x.Key.Workplace);

	    // First Attempt At Calculating Earnings For Each Workplace.
	    // Use PayRate for hourly employees at multiple workplaces:
	    // This will add new AggregatedEarning for each Workplace and PayRate.
	    foreach (var group in
	             groupedEarnings.Where(x => x.Key.PayRate != null))
	    {
	        // Pay-rate groups are added first so the non-hourly pass below can merge into them.
	        // Each workplace and pay rate pair becomes its own entry.
	        var workplace = Employee?.Workplaces?
	            .FirstOrDefault(x => x.CheckWorkplaceId == group.Key.Workplace);

	        AggregatedEarnings.Add(
	            new AggregatedEarning(
	                Employee?.WageDetails,
	                group.ToList(),
	                EarningCodes,
	                PayFrequency,
	                workplace,
	                group.Key.PayRate,
	                false
	            )
	        );
	    }

	    // Second Attempt At Calculating Earnings For Each Workplace.
	    // Earnings without a PayRate (Non-Hourly Earnings).
	    // This will update AggregatedEarning is one already exists for a Workplace
	    foreach (var group in groupedEarnings.Where(x => x.Key.PayRate == null))
	    {
	        var workplace = Employee?.Workplaces?.FirstOrDefault(x => x.CheckWorkplaceId == group.Key.Workplace);

	        var newAggregatedEarning = new AggregatedEarning(
	            Employee?.WageDetails,
	            group.ToList(),
	            EarningCodes,
	            PayFrequency,
	            workplace,
	            group.Key.PayRate,
	            IsRegularPayroll
	        );

	        // This matches the first entry of the workplace. When the group has no workplace, it
	        // matches the first entry whose workplace is null or has no CheckWorkplaceId.
	        var existingAggregatedEarning =
	            AggregatedEarnings.FirstOrDefault(x => x.Workplace?.CheckWorkplaceId == group.Key.Workplace);
	        if (existingAggregatedEarning is not null)
	        {
	            // Only the non-hourly part of this group is merged. The existing entry already
	            // holds that workplace's hourly earnings.
	            newAggregatedEarning.ZeroHourly();
	            existingAggregatedEarning.CombineEarnings(newAggregatedEarning);
	        }
	        else
	        {
	            AggregatedEarnings.Add(newAggregatedEarning);
	        }
	    }

	    // Move the Reimbursements to the first earning record
	    if (AggregatedEarnings.Count > 0)
	    {
	        // All reimbursements are pooled onto the first entry. For example, 40 and 25 give 65.
	        // A total of zero or less is stored as null.
	        decimal? totalReimbursements = PayrollItem.Reimbursements.Sum(x => x.Amount);
	        AggregatedEarnings[0].Reimbursements = totalReimbursements > 0 ? totalReimbursements : null;
	        // Only the first reimbursement's description is kept for the pooled amount.
	        AggregatedEarnings[0].ReimbursementDescription =
	            PayrollItem.Reimbursements.FirstOrDefault()?.Description;

	        // The first Earning Record can accept Reimbursements
	        AggregatedEarnings[0].CanSet_Reimbursement = true;
	        // Only the first entry is flagged here. Other entries start from the constructor's
	        // defaults.
	        AggregatedEarnings[0].CanSet_Shareholder = true;
	    }

	    // After the Aggregated Earnings are built, 
	    // we need to set the first Aggregated Earning for each Workplace to be True for CanSet_NonHourly.
	    
	    foreach (var workplace in 
	             AggregatedEarnings.Select(x => x.Workplace).Distinct())
	    {
		    // The first entry per workplace, in list order, holds the non-hourly flag. Entries
		    // with no workplace count as one group, because their null PublicIds are equal.
		    var first = 
			    AggregatedEarnings.First(x => x.Workplace?.PublicId == workplace?.PublicId);
		    first.CanSet_NonHourly = true;
	    }
	}

	/// <summary>
	/// Deconstructs the aggregated earnings and reimbursements collection into separate lists for earnings
	/// and reimbursements, aggregating them for summary or calculation purposes.
	/// </summary>
	/// <returns>
	/// A tuple containing two lists: one list of aggregated CheckEarnings and another list of aggregated
	/// CheckReimbursements.
	/// </returns>
	public (List<CheckEarning> Earnings, List<CheckReimbursement> Reimbursements) DeconstructAggregatedEarnings()
    {
        // Line items come out in list order, entry by entry.
        var allEarnings = new List<CheckEarning>();
        var allReimbursements = new List<CheckReimbursement>();

        foreach (var earning in AggregatedEarnings)
        {
            var (earnings, reimbursements) = earning.Deconstruct();
            allEarnings.AddRange(earnings);
            allReimbursements.AddRange(reimbursements);
        }

        return (allEarnings, allReimbursements);
    }

	/// <summary>
	///  Loads the earning hours of a timesheet into the aggregated earnings of the matching workplaces,
	///  adding aggregated earnings where needed and removing empty ones that were not updated.
	/// </summary>
	/// <param name="timesheet">
	///  The employee timesheet whose timecards provide the earning hours per workplace.
	/// </param>
	public void LoadTimesheet(EmployeeTimesheetModel timesheet)
	{
	    // A null timesheet or one without timecards leaves the entries unchanged.
	    if (timesheet?.Timecards == null) return;

	    // Hours must be calculated before EarningHoursByWorkplace is read below.
	    timesheet.CalculateEarningsHours();
	    
	    var updatedAggregateEarnings = new List<AggregatedEarning>();

	    // Process each unique workplace from timecards
	    foreach (var workplace in timesheet.Timecards.Select(x => x.Workplace).DistinctBy(x => x.PublicId).ToList())
	    {
	        // Check if this workplace exists in the Employee's workplace collection
	        if (Employee.Workplaces.All(x => x.PublicId != workplace.PublicId))
	            continue;

	        // Get or create AggregatedEarning for this workplace
	       var aggEarning =
		       AggregatedEarnings.FirstOrDefault(
			       ae => ae.Workplace?.PublicId == workplace.PublicId);

	       if (aggEarning == null)
	       {
		       // An entry with no workplace is reused for this workplace before a new one is
		       // added. Its flags and amounts stay in place.
		       aggEarning = AggregatedEarnings.FirstOrDefault(ae => ae.Workplace == null);
	       }
	       
            if (aggEarning != null)
            {
                // An existing workplace is never overwritten; only a null one is filled.
                aggEarning.Workplace ??= workplace;

                var earningsHours = timesheet.EarningHoursByWorkplace(workplace.PublicId);
                aggEarning.LoadEarningHours(earningsHours);
            }
            else
            {
                // Create new AggregatedEarning for new workplace
                aggEarning = AddAggregatedEarning(workplace);
                // AddAggregatedEarning gives the new entry no flags unless the list was empty.
                var earningsHours = timesheet.EarningHoursByWorkplace(workplace.PublicId);
                aggEarning.LoadEarningHours(earningsHours);
            }

            // Entries recorded here survive the cleanup below even if their gross is zero.
            updatedAggregateEarnings.Add(aggEarning);
	    }
	    
	    // Entries left at zero gross that the timesheet did not touch are dropped. Any entry with
	    // an amount stays, even if its workplace was not on the timesheet.
	    AggregatedEarnings.RemoveAll(x => x.GrossPay == decimal.Zero &&
	                                      !updatedAggregateEarnings.Contains(x));
	    
	}

	#endregion
}
