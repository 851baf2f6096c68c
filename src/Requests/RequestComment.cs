/*
 * The text of one comment in a request's Comments list.
 */
namespace Melteria.RequestsPortal.Requests;

public class RequestComment
{
    public Guid RequestId { get; set; }

    public string Text { get; set; } = null!;
}
