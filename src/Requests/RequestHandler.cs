/*
 * A handler assigned to a request; RequestTests shows RequestId is filled from the owning request
 * when saved.
 */
namespace Melteria.RequestsPortal.Requests;

public class RequestHandler
{
    public Guid RequestId { get; set; }

    public Guid RequestTypeId { get; set; }

    public Guid HandlerId { get; set; }

    public string Name { get; set; } = null!;

    public string Type { get; set; } = null!;

    public string HandlerName { get; set; } = null!;
}
