using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melteria.RequestsPortal.Requests;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Melteria.RequestsPortal.Configurations;

public class RequestEntityConfiguration : IEntityTypeConfiguration<RequestEntity>
{
    public void Configure(EntityTypeBuilder<RequestEntity> builder)
    {
        // Every table name goes through the shared prefix and schema so that all of this module's
        // tables stay together and can be renamed in one place.
        builder.ToTable(RequestsPortalDbProperties.DbTablePrefix + "Requests", RequestsPortalDbProperties.DbSchema);
        builder.HasKey(p => p.Id);
        
        // Owned single values have no table of their own. Their columns sit in the Requests table,
        // named after the navigation property by default.
        builder.OwnsOne(p => p.EscalatedTo);
        builder.OwnsOne(p => p.Branch);
        builder.OwnsOne(p => p.Requester);

        // Each owned collection gets its own table. Its rows belong to one request only and are
        // loaded and deleted with it.
        builder.OwnsMany(p => p.Logs, x =>
        {
            x.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestLogs", RequestsPortalDbProperties.DbSchema);
            x.Property(l => l.RequestId).IsRequired();
            // Rows are tied to their owning request through RequestId.
            x.WithOwner().HasForeignKey(l => l.RequestId);
            x.Property(l => l.Action).IsRequired();
            x.Property(l => l.CreatorId).IsRequired();
        });

        builder.OwnsMany(b => b.RequestHandlers, c =>
        {
            c.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestHandlers", RequestsPortalDbProperties.DbSchema);
            c.Property(s => s.RequestTypeId).IsRequired();
            c.WithOwner().HasForeignKey(b => b.RequestId);
            c.Property(s => s.HandlerId).IsRequired();
            c.Property(s => s.Name).IsRequired();
            c.Property(s => s.Type).IsRequired();
            c.Property(s => s.HandlerName).IsRequired();
        });
        
        builder.OwnsMany(b => b.AttachedFiles, c =>
        {
            c.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestAttachedFiles", RequestsPortalDbProperties.DbSchema);
            c.Property(s => s.RequestId).IsRequired();
            c.WithOwner().HasForeignKey(b => b.RequestId);
            c.Property(s => s.FileId).IsRequired();
            c.Property(s => s.FileName).IsRequired();
        });
        
        builder.OwnsMany(b => b.Comments, c =>
        {
            c.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestComments", RequestsPortalDbProperties.DbSchema);
            c.Property(x => x.Text).IsRequired();
            c.WithOwner().HasForeignKey(b => b.RequestId);
        });
        
        // These columns are the ones requests are filtered by, so each gets an index.
        builder.HasIndex(p => p.Status);
        builder.HasIndex(p => p.Priority);
        builder.HasIndex(p => p.RequestType);

        // This applies ABP's standard mappings for base entity members, such as audit fields and
        // concurrency stamp.
        builder.ConfigureByConvention();
    }
}
