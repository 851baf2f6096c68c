namespace Melteria.RequestsPortal.ApprovalRequests;

/// <summary>
/// Three visit kinds; Outpatient is 0, the default for new entities.
/// </summary>
public enum VisitType
{
    Outpatient,
    Inpatient,
    Emergency
}
