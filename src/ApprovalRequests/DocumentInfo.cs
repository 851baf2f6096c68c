/*
 * A file reference, by id, name and creation time, kept in document lists.
 */
namespace Melteria.RequestsPortal.ApprovalRequests;

public class DocumentInfo
{
    public Guid FileId { get; set; }

    public string FileName { get; set; } = null!;

    public DateTime CreatedDate { get; set; }
}
