/*
 * One entry in an approval request's AuditLogs, recording the previous and new status, who acted
 * and when. The tests show ApprovalRequestId is filled from the owning request on save.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class ApprovalRequestAuditLog
{
    public Guid ApprovalRequestId { get; set; }

    public ApprovalRequestStatus PreviousStatus { get; set; }

    public ApprovalRequestStatus NewStatus { get; set; }

    public string CreatorId { get; set; } = null!;

    public string CreatorName { get; set; } = null!;

    public DateTime CreationTime { get; set; }

    public string ActionDescription { get; set; } = null!;
}
