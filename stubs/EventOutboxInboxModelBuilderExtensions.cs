// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which NuGet here does not serve.
using Microsoft.EntityFrameworkCore;

namespace Volo.Abp.EntityFrameworkCore.DistributedEvents;

/// <summary>
/// Unlike ABP's, these fix the table names and skip ConfigureByConvention, so there is no
/// extra-properties column.
/// </summary>
public static class EventOutboxInboxModelBuilderExtensions
{
    public static void ConfigureEventOutbox(this ModelBuilder builder)
    {
        builder.Entity<OutgoingEventRecord>(b =>
        {
            b.ToTable("AbpEventOutbox");
            b.Property(x => x.EventName).IsRequired().HasMaxLength(256);
            b.HasIndex(x => x.CreationTime);
        });
    }

    public static void ConfigureEventInbox(this ModelBuilder builder)
    {
        builder.Entity<IncomingEventRecord>(b =>
        {
            b.ToTable("AbpEventInbox");
            b.Property(x => x.MessageId).IsRequired().HasMaxLength(256);
            b.Property(x => x.EventName).IsRequired().HasMaxLength(256);
            b.HasIndex(x => x.MessageId);
            b.HasIndex(x => new { x.Processed, x.CreationTime });
        });
    }
}
