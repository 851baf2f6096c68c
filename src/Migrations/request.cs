/*
 * EF Core migration that changes how request log rows key to their requests: it drops two foreign
 * keys, gives the log table a composite primary key, then re-creates the log-to-request foreign
 * key with cascade delete.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Melteria.RequestsPortal.Migrations
{
    /// <inheritdoc />
    public partial class request : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropped first because the same constraint name is re-added below.
            migrationBuilder.DropForeignKey(
                name: "FK_RequestsPortalRequestLogs_RequestsPortalRequests_RequestId",
                table: "RequestsPortalRequestLogs");

            // This self-reference is not re-added in this method.
            migrationBuilder.DropForeignKey(
                name: "FK_RequestsPortalRequests_RequestsPortalRequests_MasterRequest~",
                table: "RequestsPortalRequests");

            // Uniqueness applies to the (RequestId, Id) pair, so Id 1 may appear under both
            // request 5 and request 7.
            migrationBuilder.AddPrimaryKey(
                name: "PK_RequestsPortalRequestLogs",
                table: "RequestsPortalRequestLogs",
                columns: new[] { "RequestId", "Id" });

            // Cascade means deleting a request also deletes its log rows.
            migrationBuilder.AddForeignKey(
                name: "FK_RequestsPortalRequestLogs_RequestsPortalRequests_RequestId",
                table: "RequestsPortalRequestLogs",
                column: "RequestId",
                principalTable: "RequestsPortalRequests",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
