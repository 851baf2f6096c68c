/*
 * Covers the module's wiring. Outbox and inbox records save to their own tables and read back
 * intact. The context takes the RequestsPortal connection string when one is present and Default
 * otherwise.
 */
using System.Text;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.DistributedEvents;

namespace Melteria.RequestsPortal.Tests;

public class ModuleTests
{
    [Fact]
    public async Task Holds_outbox_and_inbox_records()
    {
        await using var app = await TestApplication.CreateAsync();
        var db = await app.NewDatabaseAsync();
        db.OutgoingEvents.Add(new OutgoingEventRecord { EventName = "Out", EventData = Encoding.UTF8.GetBytes("o"), CreationTime = DateTime.UtcNow });
        db.IncomingEvents.Add(new IncomingEventRecord { MessageId = "m-1", EventName = "In", EventData = Encoding.UTF8.GetBytes("i"), CreationTime = DateTime.UtcNow });
        await db.SaveChangesAsync();

        var read = app.NewContext();
        var outgoing = await read.OutgoingEvents.SingleAsync();
        var incoming = await read.IncomingEvents.SingleAsync();
        Assert.Equal(("Out", "o"), (outgoing.EventName, Encoding.UTF8.GetString(outgoing.EventData)));
        Assert.Equal(("m-1", "In", "i"), (incoming.MessageId, incoming.EventName, Encoding.UTF8.GetString(incoming.EventData)));
    }

    [Theory]
    [InlineData("portal_db", "portal_db")]
    [InlineData(null, "default_db")]
    public async Task Takes_the_RequestsPortal_connection_string_else_Default(string? portal, string expected)
    {
        // Both names are fixed, not random, so disposal drops portal_db or default_db on this
        // server.
        var settings = new Dictionary<string, string?> { ["ConnectionStrings:Default"] = TestApplication.ConnectionString("default_db") };
        if (portal != null)
        {
            settings["ConnectionStrings:RequestsPortal"] = TestApplication.ConnectionString(portal);
        }

        await using var app = await TestApplication.CreateAsync(settings);
        // No query runs, so the name comes from the connection string alone. With only Default
        // set, the fallback yields default_db.
        Assert.Equal(expected, app.NewContext().Database.GetDbConnection().Database);
    }
}
