/*
 * Insurer identity for an approval request; only PolicyNumber may be null.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class InsuranceInfo
{
    public Guid ProviderId { get; set; }

    public string ProviderName { get; set; } = null!;

    public string? PolicyNumber { get; set; }
}
