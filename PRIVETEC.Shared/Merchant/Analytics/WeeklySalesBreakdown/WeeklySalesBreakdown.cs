/*
 * Records for weekly sales, one item per weekday with total and count.
 */
namespace PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;

public record WeeklySalesBreakdown(List<WeeklySalesBreakdownItem> Items);

public record WeeklySalesBreakdownItem(DayOfWeek DayOfWeek, decimal Amount, int Count);
