/*
 * One requested service by id and name; a request lists several.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class ServiceInfo
{
    public Guid ServiceId { get; set; }

    public string ServiceName { get; set; } = null!;
}
