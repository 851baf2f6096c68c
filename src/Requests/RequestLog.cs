/*
 * One logged action on a request; a duplicate Id and RequestId pair is refused, per
 * MigrationTests.
 */
namespace Melteria.RequestsPortal.Requests;

public class RequestLog
{
    public Guid Id { get; set; }

    public Guid RequestId { get; set; }

    public string Action { get; set; } = null!;

    public Guid CreatorId { get; set; }
}
