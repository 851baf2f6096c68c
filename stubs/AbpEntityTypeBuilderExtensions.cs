// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which NuGet here does not serve.
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Volo.Abp.EntityFrameworkCore.Modeling;

/// <summary>
/// Unlike ABP's, configures only concurrency stamp and creation time.
/// </summary>
public static class AbpEntityTypeBuilderExtensions
{
    public static void ConfigureByConvention(this EntityTypeBuilder b)
    {
        if (b.Metadata.FindProperty("ConcurrencyStamp") != null)
        {
            b.Property("ConcurrencyStamp").IsConcurrencyToken().HasMaxLength(40);
        }

        if (b.Metadata.FindProperty("CreationTime") != null)
        {
            b.Property("CreationTime").IsRequired();
        }
    }
}
