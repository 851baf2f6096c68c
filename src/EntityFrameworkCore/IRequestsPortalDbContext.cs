/*
 * Defines the EF Core context for the "RequestsPortal" connection string. It exposes the request
 * and approval-request sets alongside ABP's outgoing and incoming event record sets, which back
 * the distributed event outbox and inbox.
 */
using Melteria.RequestsPortal.ApprovalRequests;
using Melteria.RequestsPortal.Configurations;
using Melteria.RequestsPortal.Requests;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.DistributedEvents;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Melteria.RequestsPortal.EntityFrameworkCore;

[ConnectionStringName("RequestsPortal")]
public interface IRequestsPortalDbContext : IEfCoreDbContext
{
    DbSet<OutgoingEventRecord> OutgoingEvents { get; }

    DbSet<IncomingEventRecord> IncomingEvents { get; }
    
    DbSet<RequestEntity> Requests { get; }
    
    DbSet<ApprovalRequestEntity> ApprovalRequests { get; }
}
