using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Persistence.DbContexts;

namespace PgsqlRepositories.Tests;

public class ModelTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    private static readonly string[] Tables =
    [
        "account_holder_to_accounts", "cash_at_bank_account_ledgers", "cash_at_bank_accounts",
        "cash_at_hand_account_ledgers", "cash_at_hand_accounts", "current_account_ledgers", "current_accounts",
        "gs2_account_ledgers", "gs2_accounts", "gs3_account_ledgers", "gs3_accounts",
        "individual_loan_account_ledgers", "individual_loan_accounts",
        "individual_loan_interest_account_ledgers", "individual_loan_interest_accounts",
        "investment_account_ledgers", "investment_accounts", "loan_account_ledgers", "loan_accounts",
        "loan_late_fee_account_ledgers", "loan_late_fee_accounts", "loan_loss_reserve_account_ledgers",
        "loan_loss_reserve_accounts", "loan_pocket_account_ledgers", "loan_pocket_accounts",
        "microinsurance_account_ledgers", "microinsurance_accounts", "savings_account_ledgers", "savings_accounts",
        "second_ledger_account_ledgers", "second_ledger_accounts", "settlement_accounts",
        "settlement_pocket_account_ledgers", "settlement_pocket_accounts", "transaction_analytical_records",
        "transaction_record_logs", "transaction_records"
    ];

    [Fact]
    public async Task EnsureCreated_MakesSnakeCaseTableOfEveryEntity_AndSavingsRefusesNegativeBalance()
    {
        await using var scope = database.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();
        var tables = await context.Database
            .SqlQueryRaw<string>("SELECT table_name AS \"Value\" FROM information_schema.tables WHERE table_schema = 'public' ORDER BY 1")
            .ToListAsync();
        Assert.Equal(Tables, tables);

        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        unitOfWork.Repository<SavingsAccount>().Insert(PostgresDatabase.Savings("S-NEG", -1m));
        var error = await Assert.ThrowsAsync<DbUpdateException>(unitOfWork.SaveAsync);
        Assert.Equal("ck_savings_accounts_balance_is_non_negative", Assert.IsType<PostgresException>(error.InnerException).ConstraintName);
    }
}
