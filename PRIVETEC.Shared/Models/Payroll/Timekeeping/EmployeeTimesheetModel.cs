using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Consts.Payroll.Timekeeping;
using PRIVETEC.Shared.Contracts.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;
using NodaTime;

namespace PRIVETEC.Shared.Models.Payroll.Timekeeping
{
    public class EmployeeTimesheetModel
    {
        public List<DailyEarningsHoursRecord> DailyEarningsHours { get; set; } = new();
        
        public EmployeeTimesheetModel()
        {
            
        }

        public EmployeeTimesheetModel(EmployeeDto employee)
        {
            Employee = employee;
            Timecards = employee?.Timecards;
            // Default settings are created because this constructor has no settings to take.
            TimekeepingSettings = new TimekeepingSettingsDto();
        }

        public EmployeeTimesheetModel(EmployeeDto employee, IEnumerable<EmployeeTimecardDto> timecards, IHoursWorkedSettings settings)
        {
            Employee = employee;
            TimekeepingSettings = settings;
            // Timecards are sorted by clock-in here; the constructor that takes only the employee
            // leaves them in the order given.
            Timecards = timecards != null ? timecards.OrderBy(x => x.ClockIn) : null;
        }

        /// <summary>
        /// The imployee concerned with the timesheet.
        /// </summary>
        public EmployeeDto Employee { get; set; }
        
        /// <summary>
        /// All the timecards involved in the timesheet.
        /// </summary>
        public IEnumerable<EmployeeTimecardDto> Timecards { get; set; }
        
        /// <para>The default worked hours settings for the employee.</para>
        /// Can be overwritten through the workplace settings.
        public IHoursWorkedSettings TimekeepingSettings { get; set; }
        
        /// <summary>
        /// The overall hours-based earnings categorization.
        /// </summary>
        public EarningsHoursRecord EarningHours { get; set; }
        
        /// <summary>
        /// When the on-going pay period is adjusted to account for the week-days. 
        /// This notes the adjusted start date.
        /// </summary>
        public DateTime? AdjustedPeriodStart { get; set; }
        
        /// <summary>
        /// Start of the timesheet; inclusive.
        /// </summary>
        public DateTime PeriodStart { get; set; }
        
        /// <summary>
        /// End of the timesheet; inclusive.
        /// </summary>
        public DateTime PeriodEnd { get; set; }

        /// <summary>
        /// Gets all hours, regardless of period, under a specific workplace.
        /// </summary>
        /// <param name="workplacePId">The workplace's public ID</param>
        /// <returns>The record containing the hours for every category.</returns>
        public EarningsHoursRecord EarningHoursByWorkplace(Guid? workplacePId)
        {
            return DailyEarningsHours
                .Where(x => x.Workplace.PublicId == workplacePId)
                .Combine();
        }

        /// <summary>
        /// Gives a daily breakdown of hours for each workplace 
        /// </summary>
        /// <returns>A list of daily breakdown of hours split by day.</returns>
        public List<DailyEarningsHoursRecord> DailyEarningHoursByPeriod()
        {
            return DailyEarningsHours
                .Where(x => x.Date.Date >= PeriodStart)
                .ToList();
        }

        /// <summary>
        /// Gets a daily breakdown of hours for every day, split by workplace.
        /// </summary>
        /// <param name="workplacePId">Workplace's public ID.</param>
        /// <returns>A list of daily breakdown of hours split by day.</returns>
        public List<DailyEarningsHoursRecord> DailyEarningHoursByWorkplace(Guid? workplacePId)
        {
            return DailyEarningsHours
                .Where(x => x.Workplace.PublicId == workplacePId)
                .ToList();
        }

        /// <summary>
        /// Gives a daily breakdown of dates everything in the day within the current period.
        /// </summary>
        /// <param name="workplacePId">The workplace's public ID.</param>
        /// <returns>All dates and hours within the current period if specified by workplace.</returns>
        public List<DailyEarningsHoursRecord> DailyEarningHoursByWorkplaceAndPeriod(Guid? workplacePId)
        {
            return DailyEarningsHours
                .Where(x => x.Workplace.PublicId == workplacePId && x.Date.Date >= PeriodStart)
                .ToList();        }

        /// <summary>
        /// Calculates the daily breakdowns of hours as well as the sum of the day and for the current period.
        /// </summary>
        public void CalculateEarningsHours()
        {
            DailyEarningsHours.Clear();
            
            // With no timecards the totals are zero and no daily records are made.
            if (Timecards == null || !Timecards.Any())
            {
                EarningHours = new EarningsHoursRecord(0, 0, 0, 0);
                DailyEarningsHours = new List<DailyEarningsHoursRecord>();
                return;
            }

            var dailyHours = new List<DailyHoursRecord>();

            // Days from the adjusted start are calculated so that the first work week builds up
            // its weekly totals, even though only days from PeriodStart are counted in
            // EarningHours.
            var datesInPeriod = (AdjustedPeriodStart ?? PeriodStart).DatesInRange(PeriodEnd); 
            foreach (var date in datesInPeriod)
            {
                dailyHours.AddRange(CalculateDailyHours(date));
            }
            
            CalculateDailyEarningsHours(datesInPeriod, dailyHours);
            // Days before PeriodStart only give the weekly context and are left out of the period
            // totals.
            var weeksEarningsHours = DailyEarningsHours.Where(x => x.Date >= PeriodStart && x.Date <= PeriodEnd);
            EarningHours = EarningHours.Construct(weeksEarningsHours);
        }

        private void CalculateDailyEarningsHours(List<DateTime> datesInPeriod, List<DailyHoursRecord> dailyHours)
        {
            var periodStart = AdjustedPeriodStart ?? PeriodStart;
            var earningsHours = new EarningsHoursRecord(0, 0, 0, 0);
            
            // One settings entry is taken for each distinct workplace that has timecards.
            var allSettings = Timecards
                .DistinctBy(x => x.WorkplacePId)
                .Select(x => x.Workplace.Settings)
                .ToArray();
           
            IHoursWorkedSettings settings;
            // One set of thresholds applies to every workplace. The workplace settings are used
            // only when all of them match; otherwise the employee's own settings are used.
            if (!AreWorkplaceSettingsEquivalent(allSettings))
            {
                // Use employee's settings if clocked in on different workplaces with different settings.
                settings = TimekeepingSettings;
            }
            else
            {
                settings = allSettings.First();
            }

            foreach (var date in datesInPeriod)
            {
                // Resetting the working week hours to account for the work days (e.g. Mon-Sun). 
                if (date != periodStart && date.DayOfWeek == periodStart.DayOfWeek)
                    earningsHours = new EarningsHoursRecord(0, 0, 0, 0);
                
                var hoursForDay = new EarningsHoursRecord(0, 0, 0, 0);
                var weeksEarningsBeforeDay = earningsHours;
                
                foreach (var workplace in Timecards.Select(x => x.Workplace).DistinctBy(x => x.PublicId))
                {
                    // Each workplace is split against the totals of the day and week built up so
                    // far, so the order of workplaces decides which workplace gets regular hours
                    // and which gets overtime.
                    var hoursByWorkplaceByDay = dailyHours
                        .Where(x => x.Workplace.PublicId == workplace.PublicId && x.Date == date)
                        .Sum(x => x.PaidHours);
                    
                    // A record is added for every workplace on every date, even one with zero paid
                    // hours.
                    var contribution = CalculateDailyEarningsHoursContribution(settings, weeksEarningsBeforeDay, hoursForDay, workplace, date, hoursByWorkplaceByDay);
                    hoursForDay = hoursForDay.Combine(contribution.RegularHours, contribution.OvertimeHours, contribution.DoubleOvertimeHours, contribution.HolidayHours);
                    earningsHours = earningsHours.Combine(contribution.RegularHours, contribution.OvertimeHours, contribution.DoubleOvertimeHours, contribution.HolidayHours);
                    DailyEarningsHours.Add(contribution);
                }
            }
        }

        private DailyEarningsHoursRecord CalculateDailyEarningsHoursContribution(IHoursWorkedSettings settings, EarningsHoursRecord currentWeeksEarnings, EarningsHoursRecord currentDaysEarnings, WorkplaceDto workplace, DateTime date, decimal paidHours)
        {
            var totalWeeksHours = currentWeeksEarnings.TotalHours();
            var totalDaysHours = currentDaysEarnings.TotalHours();
            var regularHours = CalculateRegularHours(settings, totalWeeksHours, totalDaysHours, paidHours);
            var overtimeHours = CalculateOvertimeHours(settings, totalWeeksHours, totalDaysHours, paidHours);
            var doubleOvertimeHours = CalculateDoubleOvertimeHours(settings, totalWeeksHours, totalDaysHours, paidHours);
            return new DailyEarningsHoursRecord(workplace, date, regularHours, overtimeHours, doubleOvertimeHours, 0m);
        }

        internal static decimal CalculateRegularHours(IHoursWorkedSettings settings, decimal totalWeeksHours, decimal totalDaysHours, decimal paidHours)
        {
            // A week holds 168 hours, so once that is reached nothing more is categorised.
            if (totalWeeksHours >= TimeConstants.HOURS_IN_WEEK) return 0m;

            // Only the part of paidHours that fits in the 24 hours left in the day is split, so 20
            // hours already booked caps a further 10 at 4; the same cap is repeated in the
            // overtime and double-overtime methods so all three split the same amount.
            paidHours = Math.Min(paidHours, Math.Max(TimeConstants.HOURS_IN_DAY - totalDaysHours, 0m));
            
            var dailyDoubleOvertimeHoursStart = (decimal) (settings.DailyDoubleOvertimeHoursStart ?? TimeConstants.HOURS_IN_DAY);
            var weeklyDoubleOvertimeHoursStart = (decimal) (settings.WeeklyDoubleOvertimeHoursStart ?? TimeConstants.HOURS_IN_WEEK);
            // Without a daily overtime start, the daily double-overtime start is used, which
            // defaults to 24, so by default there is no daily overtime.
            var dailyOvertimeHoursStart = (decimal) (settings.DailyOvertimeHoursStart ?? (double) dailyDoubleOvertimeHoursStart);
            // Without a weekly overtime start, the weekly double-overtime start is used, which
            // defaults to 168, the hours in a week.
            var weeklyOvertimeHoursStart = (decimal) (settings.WeeklyOvertimeHoursStart ?? (double) weeklyDoubleOvertimeHoursStart);
            
            var regularHours = Math.Max(dailyOvertimeHoursStart - totalDaysHours, 0m);

            if (totalWeeksHours >= weeklyOvertimeHoursStart) regularHours = 0m;

            if (totalWeeksHours < weeklyOvertimeHoursStart && totalWeeksHours + totalDaysHours + paidHours > weeklyOvertimeHoursStart)
            {
                // If this amount crosses the weekly overtime start, regular hours end at that
                // start and never exceed the daily overtime start. With a weekly start of 40, 36
                // hours in the week, 0 in the day and 8 paid, 4 hours are regular.
                regularHours = Math.Max(Math.Min(weeklyOvertimeHoursStart - totalWeeksHours - totalDaysHours, dailyOvertimeHoursStart), 0m);
            }
            
            return Math.Min(paidHours, regularHours);
        }

        internal static decimal CalculateOvertimeHours(IHoursWorkedSettings settings, decimal totalWeeksHours, decimal totalDaysHours, decimal paidHours)
        {
            if (totalWeeksHours >= TimeConstants.HOURS_IN_WEEK) return 0m;
            
            paidHours = Math.Min(paidHours, Math.Max(TimeConstants.HOURS_IN_DAY - totalDaysHours, 0m));

            var regularHours = CalculateRegularHours(settings, totalWeeksHours, totalDaysHours, paidHours);
            var doubleOvertimeHours = CalculateDoubleOvertimeHours(settings, totalWeeksHours, totalDaysHours, paidHours);
            
            // Overtime is whatever is left after regular and double overtime, so the three parts
            // always add up to the capped paid hours.
            return paidHours - regularHours - doubleOvertimeHours;
        }

        internal static decimal CalculateDoubleOvertimeHours(IHoursWorkedSettings settings, decimal totalWeeksHours, decimal totalDaysHours, decimal paidHours)
        {
            if (totalWeeksHours >= TimeConstants.HOURS_IN_WEEK) return 0m;
            
            paidHours = Math.Min(paidHours, Math.Max(TimeConstants.HOURS_IN_DAY - totalDaysHours, 0m));

            var dailyDoubleOvertimeHoursStart = (decimal) (settings.DailyDoubleOvertimeHoursStart ?? TimeConstants.HOURS_IN_DAY);
            var weeklyDoubleOvertimeHoursStart = (decimal) (settings.WeeklyDoubleOvertimeHoursStart ?? TimeConstants.HOURS_IN_WEEK);
            
            var doubleOvertimeHours = 0m;

            if (totalWeeksHours >= weeklyDoubleOvertimeHoursStart) doubleOvertimeHours = paidHours;
            
            if (totalWeeksHours + totalDaysHours + paidHours > weeklyDoubleOvertimeHoursStart)
            {
                // Past the weekly double-overtime start, the larger of the weekly excess and the
                // daily excess is used. With 160 hours booked in the week, 0 in the day, 10 paid
                // and a weekly start of 168, the result is 2 hours.
                doubleOvertimeHours = Math.Max(totalWeeksHours + totalDaysHours + paidHours - weeklyDoubleOvertimeHoursStart,
                                               paidHours + totalDaysHours - dailyDoubleOvertimeHoursStart);
            }
            
            if (totalWeeksHours + totalDaysHours + paidHours <= weeklyDoubleOvertimeHoursStart &&
                paidHours + totalDaysHours > dailyDoubleOvertimeHoursStart)
            {
                // Under the weekly double-overtime start, only hours above the daily start count.
                // With a daily start of 12, 8 hours already in the day and 6 paid, the result is 2
                // hours.
                doubleOvertimeHours = paidHours + totalDaysHours - dailyDoubleOvertimeHoursStart;
            }
            
            return Math.Min(paidHours, doubleOvertimeHours);
        }

        /// <summary>
        /// Calculates the immediate paid hours for the current working date, regardless of period.
        /// </summary>
        /// <param name="date">The date to retrieve paid hours for.</param>
        /// <returns></returns>
        private List<DailyHoursRecord> CalculateDailyHours(DateTime date)
        {
            var results = new List<DailyHoursRecord>();
            var allTimecardsForDate = Timecards
                .Where(x => IsTimecardWithinRange(x, date))
                .ToArray();
            
            foreach (var workplace in allTimecardsForDate.Select(x => x.Workplace).DistinctBy(x => x.PublicId))
            {
                var totalHours = allTimecardsForDate
                    .Where(x => x.WorkplacePId == workplace.PublicId)
                    .Sum(timecard => CalculateDailyHoursContribution(timecard, date));
                results.Add(new DailyHoursRecord(workplace, date, totalHours));
            }

            return results;
        }

        /// <summary>
        /// Calculates the paid hours between the clock-in and -out date times of a timecard.
        /// <para>The calculation takes into consideration of:
        /// <list type="bullet">
        ///     <item>Working period includes all the hours from 12am to 11:59:59pm on each calendar date between Mon-Sun</item>
        ///     <item>If starting before the current date, the working hours will start from 12:00:00am rahter than the time of clock-in</item>
        ///     <item>If finishing after the current date, the working hours will end at 11:59:59pm rahter than the time of clock-out</item>
        /// </list>
        /// </para>
        /// </summary>
        /// <param name="timecard">The timecard.</param>
        /// <param name="date">The working date.</param>
        /// <returns>The paid hours of the current working date.</returns>
        private static decimal CalculateDailyHoursContribution(EmployeeTimecardDto timecard, DateTime date)
        {
            // The day's bounds are in the workplace's time zone, so a card that runs past midnight
            // is split between the two dates.
            var (dayStart, dayEnd) = GetPeriodTimes(timecard.Workplace, date);

            var clockIn = timecard.ClockIn < dayStart ? dayStart : timecard.ClockIn;
            var clockOut = timecard.ClockOut >= dayEnd ? dayEnd : timecard.ClockOut;
            // A timecard without a clock-out contributes no hours yet.
            var totalWorkedHours = (decimal) ((clockOut - clockIn)?.TotalHours ?? 0d);

            var unpaidBreaksInCurrentPeriod = timecard.TimecardBreaks
                .Where(x => x.Type.Category() == "Unpaid" && x.AcceptedStatus);
            foreach (var breakInDateRange in unpaidBreaksInCurrentPeriod)
            {
                var breakStart = breakInDateRange.BreakStart < dayStart ? dayStart : breakInDateRange.BreakStart;
                var breakEnd = breakInDateRange.BreakEnd >= dayEnd ? dayEnd : breakInDateRange.BreakEnd;
                totalWorkedHours = totalWorkedHours - Math.Max((decimal) (breakEnd - breakStart)!.Value.TotalHours, 0m);
            }
            
            return totalWorkedHours;
        }

        private static bool IsTimecardWithinRange(EmployeeTimecardDto timecard, DateTime date)
        {
            var (dayStart, dayEnd) = GetPeriodTimes(timecard.Workplace, date);
            // Only cards that clock in or out within the day are picked up; a card that starts
            // before the day and ends after it is not counted for that day.
            var isClockInVwithinRange = timecard.ClockIn >= dayStart && timecard.ClockIn < dayEnd;
            var isClockOutWithinRange = timecard.ClockOut >= dayStart && timecard.ClockOut < dayEnd;
            return isClockOutWithinRange || isClockInVwithinRange;
        }

        /// <summary>
        /// Converts a workplace date-time zone to time spans into a DateTimeOffset.
        /// </summary>
        /// <param name="workplace">The workplace.</param>
        /// <param name="date">The working date.</param>
        /// <returns>DateTimeOffset start and end for the date.</returns>
        private static (DateTimeOffset, DateTimeOffset) GetPeriodTimes(WorkplaceDto workplace, DateTime date)
        {
            var dayStart = new DateTime(date.Year, date.Month, date.Day);
            var dayEnd = date.AddDays(1);
            // The offset is found at the start and at the end of the day separately, so a day with
            // a daylight-saving change can be 23 or 25 hours long.
            var dayStartOffset = workplace.Settings.DateTimeZone.UtcOffsetTimeSpan(dayStart);
            var dayEndOffset = workplace.Settings.DateTimeZone.UtcOffsetTimeSpan(dayEnd);
            var timeZonedDayStart = new DateTimeOffset(dayStart, dayStartOffset);
            var timeZonedDayEnd = new DateTimeOffset(dayEnd, dayEndOffset);
            return (timeZonedDayStart, timeZonedDayEnd);
        }

        private static bool AreWorkplaceSettingsEquivalent(IReadOnlyCollection<WorkplaceSettingsDto> settings)
        {
            // Any single workplace is treated as equivalent to itself.
            if (settings.Count == 1) return true;
            
            // Skip(0) skips nothing, so the first set of settings is also compared with itself.
            return settings
                .Skip(0)
                .All(x => x.DailyOvertimeHoursStart == settings.First().DailyOvertimeHoursStart 
                          && x.WeeklyOvertimeHoursStart == settings.First().WeeklyOvertimeHoursStart
                          && x.DailyDoubleOvertimeHoursStart == settings.First().DailyDoubleOvertimeHoursStart
                          && x.WeeklyDoubleOvertimeHoursStart == settings.First().WeeklyDoubleOvertimeHoursStart);
        }
    }
}
