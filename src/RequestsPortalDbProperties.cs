/*
 * Prefix and schema applied to portal table names; a null schema means the database default.
 */
namespace Melteria.RequestsPortal;

public static class RequestsPortalDbProperties
{
    public static string DbTablePrefix { get; set; } = "RequestsPortal";

    public static string? DbSchema { get; set; } = null;
}
