/*
 * Approval request aggregate: a creation-audited root with a Guid key that carries status, dates,
 * people, patient and insurer details, and lists of documents, services, audit entries and
 * extensions. Its properties are plain settable fields with no rules in code, so callers set
 * status, dates and reasons themselves. Every list starts empty rather than null, so callers can
 * add to it without a null check.
 */
using Volo.Abp.Domain.Entities.Auditing;

namespace Melteria.RequestsPortal.ApprovalRequests;

public class ApprovalRequestEntity : CreationAuditedAggregateRoot<Guid>
{
    public string? SourceModule { get; set; }

    public Guid? SourceReferenceId { get; set; }

    public VisitType VisitType { get; set; }

    public ApprovalRequestStatus Status { get; set; }

    public ApprovalRequestStatus? StatusBeforeSuspension { get; set; }

    public ApprovalRequestPriority Priority { get; set; }

    public DateTime RequestDate { get; set; }

    public DateTime? SubmissionDate { get; set; }

    public DateTime? DecisionDate { get; set; }

    public DateTime? ExpirationDate { get; set; }

    public Guid? SubmitterId { get; set; }

    public Guid? ApproverId { get; set; }

    public string? Notes { get; set; }

    public string? RejectionReason { get; set; }

    public string? RejectionComment { get; set; }

    public string? CancellationReason { get; set; }

    public string? CancellationComment { get; set; }

    public string? SuspensionComment { get; set; }

    /// <summary>
    /// Initialized to null!, so callers must assign it before saving; Program and the tests always
    /// do.
    /// </summary>
    public PatientInfo PatientInfo { get; set; } = null!;

    public InsuranceInfo InsuranceInfo { get; set; } = null!;

    public PhysicianInfo? ReferringPhysician { get; set; }

    /// <summary>
    /// Stored in its own table and, as ApprovalRequestTests shows, loaded only with Include; the
    /// other lists come with the entity.
    /// </summary>
    public List<ApprovalRequestExtension> Extensions { get; set; } = new();

    public List<DocumentInfo> SupportingDocuments { get; set; } = new();

    public List<ServiceInfo> Services { get; set; } = new();

    public List<DocumentInfo> ApprovalDocuments { get; set; } = new();

    public List<DocumentInfo> RejectionDocuments { get; set; } = new();

    public List<ApprovalRequestAuditLog> AuditLogs { get; set; } = new();

    public string? ApprovalNotes { get; set; }

    public DateTime? ApprovalTime { get; set; }

    public DateTime? ApprovalExpiryDate { get; set; }

    /// <summary>
    /// Read back rounded to two places: the tests save 1234.567 and expect 1234.57.
    /// </summary>
    public decimal? InsuranceValue { get; set; }

    public decimal? PatientValue { get; set; }
}
