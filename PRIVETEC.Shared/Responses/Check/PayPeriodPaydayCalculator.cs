/*
 * Computes the earliest and latest allowed paydays as nullable dates, with null meaning no date
 * could be set. MinimumPayday adds the days that PayrollGuides gives for a processing period to
 * today and takes the later of that and the start date. The two second-payday methods fall back to
 * MinimumFirstPayday when no first payday is given, so both end up relying on the start date.
 */
using PRIVETEC.Shared.Consts.Check;
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Responses.Check;

public static class PayPeriodPaydayCalculator
{
    public static DateTime? MinimumPayday(CheckProcessingPeriod? processingPeriod, DateTime? startDate = null)
    {
        DateTime? dateAfterProcessingPeriod = DateTime.Today.AddDays(PayrollGuides.GetProcessingPeriodDays(processingPeriod));
        
        DateTime? minimum = dateAfterProcessingPeriod;
        // A lifted comparison with a null startDate is false, so the date after the processing
        // period stays the minimum.
        if (startDate > dateAfterProcessingPeriod)
            minimum = startDate;
        
        return minimum;
    }
    
    public static DateTime? MinimumFirstPayday(DateTime? startDate = null)
    {
        // The first payday has no extra offset: it is the start date itself, or null.
        DateTime? minimum = startDate;
        
        return minimum;
    }
    
    public static DateTime? MinimumSecondPayday(DateTime? firstPayday, DateTime? startDate = null)
    {
        int minimumMoreDaysThanFirstPayday = 1;
        if (firstPayday is null) firstPayday = MinimumFirstPayday(startDate);

        // Null only when neither a first payday nor a start date was given.
        if (firstPayday is null) return null;
        
        // The second payday must fall at least one day after the first; a first payday of March 10
        // gives March 11.
        return firstPayday.Value.AddDays(minimumMoreDaysThanFirstPayday);
    }
    
    public static DateTime? MaximumSecondPayday(DateTime? firstPayday, DateTime? startDate = null)
    {
        int maximumDaysAfterFirstPayday = 31;
        if (firstPayday is null) firstPayday = MinimumFirstPayday(startDate);

        if (firstPayday is null) return null;
        
        // Caps the second payday at 31 days after the first; March 10 gives April 10.
        return firstPayday.Value.AddDays(maximumDaysAfterFirstPayday);
    }
}
