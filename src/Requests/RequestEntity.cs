/*
 * Request aggregate with a creation-audited Guid root: type, status, priority, branch, requester,
 * an optional escalation user and four child lists. RequestTests shows that all the lists load
 * with the request without Include. It also shows that each child's RequestId is filled from the
 * request on save.
 */
using Volo.Abp.Domain.Entities.Auditing;

namespace Melteria.RequestsPortal.Requests;

public class RequestEntity : CreationAuditedAggregateRoot<Guid>
{
    public string RequestType { get; set; } = null!;

    public RequestStatus Status { get; set; }

    public RequestPriority Priority { get; set; }

    public UserInfo? EscalatedTo { get; set; }

    public BranchInfo Branch { get; set; } = null!;

    public UserInfo Requester { get; set; } = null!;

    public List<RequestLog> Logs { get; set; } = new();

    public List<RequestHandler> RequestHandlers { get; set; } = new();

    public List<RequestAttachedFile> AttachedFiles { get; set; } = new();

    public List<RequestComment> Comments { get; set; } = new();
}
