/*
 * Patient name and id plus an optional mobile; the tests refuse names over 200 characters.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class PatientInfo
{
    public string Name { get; set; } = null!;

    public string PatientId { get; set; } = null!;

    public string? MobileNumber { get; set; }
}
