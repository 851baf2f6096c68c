// Stand-in for ABP's Volo.Abp.Data package, which NuGet here does not serve.
using System.Reflection;

namespace Volo.Abp.Data;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ConnectionStringNameAttribute : Attribute
{
    public ConnectionStringNameAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; set; }

    public static string GetConnStringName<T>()
    {
        return typeof(T).GetCustomAttribute<ConnectionStringNameAttribute>(false)?.Name ?? typeof(T).FullName!;
    }
}
