// Stand-in for ABP's Volo.Abp.Ddd.Domain package, which NuGet here does not serve.
namespace Volo.Abp.Domain.Entities.Auditing;

public abstract class CreationAuditedAggregateRoot<TKey>
{
    public TKey Id { get; set; } = default!;

    public string ConcurrencyStamp { get; set; } = Guid.NewGuid().ToString("N");

    public DateTime CreationTime { get; set; } = DateTime.UtcNow;

    public Guid? CreatorId { get; set; }
}
