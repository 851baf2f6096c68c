namespace Melteria.RequestsPortal.Requests;

/// <summary>
/// Four request states; Open is 0, so new requests start Open.
/// </summary>
public enum RequestStatus
{
    Open,
    InProgress,
    Escalated,
    Closed
}
