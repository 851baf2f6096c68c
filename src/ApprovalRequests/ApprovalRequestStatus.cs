/*
 * Seven approval states; Draft is 0, so new entities start Draft.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public enum ApprovalRequestStatus
{
    Draft,
    Submitted,
    Approved,
    Rejected,
    Cancelled,
    Suspended,
    Expired
}
