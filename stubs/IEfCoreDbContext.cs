// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which NuGet here does not serve.
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Volo.Abp.EntityFrameworkCore;

public interface IEfCoreDbContext
{
    DatabaseFacade Database { get; }

    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
