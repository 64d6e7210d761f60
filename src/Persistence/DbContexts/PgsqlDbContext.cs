/*
 * Builds the EF Core model for PostgreSQL. It declares two database extensions, applies the entity
 * configurations found in this assembly, and then gives tables and columns snake_case names.
 */
using PgsqlRepositories.Constants;

namespace PgsqlRepositories.Persistence.DbContexts;

/// <summary>
/// The PostgreSQL context: every IEntityTypeConfiguration of this assembly, with snake_case names.
/// </summary>
public class PgsqlDbContext : DbContext
{
    public PgsqlDbContext(DbContextOptions<PgsqlDbContext> options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.HasPostgresExtension(PgsqlMigrationConstants.TimescaleDbExtensionName);
        modelBuilder.HasPostgresExtension(PgsqlMigrationConstants.UuidGeneratorExtensionName);
        modelBuilder.ApplyConfigurationsFromAssembly(typeof(PgsqlDbContext).Assembly);
        // This runs after ApplyConfigurationsFromAssembly, so the entity types those
        // configurations add are already in the model when names are set.
        modelBuilder.UseSnakeCaseNamingConvention();
    }
}
