/*
 * Carries a parent id and the id of the child to mark as primary under it. Either id may be null.
 */
namespace PRIVETEC.Shared.Models
{
    public class UpdatePrimaryData
    {
        public UpdatePrimaryData() { }

        public UpdatePrimaryData(Guid? parentId, Guid? primaryChildId)
        {
            ParentId = parentId;
            PrimaryChildId = primaryChildId;
        }

        public Guid? ParentId { get; set; }

        public Guid? PrimaryChildId { get; set; }
    }
}
