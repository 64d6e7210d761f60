/*
 * An xUnit class fixture that gives one test class its own database on the configured server.
 * Services stays unset until InitializeAsync builds the host registration for the unique
 * connection string and runs EnsureCreated. DisposeAsync then deletes the database and disposes
 * the provider. Tests open scopes through CreateScope after initialisation, and they build
 * entities with Account and Savings, which fill in every field the tests do not vary.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

/// <summary>
/// A database of one test class's own on the server that PgsqlDbConnectionString names (by default
/// the local server of scripts/postgres.sh), made with EnsureCreated and dropped after.
/// </summary>
public sealed class PostgresDatabase : IAsyncLifetime
{
    public const string DefaultConnectionString = "Host=127.0.0.1;Port=55432;Username=postgres;Database=pgsql_repositories";

    /// <summary>
    /// The server comes from the environment variable, or from the default when it is unset. The
    /// database name always gets a new 32-hex-digit suffix, so each fixture instance works in a
    /// separate database.
    /// </summary>
    public string ConnectionString { get; } = new NpgsqlConnectionStringBuilder(
        Environment.GetEnvironmentVariable("PgsqlDbConnectionString") ?? DefaultConnectionString)
    { Database = "pgsql_repositories_test_" + Guid.NewGuid().ToString("N") }.ConnectionString;

    /// <summary>
    /// Set in InitializeAsync, and null before that call.
    /// </summary>
    public ServiceProvider Services { get; private set; } = null!;

    /// <summary>The registration a host makes, with the given setting.</summary>
    public static ServiceProvider BuildServices(string? connectionString)
    {
        // Only the in-memory setting is used here, so the connection string passed in is the one
        // the context receives.
        IConfiguration configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["PgsqlDbConnectionString"] = connectionString })
            .Build();
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddPostgresDbContext(configuration);
        services.AddPgsqlRepositoryServices();
        return services.BuildServiceProvider();
    }

    public AsyncServiceScope CreateScope() => Services.CreateAsyncScope();

    /// <summary>
    /// Every account gets holder "H1", "USD", and its number as its name. Tests keep their rows
    /// apart by the account number.
    /// </summary>
    public static T Account<T>(string accountNumber, decimal balance = 0m) where T : TransactionAccountBase, new() => new()
    {
        AccountHolderNumber = "H1", AccountNumber = accountNumber, AccountName = accountNumber,
        Currency = "USD", Balance = balance, CreatedBy = "test"
    };

    public static SavingsAccount Savings(string accountNumber, decimal balance = 0m) => Account<SavingsAccount>(accountNumber, balance);

    public async Task InitializeAsync()
    {
        Services = BuildServices(ConnectionString);
        await using var scope = CreateScope();
        await scope.ServiceProvider.GetRequiredService<PgsqlDbContext>().Database.EnsureCreatedAsync();
    }

    public async Task DisposeAsync()
    {
        // The deletion runs in a scope of its own that is disposed before the provider it came
        // from.
        await using (var scope = CreateScope())
        {
            await scope.ServiceProvider.GetRequiredService<PgsqlDbContext>().Database.EnsureDeletedAsync();
        }
        await Services.DisposeAsync();
    }
}
