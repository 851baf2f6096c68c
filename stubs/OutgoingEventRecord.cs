// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which NuGet here does not serve.
namespace Volo.Abp.EntityFrameworkCore.DistributedEvents;

public class OutgoingEventRecord
{
    public Guid Id { get; set; }

    public string EventName { get; set; } = null!;

    public byte[] EventData { get; set; } = null!;

    public DateTime CreationTime { get; set; }
}
