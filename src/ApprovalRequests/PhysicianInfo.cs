/*
 * Referring physician id and name, held as optional on the entity.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class PhysicianInfo
{
    public Guid PhysicianId { get; set; }

    public string PhysicianName { get; set; } = null!;
}
