namespace Melteria.RequestsPortal.Requests;

/// <summary>
/// User id and name, used for the requester and the escalation target.
/// </summary>
public class UserInfo
{
    public Guid UserId { get; set; }

    public string Name { get; set; } = null!;
}
