/*
 * EF Core context for the portal, with sets for outbox events, inbox events, requests and approval
 * requests. It is also exposed as IRequestsPortalDbContext, the type the module registers and
 * callers resolve. OnModelCreating builds the model from ABP's outbox and inbox mappings, then the
 * two entity configuration classes, then one direct table mapping.
 */
using Melteria.RequestsPortal.ApprovalRequests;
using Melteria.RequestsPortal.Configurations;
using Melteria.RequestsPortal.Requests;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.DistributedEvents;

namespace Melteria.RequestsPortal.EntityFrameworkCore;

public class RequestsPortalDbContext : DbContext, IRequestsPortalDbContext
{
    /// <summary>
    /// Options come from the module's AddDbContext call, which sets Npgsql and the connection
    /// string.
    /// </summary>
    public RequestsPortalDbContext(DbContextOptions<RequestsPortalDbContext> options)
        : base(options)
    {
    }

    public DbSet<OutgoingEventRecord> OutgoingEvents { get; set; } = null!;

    public DbSet<IncomingEventRecord> IncomingEvents { get; set; } = null!;

    public DbSet<RequestEntity> Requests { get; set; } = null!;

    public DbSet<ApprovalRequestEntity> ApprovalRequests { get; set; } = null!;

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        builder.ConfigureEventOutbox();
        builder.ConfigureEventInbox();
        builder.ApplyConfiguration(new RequestEntityConfiguration());
        builder.ApplyConfiguration(new ApprovalRequestEntityConfiguration());
        // With the default prefix this maps to table RequestsPortalApprovalRequestExtensions. A
        // null DbSchema leaves it in the database's default schema.
        builder.Entity<ApprovalRequestExtension>().ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequestExtensions", RequestsPortalDbProperties.DbSchema);
    }
}
