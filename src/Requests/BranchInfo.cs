/*
 * Branch id and name, held by each request as Branch.
 */
namespace Melteria.RequestsPortal.Requests;

public class BranchInfo
{
    public Guid BranchId { get; set; }

    public string Name { get; set; } = null!;
}
