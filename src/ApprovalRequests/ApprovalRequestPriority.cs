/*
 * Three approval priorities, valued 0 to 2 in declaration order.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public enum ApprovalRequestPriority
{
    Low,
    Normal,
    High
}
