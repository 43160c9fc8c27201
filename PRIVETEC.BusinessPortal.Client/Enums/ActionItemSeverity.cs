/*
 * Severity levels, lowest first: Low is 0 and Critical is 3.
 */
namespace PRIVETEC.BusinessPortal.Client.Enums
{
    public enum ActionItemSeverity
    {
        Low,
        Normal,
        Urgent,
        Critical
    }
}
