/*
 * Maps the request aggregate onto EF Core tables. The request row keeps three single owned values
 * as extra columns in its own table. Its four owned collections each get a separate prefixed table
 * linked back by RequestId. Status, priority and request type are indexed, and ABP conventions are
 * applied last.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melteria.RequestsPortal.Requests;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Melteria.RequestsPortal.Configurations;

public class RequestEntityConfiguration : IEntityTypeConfiguration<RequestEntity>
{
    public void Configure(EntityTypeBuilder<RequestEntity> builder)
    {
        // Prefix and schema come from RequestsPortalDbProperties, and each child table below
        // reuses them, so changing either moves all five tables together.
        builder.ToTable(RequestsPortalDbProperties.DbTablePrefix + "Requests", RequestsPortalDbProperties.DbSchema);
        builder.HasKey(p => p.Id);
        
        // These owned types have no ToTable call, so EF Core stores their properties as columns of
        // the Requests table rather than in separate tables.
        builder.OwnsOne(p => p.EscalatedTo);
        builder.OwnsOne(p => p.Branch);
        builder.OwnsOne(p => p.Requester);

        builder.OwnsMany(p => p.Logs, logs =>
        {
            logs.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestLogs", RequestsPortalDbProperties.DbSchema);
            logs.Property(l => l.RequestId).IsRequired();
            // Each owned collection is reachable only through its request, and its rows are loaded
            // and deleted with that request.
            logs.WithOwner().HasForeignKey(l => l.RequestId);
            logs.Property(l => l.Action).IsRequired();
            logs.Property(l => l.CreatorId).IsRequired();
        });

        builder.OwnsMany(p => p.RequestHandlers, handlers =>
        {
            handlers.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestHandlers", RequestsPortalDbProperties.DbSchema);
            handlers.Property(h => h.RequestTypeId).IsRequired();
            handlers.WithOwner().HasForeignKey(h => h.RequestId);
            handlers.Property(h => h.HandlerId).IsRequired();
            handlers.Property(h => h.Name).IsRequired();
            handlers.Property(h => h.Type).IsRequired();
            handlers.Property(h => h.HandlerName).IsRequired();
        });
        
        builder.OwnsMany(p => p.AttachedFiles, files =>
        {
            files.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestAttachedFiles", RequestsPortalDbProperties.DbSchema);
            files.Property(f => f.RequestId).IsRequired();
            files.WithOwner().HasForeignKey(f => f.RequestId);
            files.Property(f => f.FileId).IsRequired();
            files.Property(f => f.FileName).IsRequired();
        });
        
        builder.OwnsMany(p => p.Comments, comments =>
        {
            comments.ToTable(RequestsPortalDbProperties.DbTablePrefix + "RequestComments", RequestsPortalDbProperties.DbSchema);
            comments.Property(c => c.Text).IsRequired();
            comments.WithOwner().HasForeignKey(c => c.RequestId);
        });
        
        // These single-column indexes back lookups that filter requests by status, priority or
        // type.
        builder.HasIndex(p => p.Status);
        builder.HasIndex(p => p.Priority);
        builder.HasIndex(p => p.RequestType);

        // Sets up ABP base-class properties, such as audit fields, for whichever ABP interfaces
        // RequestEntity implements.
        builder.ConfigureByConvention();
    }
}
