// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which NuGet here does not serve.
namespace Volo.Abp.EntityFrameworkCore.DistributedEvents;

public class IncomingEventRecord
{
    public Guid Id { get; set; }

    public string MessageId { get; set; } = null!;

    public string EventName { get; set; } = null!;

    public byte[] EventData { get; set; } = null!;

    public DateTime CreationTime { get; set; }

    public bool Processed { get; set; }

    public DateTime? ProcessedTime { get; set; }
}
