/*
 * Runs the module end to end. It starts an ABP application around the EF Core module, saves one
 * request and one approval request, then reads both back and prints a summary line for each.
 * Writing and reading happen in separate DI scopes, so each gets its own context. The read
 * therefore comes from the database, not from objects the first context still tracks.
 */
using Melteria.RequestsPortal.ApprovalRequests;
using Melteria.RequestsPortal.EntityFrameworkCore;
using Melteria.RequestsPortal.Requests;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;

using var application = await AbpApplicationFactory.CreateAsync<RequestsPortalEntityFrameworkCoreModule>();
await application.InitializeAsync();

var request = new RequestEntity
{
    RequestType = "Leave",
    Branch = new BranchInfo { BranchId = Guid.NewGuid(), Name = "North" },
    Requester = new UserInfo { UserId = Guid.NewGuid(), Name = "Lina" },
    Logs = { new RequestLog { Action = "Created", CreatorId = Guid.NewGuid() } }
};
var approvalRequest = new ApprovalRequestEntity
{
    RequestDate = DateTime.UtcNow,
    PatientInfo = new PatientInfo { Name = "Sami", PatientId = "P-100" },
    InsuranceInfo = new InsuranceInfo { ProviderId = Guid.NewGuid(), ProviderName = "CarePlus" },
    SupportingDocuments = { new DocumentInfo { FileId = Guid.NewGuid(), FileName = "referral.pdf", CreatedDate = DateTime.UtcNow } }
};

using (var scope = application.ServiceProvider.CreateScope())
{
    var db = scope.ServiceProvider.GetRequiredService<IRequestsPortalDbContext>();
    // EnsureCreatedAsync builds tables from the current model when the database has none; it does
    // not run migrations.
    await db.Database.EnsureCreatedAsync();
    db.Requests.Add(request);
    db.ApprovalRequests.Add(approvalRequest);
    await db.SaveChangesAsync();
}

using (var scope = application.ServiceProvider.CreateScope())
{
    var db = scope.ServiceProvider.GetRequiredService<IRequestsPortalDbContext>();
    var savedRequest = await db.Requests.SingleAsync(r => r.Id == request.Id);
    var savedApproval = await db.ApprovalRequests.SingleAsync(a => a.Id == approvalRequest.Id);
    // Neither Status was set, so this prints the enum zero values: Open here and Draft on the next
    // line.
    Console.WriteLine($"Request {savedRequest.Id} ({savedRequest.RequestType}, {savedRequest.Status}): {savedRequest.Logs.Count} log(s)");
    Console.WriteLine($"Approval request {savedApproval.Id} ({savedApproval.PatientInfo.Name}, {savedApproval.Status}): {savedApproval.SupportingDocuments.Count} supporting document(s)");
}

await application.ShutdownAsync();
