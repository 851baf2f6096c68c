/*
 * Round-trips approval requests through a fresh PostgreSQL database for each test.
 * NewApprovalRequest fills only the required parts. The first test adds every optional part,
 * saves, then reads back through a second context so the values come from the database. The second
 * test checks that a patient name over 200 characters is refused at save.
 */
using Melteria.RequestsPortal.ApprovalRequests;
using Microsoft.EntityFrameworkCore;

namespace Melteria.RequestsPortal.Tests;

public class ApprovalRequestTests
{
    /// <summary>
    /// Whole seconds, so PostgreSQL's microsecond precision returns the value unchanged and it
    /// compares equal after reading.
    /// </summary>
    private static readonly DateTime Date = new(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
    /// <summary>
    /// One Guid is reused for every foreign id. The two services share it and both still come back,
    /// so ServiceId is not unique within a request.
    /// </summary>
    private static readonly Guid Id = Guid.NewGuid();

    private static ApprovalRequestEntity NewApprovalRequest(string patientName) => new()
    {
        Status = ApprovalRequestStatus.Approved,
        RequestDate = Date,
        PatientInfo = new PatientInfo { Name = patientName, PatientId = "P-7", MobileNumber = "0500" },
        InsuranceInfo = new InsuranceInfo { ProviderId = Id, ProviderName = "CarePlus" }
    };

    [Fact]
    public async Task Stores_and_reads_an_approval_request_with_its_parts()
    {
        await using var app = await TestApplication.CreateAsync();
        var db = await app.NewDatabaseAsync();
        var request = NewApprovalRequest("Sami");
        request.ReferringPhysician = new PhysicianInfo { PhysicianId = Id, PhysicianName = "Dr. Noor" };
        request.Services = new() { new ServiceInfo { ServiceId = Id, ServiceName = "X-ray" }, new ServiceInfo { ServiceId = Id, ServiceName = "MRI" } };
        request.SupportingDocuments.Add(new DocumentInfo { FileId = Id, FileName = "referral.pdf", CreatedDate = Date });
        request.ApprovalDocuments.Add(new DocumentInfo { FileId = Id, FileName = "approval.pdf", CreatedDate = Date });
        request.AuditLogs.Add(new ApprovalRequestAuditLog { NewStatus = ApprovalRequestStatus.Approved, CreatorId = "u-1", CreatorName = "Huda", CreationTime = Date, ActionDescription = "Approved" });
        request.Extensions.Add(new ApprovalRequestExtension { Id = Id });
        request.InsuranceValue = 1234.567m;
        db.ApprovalRequests.Add(request);
        await db.SaveChangesAsync();

        // A new context, so nothing is served from the first context's tracking. Extensions lives
        // in its own table and needs Include, unlike the other parts.
        var read = await app.NewContext().ApprovalRequests.Include(a => a.Extensions).SingleAsync();
        // 1234.567 comes back as 1234.57, so the stored value is rounded to two decimals.
        Assert.Equal((ApprovalRequestStatus.Approved, Date, 1234.57m), (read.Status, read.RequestDate, read.InsuranceValue));
        Assert.Equal(("Sami", "P-7", "0500", Id, "CarePlus", "Dr. Noor"), (read.PatientInfo.Name, read.PatientInfo.PatientId,
            read.PatientInfo.MobileNumber, read.InsuranceInfo.ProviderId, read.InsuranceInfo.ProviderName, read.ReferringPhysician?.PhysicianName));
        // Sorted because the database returns rows in no fixed order.
        Assert.Equal(new[] { "MRI", "X-ray" }, read.Services.Select(s => s.ServiceName).Order());
        Assert.Equal("referral.pdf", Assert.Single(read.SupportingDocuments).FileName);
        // Tuple items are evaluated left to right, so Assert.Single has already passed before
        // index 0 is read.
        Assert.Equal(("approval.pdf", Date), (Assert.Single(read.ApprovalDocuments).FileName, read.ApprovalDocuments[0].CreatedDate));
        Assert.Empty(read.RejectionDocuments);
        var log = Assert.Single(read.AuditLogs);
        // ApprovalRequestId was never set on the log, yet it equals the request's Id, because
        // saving fills it from the owner.
        Assert.Equal((request.Id, ApprovalRequestStatus.Approved, "Huda", Date), (log.ApprovalRequestId, log.NewStatus, log.CreatorName, log.CreationTime));
        Assert.Equal(request.Id, Assert.Single(read.Extensions).ApprovalRequestId);
    }

    [Fact]
    public async Task Refuses_a_patient_name_over_200_characters()
    {
        await using var app = await TestApplication.CreateAsync();
        var db = await app.NewDatabaseAsync();
        // 201 characters is one over the limit. EF Core does not check string lengths itself, so
        // the database refuses the insert and EF wraps that error in DbUpdateException.
        db.ApprovalRequests.Add(NewApprovalRequest(new string('a', 201)));
        await Assert.ThrowsAsync<DbUpdateException>(() => db.SaveChangesAsync());
    }
}
