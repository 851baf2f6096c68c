/*
 * Maps the approval request entity onto relational tables for EF Core. PatientInfo, InsuranceInfo
 * and ReferringPhysician are stored inline in the main table. Five owned collections each get
 * their own table, linked back by an ApprovalRequestId column. Extensions form a one-to-many
 * relation whose rows are deleted along with their request. Every table name joins the same prefix
 * and schema constants, so all the tables sit together.
 */
using JetBrains.Annotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Melteria.RequestsPortal.ApprovalRequests;

namespace Melteria.RequestsPortal.Configurations;

public class ApprovalRequestEntityConfiguration : IEntityTypeConfiguration<ApprovalRequestEntity>
{
    public void Configure(EntityTypeBuilder<ApprovalRequestEntity> builder)
    {
        // The table name is DbTablePrefix plus a fixed suffix, placed in DbSchema; changing either
        // constant renames or moves every table configured here at once.
        builder.ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequests", RequestsPortalDbProperties.DbSchema);

        builder.HasKey(p => p.Id);

        // Configure basic properties
        builder.Property(p => p.SourceModule).HasMaxLength(64);
        // A non-unique index on SourceReferenceId lets lookups by the originating reference avoid
        // a full scan, and several requests may share one value.
        builder
            .HasIndex(p => p.SourceReferenceId);
        // These four are marked required, so their columns are created as non-nullable.
        builder.Property(p => p.VisitType).IsRequired();
        builder.Property(p => p.Status).IsRequired();
        builder.Property(p => p.Priority).IsRequired();
        builder.Property(p => p.RequestDate).IsRequired();

        // Configure text fields
        builder.Property(p => p.Notes).HasMaxLength(2000);
        // Each length becomes the column size, so reason and comment text longer than 1000
        // characters can't be stored.
        builder.Property(p => p.RejectionReason).HasMaxLength(1000);
        builder.Property(p => p.RejectionComment).HasMaxLength(1000);
        builder.Property(p => p.CancellationReason).HasMaxLength(1000);
        builder.Property(p => p.CancellationComment).HasMaxLength(1000);
        builder.Property(p => p.SuspensionComment).HasMaxLength(1000);

        // Configure nullable enum property
        builder.Property(p => p.StatusBeforeSuspension);

        // Configure Value Objects
        builder.OwnsOne(p => p.PatientInfo, patientInfo =>
        {
            // As an OwnsOne value object, PatientInfo has no table of its own; its properties
            // become columns of the ApprovalRequests table.
            patientInfo.Property(pi => pi.Name).IsRequired().HasMaxLength(200);
            patientInfo.Property(pi => pi.PatientId).IsRequired().HasMaxLength(50);
            patientInfo.Property(pi => pi.MobileNumber).HasMaxLength(20);
        });

        builder.OwnsOne(p => p.InsuranceInfo, insuranceInfo =>
        {
            insuranceInfo.Property(ii => ii.ProviderId).IsRequired();
            insuranceInfo.Property(ii => ii.ProviderName).IsRequired().HasMaxLength(200);
            insuranceInfo.Property(ii => ii.PolicyNumber).HasMaxLength(100);
            // This index is built on the ProviderId column held inside the main table, so requests
            // can be looked up by insurer.
            insuranceInfo.HasIndex(ii => ii.ProviderId);
        });

        builder.OwnsOne(p => p.ReferringPhysician, referringPhysician =>
        {
            referringPhysician.Property(rp => rp.PhysicianId).IsRequired();
            referringPhysician.Property(rp => rp.PhysicianName).IsRequired().HasMaxLength(200);
            referringPhysician.HasIndex(rp => rp.PhysicianId);
        });

        // Configure Extensions collection relationship
        builder.HasMany(p => p.Extensions)
            .WithOne()
            .HasForeignKey(e => e.ApprovalRequestId)
            .OnDelete(DeleteBehavior.Cascade);

        // Configure Supporting Documents
        builder.OwnsMany(p => p.SupportingDocuments, documents =>
        {
            // Each document row carries an ApprovalRequestId pointing at its owner, and as an
            // owned entity it can't exist without that request.
            documents.ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequestSupportingDocuments", RequestsPortalDbProperties.DbSchema);
            documents.Property(d => d.FileId).IsRequired();
            documents.Property(d => d.FileName).IsRequired().HasMaxLength(255);
            documents.Property(d => d.CreatedDate).IsRequired();
            documents.WithOwner().HasForeignKey("ApprovalRequestId");
            documents.HasIndex(d => d.FileId);
            documents.HasIndex(d => d.FileName);
        });

        // Configure Services
        builder.OwnsMany(p => p.Services, services =>
        {
            services.ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequestServices", RequestsPortalDbProperties.DbSchema);
            // Services get a separate table like the documents, indexed on ServiceId so requests
            // can be found by the service they include.
            services.Property(s => s.ServiceId).IsRequired();
            services.Property(s => s.ServiceName).IsRequired().HasMaxLength(255);
            services.WithOwner().HasForeignKey("ApprovalRequestId");
            services.HasIndex(s => s.ServiceId);
        });

        // Configure Approval Documents
        builder.OwnsMany(p => p.ApprovalDocuments, documents =>
        {
            // This collection has the same shape as the supporting documents but its own table, so
            // a file listed here is independent of one in the other lists.
            documents.ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequestApprovalDocuments", RequestsPortalDbProperties.DbSchema);
            documents.Property(d => d.FileId).IsRequired();
            documents.Property(d => d.FileName).IsRequired().HasMaxLength(255);
            documents.Property(d => d.CreatedDate).IsRequired();
            documents.WithOwner().HasForeignKey("ApprovalRequestId");
            documents.HasIndex(d => d.FileId);
            documents.HasIndex(d => d.FileName);
        });

        // Configure Rejection Documents
        builder.OwnsMany(p => p.RejectionDocuments, documents =>
        {
            documents.ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequestRejectionDocuments", RequestsPortalDbProperties.DbSchema);
            documents.Property(d => d.FileId).IsRequired();
            documents.Property(d => d.FileName).IsRequired().HasMaxLength(255);
            documents.Property(d => d.CreatedDate).IsRequired();
            documents.WithOwner().HasForeignKey("ApprovalRequestId");
            documents.HasIndex(d => d.FileId);
            documents.HasIndex(d => d.FileName);
        });

        // Configure Audit Logs
        builder.OwnsMany(p => p.AuditLogs, auditLogs =>
        {
            auditLogs.ToTable(RequestsPortalDbProperties.DbTablePrefix + "ApprovalRequestAuditLogs", RequestsPortalDbProperties.DbSchema);
            // ApprovalRequestId is both a mapped property of the log and, under the same name in
            // WithOwner, the foreign key to the owner, so the value a log carries is the link
            // itself.
            auditLogs.Property(al => al.ApprovalRequestId).IsRequired();
            auditLogs.Property(al => al.PreviousStatus).IsRequired();
            auditLogs.Property(al => al.NewStatus).IsRequired();
            auditLogs.Property(al => al.CreatorId).IsRequired().HasMaxLength(256);
            auditLogs.Property(al => al.CreatorName).IsRequired().HasMaxLength(256);
            auditLogs.Property(al => al.CreationTime).IsRequired();
            auditLogs.Property(al => al.ActionDescription).IsRequired().HasMaxLength(500);
            auditLogs.WithOwner().HasForeignKey("ApprovalRequestId");
            // The composite index fits reading one request's history in time order, e.g. filter on
            // ApprovalRequestId = x and order by CreationTime; the explicit names fix the index
            // names in the schema.
            auditLogs.HasIndex(al => new { al.ApprovalRequestId, al.CreationTime })
                .HasDatabaseName("IX_ApprovalRequestAuditLogs_ApprovalRequestId_CreationTime");
            auditLogs.HasIndex(al => al.CreatorId)
                .HasDatabaseName("IX_ApprovalRequestAuditLogs_CreatorId");
            auditLogs.HasIndex(al => al.CreationTime)
                .HasDatabaseName("IX_ApprovalRequestAuditLogs_CreationTime");
        });

        // Configure Approval-specific properties
        builder.Property(p => p.ApprovalNotes).HasMaxLength(1000);
        // Precision 18 and scale 2 allow up to 16 digits before the decimal point and 2 after it,
        // e.g. 1234567.89; PatientValue uses the same limits.
        builder.Property(p => p.InsuranceValue).HasPrecision(18, 2);
        builder.Property(p => p.PatientValue).HasPrecision(18, 2);

        // Configure indexes
        builder.HasIndex(p => p.Status);
        // Single-column indexes support filtering or sorting the request list by any one of these
        // fields.
        builder.HasIndex(p => p.Priority);
        builder.HasIndex(p => p.VisitType);
        builder.HasIndex(p => p.RequestDate);
        builder.HasIndex(p => p.SubmissionDate);
        builder.HasIndex(p => p.SubmitterId);
        builder.HasIndex(p => p.DecisionDate);
        builder.HasIndex(p => p.ExpirationDate);
        builder.HasIndex(p => p.ApproverId);
        builder.HasIndex(p => p.ApprovalTime);
        builder.HasIndex(p => p.ApprovalExpiryDate);

        // Composite indexes for better query performance
        builder.HasIndex(p => new { p.Status, p.RequestDate });
        // Leading with VisitType, this index serves filters on a visit type together with a
        // status; the index above it leads with Status, for queries that then range or sort on
        // RequestDate.
        builder.HasIndex(p => new { p.VisitType, p.Status });

        // ConfigureByConvention adds ABP's mappings for the members the entity gets from its ABP
        // base types, after the explicit setup above.
        builder.ConfigureByConvention();
    }
}
