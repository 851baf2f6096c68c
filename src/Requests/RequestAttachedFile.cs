/*
 * A file on a request; RequestId is filled from the owning request on save.
 */
namespace Melteria.RequestsPortal.Requests;

public class RequestAttachedFile
{
    public Guid RequestId { get; set; }

    public Guid FileId { get; set; }

    public string FileName { get; set; } = null!;
}
