/*
 * Checks the migration named request against a database built by hand. The SQL creates the two
 * tables in the shape the migration starts from: requests with a self-referencing MasterRequestId
 * key, and a log table with no primary key. After MigrateAsync, the test checks that duplicate log
 * rows are refused and that deleting a request removes its logs. It also checks that the
 * MasterRequestId foreign key is gone.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Npgsql;

namespace Melteria.RequestsPortal.Tests;

public class MigrationTests
{
    [Fact]
    public async Task Applies_the_request_migration_to_the_version_before_it()
    {
        await using var app = await TestApplication.CreateAsync();
        var db = app.NewContext();
        // Creates only the empty database; EnsureCreated would build the current model's tables
        // instead of the older shape this test needs.
        await db.Database.GetService<IRelationalDatabaseCreator>().CreateAsync();
        await db.Database.ExecuteSqlRawAsync("""
            CREATE TABLE "RequestsPortalRequests" (
                "Id" uuid PRIMARY KEY,
                "MasterRequestId" uuid NULL,
                CONSTRAINT "FK_RequestsPortalRequests_RequestsPortalRequests_MasterRequest~" FOREIGN KEY ("MasterRequestId") REFERENCES "RequestsPortalRequests" ("Id"));
            CREATE TABLE "RequestsPortalRequestLogs" (
                "Id" uuid NOT NULL,
                "RequestId" uuid NOT NULL,
                CONSTRAINT "FK_RequestsPortalRequestLogs_RequestsPortalRequests_RequestId" FOREIGN KEY ("RequestId") REFERENCES "RequestsPortalRequests" ("Id"));
            """);

        await db.Database.MigrateAsync();

        Assert.Contains("20250529214627_request", await db.Database.GetAppliedMigrationsAsync());
        var (requestId, logId) = (Guid.NewGuid(), Guid.NewGuid());
        // Interpolated ExecuteSqlAsync sends the braced values as parameters, not as SQL text.
        await db.Database.ExecuteSqlAsync($"""INSERT INTO "RequestsPortalRequests" ("Id") VALUES ({requestId})""");
        await db.Database.ExecuteSqlAsync($"""INSERT INTO "RequestsPortalRequestLogs" ("Id", "RequestId") VALUES ({logId}, {requestId})""");
        var duplicate = await Assert.ThrowsAsync<PostgresException>(() =>
            db.Database.ExecuteSqlAsync($"""INSERT INTO "RequestsPortalRequestLogs" ("Id", "RequestId") VALUES ({logId}, {requestId})"""));
        // The same Id and RequestId pair inserted twice now fails with a unique violation, which
        // the hand-made log table alone would have allowed.
        Assert.Equal(PostgresErrorCodes.UniqueViolation, duplicate.SqlState);

        await db.Database.ExecuteSqlAsync($"""DELETE FROM "RequestsPortalRequests" WHERE "Id" = {requestId}""");
        // count(*) is bigint in PostgreSQL, hence the int cast; SqlQuery of a scalar reads the
        // column named Value.
        Assert.Equal(0, await db.Database.SqlQuery<int>($"""SELECT count(*)::int AS "Value" FROM "RequestsPortalRequestLogs" WHERE "RequestId" = {requestId}""").SingleAsync());

        // MasterRequestId points at no row, and the hand-made table had a foreign key on it, so
        // this insert passes only because the migration dropped that key.
        await db.Database.ExecuteSqlAsync($"""INSERT INTO "RequestsPortalRequests" ("Id", "MasterRequestId") VALUES ({Guid.NewGuid()}, {Guid.NewGuid()})""");
    }
}
