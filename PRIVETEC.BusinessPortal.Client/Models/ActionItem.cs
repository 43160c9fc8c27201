/*
 * Immutable record of an action item: its category, severity, description and target URL, all set
 * once by the constructor and exposed through getter-only properties.
 */
using PRIVETEC.BusinessPortal.Client.Enums;

namespace PRIVETEC.BusinessPortal.Client.Models
{
    public class ActionItem
    {
        public ActionItem(
            ActionItemCategory category,
            ActionItemSeverity severity,
            string description,
            string url)
        {
            Category = category;
            Severity = severity;
            Description = description;
            Url = url;
        }

        public ActionItemCategory Category { get; }
        public ActionItemSeverity Severity { get; }
        public string Description { get; }
        public string Url { get; }
    }
}
