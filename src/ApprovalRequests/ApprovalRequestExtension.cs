/*
 * A row in its own table, tied to an approval request by ApprovalRequestId.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class ApprovalRequestExtension
{
    public Guid Id { get; set; }

    public Guid ApprovalRequestId { get; set; }
}
