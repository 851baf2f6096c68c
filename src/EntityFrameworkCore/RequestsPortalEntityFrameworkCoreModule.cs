/*
 * Registers the portal's EF Core context with Npgsql. The connection string is looked up under the
 * name ConnectionStringNameAttribute gives for IRequestsPortalDbContext, and under Default when
 * that name has none. ModuleTests expects the first name to be RequestsPortal.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.Modularity;

namespace Melteria.RequestsPortal.EntityFrameworkCore;

public class RequestsPortalEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var configuration = context.Services.GetConfiguration();
        var connectionString = configuration.GetConnectionString(ConnectionStringNameAttribute.GetConnStringName<IRequestsPortalDbContext>())
                               ?? configuration.GetConnectionString("Default");

        // AddDbContext registers the context as scoped, so each DI scope resolves its own
        // instance, which Program and TestApplication rely on.
        context.Services.AddDbContext<IRequestsPortalDbContext, RequestsPortalDbContext>(options => options.UseNpgsql(connectionString));
    }
}
