/*
 * Registers the PostgreSQL DbContext and the repository types with dependency injection, all
 * scoped so one instance is shared per scope. AddPostgresDbContext reads the connection string and
 * throws at startup when it is missing or blank; AddPgsqlRepositoryServices registers the
 * repository and unit-of-work types but not the context.
 */
namespace PgsqlRepositories.Extensions;

using PgsqlRepositories.Persistence.DbContexts;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.Persistence.UnitOfWork;
using PgsqlRepositories.Contracts.Repositories;
using PgsqlRepositories.Persistence.Repositories;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;

public static class PgsqlRepositoryServiceCollector
{
    public static IServiceCollection AddPostgresDbContext(this IServiceCollection services, IConfiguration configuration)
    {
        string? connectionString = configuration["PgsqlDbConnectionString"];

        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new InvalidOperationException("PostgreSQL connection string 'PgsqlDbConnectionString' is not configured.");
        }

        services.AddDbContext<PgsqlDbContext>(options => options.UseNpgsql(connectionString), ServiceLifetime.Scoped, ServiceLifetime.Scoped);

        return services;
    }

    public static void AddPgsqlRepositoryServices(this IServiceCollection serviceCollection)
    {
        // Open generic registration: resolving IPgsqlGenericRepository<Foo> creates
        // PgsqlGenericRepository<Foo>.
        serviceCollection.AddScoped(
            typeof(IPgsqlGenericRepository<>),
            typeof(PgsqlGenericRepository<>)
        );

        serviceCollection.AddScoped<IPgsqlUnitOfWork, PgsqlUnitOfWork>();
    }
}
