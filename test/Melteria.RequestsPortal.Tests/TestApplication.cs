/*
 * Builds and tears down an ABP host for each test. CreateAsync layers in-memory settings over the
 * module's configuration. Each context comes from a fresh DI scope, and disposal drops the
 * database before shutting the host down.
 */
using Melteria.RequestsPortal.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;

namespace Melteria.RequestsPortal.Tests;

// An ABP application that loads the module, on its own test database, dropped on disposal.
public sealed class TestApplication : IAsyncDisposable
{
    private readonly IAbpApplicationWithInternalServiceProvider _application;

    private TestApplication(IAbpApplicationWithInternalServiceProvider application) => _application = application;

    public static string ConnectionString(string database) => $"Host=localhost;Username=postgres;Password=postgres;Database={database}";

    public static async Task<TestApplication> CreateAsync(Dictionary<string, string?>? settings = null)
    {
        // Without settings, the database is named rp_test_ plus a new Guid's 32 hex digits, so
        // parallel tests never share tables.
        settings ??= new() { ["ConnectionStrings:Default"] = ConnectionString("rp_test_" + Guid.NewGuid().ToString("N")) };
        // When the caller passed a dictionary, this entry is written into it too.
        settings["Abp:Telemetry:IsEnabled"] = "false";
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        // ReplaceConfiguration makes the module's GetConfiguration see these settings.
        var application = await AbpApplicationFactory.CreateAsync<RequestsPortalEntityFrameworkCoreModule>(o => o.Services.ReplaceConfiguration(configuration));
        await application.InitializeAsync();
        return new TestApplication(application);
    }

    /// <summary>
    /// The scope is never disposed, so each context lives until the host does. A new one on each
    /// call keeps reads free of entities tracked earlier.
    /// </summary>
    public IRequestsPortalDbContext NewContext() =>
        _application.ServiceProvider.CreateScope().ServiceProvider.GetRequiredService<IRequestsPortalDbContext>();

    public async Task<IRequestsPortalDbContext> NewDatabaseAsync()
    {
        var context = NewContext();
        // Builds tables from the current model, not from migrations.
        await context.Database.EnsureCreatedAsync();
        return context;
    }

    public async ValueTask DisposeAsync()
    {
        // Runs before shutdown because NewContext needs the live service provider.
        await NewContext().Database.EnsureDeletedAsync();
        await _application.ShutdownAsync();
        _application.Dispose();
    }
}
