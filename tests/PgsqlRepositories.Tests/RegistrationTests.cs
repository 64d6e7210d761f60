/*
 * Resolves the unit of work and a generic repository from one scope and checks that a row inserted
 * through the repository is committed by the unit of work's save. It then checks that building
 * services with a blank connection setting fails with an error that names the setting.
 */
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Contracts.Repositories;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;

namespace PgsqlRepositories.Tests;

public class RegistrationTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    [Fact]
    public async Task Registration_ResolvesServicesThatReachTheServer_AndRequiresTheSetting()
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        var repository = scope.ServiceProvider.GetRequiredService<IPgsqlGenericRepository<SavingsAccount>>();
        repository.Insert(PostgresDatabase.Savings("REG-1"));
        // The insert was queued on the directly resolved repository, so the check below passes
        // only if this save writes that same pending change.
        await unitOfWork.SaveAsync();
        Assert.True(await unitOfWork.Repository<SavingsAccount>().ExistsAsync(a => a.AccountNumber == "REG-1"));

        // A whitespace-only value counts as missing.
        var error = Assert.Throws<InvalidOperationException>(() => PostgresDatabase.BuildServices(" "));
        Assert.Contains("PgsqlDbConnectionString", error.Message);
    }
}
