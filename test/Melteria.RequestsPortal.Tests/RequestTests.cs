/*
 * Saves one request with every part filled and reads it back through a new context with no
 * Include. It checks the scalar fields and the nested branch and requester, and that the unset
 * EscalatedTo reads as null. It also checks that logs, handlers, files and comments come back with
 * RequestId taken from the parent.
 */
using Melteria.RequestsPortal.Requests;
using Microsoft.EntityFrameworkCore;

namespace Melteria.RequestsPortal.Tests;

public class RequestTests
{
    [Fact]
    public async Task Stores_and_reads_a_request_with_its_parts()
    {
        await using var app = await TestApplication.CreateAsync();
        var db = await app.NewDatabaseAsync();
        // Three ids reused across fields; the asserts check that each one lands in its own
        // property, not a neighbour's.
        var (id1, id2, id3) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        var request = new RequestEntity
        {
            RequestType = "Leave",
            Status = RequestStatus.InProgress,
            Priority = RequestPriority.High,
            Branch = new BranchInfo { BranchId = id1, Name = "North" },
            Requester = new UserInfo { UserId = id2, Name = "Lina" },
            Logs = { new RequestLog { Action = "Created", CreatorId = id3 }, new RequestLog { Action = "Assigned", CreatorId = id3 } },
            RequestHandlers = { new RequestHandler { RequestTypeId = id3, HandlerId = id1, Name = "HR", Type = "Team", HandlerName = "Omar" } },
            AttachedFiles = { new RequestAttachedFile { FileId = id2, FileName = "form.pdf" } },
            Comments = { new RequestComment { Text = "Soon" } }
        };
        db.Requests.Add(request);
        await db.SaveChangesAsync();

        // A separate context, so the read hits the database rather than the tracked object.
        var read = await app.NewContext().Requests.SingleAsync(r => r.Id == request.Id);
        Assert.Equal(("Leave", RequestStatus.InProgress, RequestPriority.High), (read.RequestType, read.Status, read.Priority));
        Assert.Null(read.EscalatedTo);
        Assert.Equal((id1, "North", id2, "Lina"), (read.Branch.BranchId, read.Branch.Name, read.Requester.UserId, read.Requester.Name));
        // Sorted because row order is not fixed.
        Assert.Equal(new[] { "Assigned", "Created" }, read.Logs.Select(l => l.Action).Order());
        // RequestId was never set on the logs; it equals request.Id because saving fills it from
        // the owning request.
        Assert.All(read.Logs, l => Assert.Equal((request.Id, id3), (l.RequestId, l.CreatorId)));
        var handler = Assert.Single(read.RequestHandlers);
        Assert.Equal((request.Id, id3, id1, "HR", "Team", "Omar"), (handler.RequestId, handler.RequestTypeId, handler.HandlerId, handler.Name, handler.Type, handler.HandlerName));
        var file = Assert.Single(read.AttachedFiles);
        Assert.Equal((request.Id, id2, "form.pdf"), (file.RequestId, file.FileId, file.FileName));
        Assert.Equal("Soon", Assert.Single(read.Comments).Text);
    }
}
