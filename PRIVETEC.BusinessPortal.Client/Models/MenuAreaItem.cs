/*
 * Settable data for one menu entry: icon, title, link, a sync or async click handler, and a
 * disabled state with its reason.
 */
namespace PRIVETEC.BusinessPortal.Client.Models
{
    public class MenuAreaItem
    {
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public Action Click { get; set; }
        public Func<Task> ClickAsync { get; set; }
        public bool Disabled { get; set; }
        public string DisabledReason { get; set; }
    }
}
