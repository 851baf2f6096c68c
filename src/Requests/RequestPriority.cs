/*
 * Three request priorities; Low is 0 and the default for new requests.
 */
namespace Melteria.RequestsPortal.Requests;

public enum RequestPriority
{
    Low,
    Medium,
    High
}
