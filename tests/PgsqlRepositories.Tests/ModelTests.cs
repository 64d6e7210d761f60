/*
 * Runs against the real database of a PostgresDatabase fixture, one per test class, and checks the
 * schema that EnsureCreated made. It covers table names, key columns and defaults, balance check
 * constraints, relations with their foreign keys, and the keyless view mappings. The tests share
 * that database, so each uses its own account-number prefix. Refused asserts a failed save and
 * clears the tracker, so later saves in the same scope do not retry the rejected rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.DomainModels.Enums;
using PgsqlRepositories.Persistence.DbContexts;
using static PgsqlRepositories.Tests.PostgresDatabase;

namespace PgsqlRepositories.Tests;

public class ModelTests(PostgresDatabase database) : IClassFixture<PostgresDatabase>
{
    /// <summary>
    /// Kept in ordinal order, because it is compared against the queried names sorted with
    /// StringComparer.Ordinal. For example, "cash_at_bank_account_ledgers" comes before
    /// "cash_at_bank_accounts" because '_' sorts below 's'.
    /// </summary>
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
        // EF Core maps a raw query of a scalar type from a column named Value, hence the alias.
        var tables = await context.Database
            .SqlQueryRaw<string>("SELECT table_name AS \"Value\" FROM information_schema.tables WHERE table_schema = 'public'")
            .ToListAsync();
        // The comparison is exact, so a missing table and an extra table in the public schema both
        // fail it.
        Assert.Equal(Tables, tables.Order(StringComparer.Ordinal));

        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        unitOfWork.Repository<SavingsAccount>().Insert(PostgresDatabase.Savings("S-NEG", -1m));
        // The database's refusal surfaces as a DbUpdateException wrapping the PostgresException
        // that names the check constraint.
        var error = await Assert.ThrowsAsync<DbUpdateException>(unitOfWork.SaveAsync);
        Assert.Equal("ck_savings_accounts_balance_is_non_negative", Assert.IsType<PostgresException>(error.InnerException).ConstraintName);
    }

    private static async Task<PostgresException> Refused(IPgsqlUnitOfWork unitOfWork)
    {
        var error = await Assert.ThrowsAsync<DbUpdateException>(unitOfWork.SaveAsync);
        // A failed SaveChanges leaves the rejected entities in the tracker, and clearing it keeps
        // the next SaveAsync in this scope from sending them again.
        unitOfWork.ClearChangeTracker();
        return Assert.IsType<PostgresException>(error.InnerException);
    }

    [Fact]
    public async Task Keys_AreTypeNamedUuidsWithGeneratedDefaults()
    {
        await using var scope = database.CreateScope();
        // Each row joins a primary-key constraint to its column and reads back "table column type
        // default" as one string.
        var keys = await scope.ServiceProvider.GetRequiredService<PgsqlDbContext>().Database.SqlQueryRaw<string>(
            "SELECT k.table_name || ' ' || k.column_name || ' ' || c.data_type || ' ' || c.column_default AS \"Value\" " +
            "FROM information_schema.table_constraints t " +
            "JOIN information_schema.key_column_usage k ON k.constraint_name = t.constraint_name AND k.table_name = t.table_name " +
            "JOIN information_schema.columns c ON c.table_name = k.table_name AND c.column_name = k.column_name " +
            "WHERE t.constraint_type = 'PRIMARY KEY' AND t.table_schema = 'public'").ToListAsync();
        // Every listed table name ends in "s", and dropping that character names its key column.
        // For example, "savings_accounts" gives "savings_account_id uuid uuid_generate_v4()".
        Assert.Equal(Tables.Select(table => $"{table} {table[..^1]}_id uuid uuid_generate_v4()"), keys.Order(StringComparer.Ordinal));

        // create_date left to the database is the insert's instant in a session of any time zone.
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();
        // Opening the connection explicitly keeps EF Core on one session, so the time zone set
        // next still applies when SaveChangesAsync runs.
        await context.Database.OpenConnectionAsync();
        await context.Database.ExecuteSqlRawAsync("SET TIME ZONE 'Asia/Kathmandu'");
        var account = Savings("K-NOW");
        context.Add(account);
        await context.SaveChangesAsync();
        // The database-filled create date must fall within the last minute in UTC even though the
        // session's time zone is not UTC.
        Assert.InRange(account.CreateDate, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
    }

    [Fact]
    public async Task BalanceChecks_FollowEachAccountsSign()
    {
        await using var scope = database.CreateScope();
        var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        // The loan at balance 0 and the microinsurance account at -10 are both accepted by the
        // first save.
        var loan = Account<LoanAccount>("BC-LOAN");
        unitOfWork.Repository<LoanAccount>().Insert(loan);
        unitOfWork.Repository<MicroinsuranceAccount>().Insert(Account<MicroinsuranceAccount>("BC-MICRO", -10m));
        await unitOfWork.SaveAsync();

        var positive = Account<SecondLedgerAccount>("BC-SECOND", 10m);
        // Linked to the loan saved above, so the balance check named in the assertion is the
        // constraint the insert is expected to break.
        positive.LoanAccountId = loan.Id;
        unitOfWork.Repository<SecondLedgerAccount>().Insert(positive);
        Assert.Equal("ck_second_ledger_accounts_balance_is_non_positive", (await Refused(unitOfWork)).ConstraintName);
        // The earlier save is untouched by the refused one, and the projection reads back -10,
        // which shows a negative microinsurance balance is kept.
        Assert.Equal(-10m, (await unitOfWork.Repository<MicroinsuranceAccount>().GetItemAsync(a => a.AccountNumber == "BC-MICRO", a => a.Balance)));
    }

    [Fact]
    public async Task Relations_ReadBackWithTheirChildren_AndRefuseAnOrphanLog()
    {
        // The writes happen in a scope that is disposed before reading, so the reads in the new
        // scope come from the database rather than from objects this scope tracks.
        await using (var scope = database.CreateScope())
        {
            var unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
            var loan = Account<LoanAccount>("RL-LOAN");
            loan.LateFeeAccount = Account<LoanLateFeeAccount>("RL-FEE");
            loan.LoanPocketAccount = Account<LoanPocketAccount>("RL-POCKET");
            loan.SecondLedgerAccount = Account<SecondLedgerAccount>("RL-SECOND", -3m);
            unitOfWork.Repository<LoanAccount>().Insert(loan);
            var individualLoan = Account<IndividualLoanAccount>("RL-IND");
            individualLoan.InterestAccount = Account<IndividualLoanInterestAccount>("RL-INTEREST");
            unitOfWork.Repository<IndividualLoanAccount>().Insert(individualLoan);
            unitOfWork.Repository<TransactionRecord>().Insert(new TransactionRecord
            {
                AccountId = loan.Id, AccountNumber = "RL-LOAN", Amount = 3m, Currency = "USD", TransactionType = TransactionType.Withdrawal,
                AccountType = AccountType.Savings, Timestamp = DateTime.UtcNow, InitiatedBy = "test", CreatedBy = "test", Reference = "RL",
                TransactionLogs = { new TransactionRecordLog { Message = "started", CreatedBy = "test" }, new TransactionRecordLog { Message = "done", CreatedBy = "test" } }
            });
            // One save writes the whole graph: the loan with its three child accounts, the
            // individual loan with its interest account, and the record with its two logs.
            await unitOfWork.SaveAsync();
        }

        await using var readScope = database.CreateScope();
        var context = readScope.ServiceProvider.GetRequiredService<PgsqlDbContext>();
        var readLoan = await context.Set<LoanAccount>().Include(l => l.LateFeeAccount).Include(l => l.LoanPocketAccount)
            .Include(l => l.SecondLedgerAccount).SingleAsync(l => l.AccountNumber == "RL-LOAN");
        Assert.Equal(("RL-FEE", "RL-POCKET", "RL-SECOND", -3m),
            (readLoan.LateFeeAccount.AccountNumber, readLoan.LoanPocketAccount.AccountNumber, readLoan.SecondLedgerAccount.AccountNumber, readLoan.SecondLedgerAccount.Balance));
        var readIndividual = await context.Set<IndividualLoanAccount>().Include(l => l.InterestAccount).SingleAsync(l => l.AccountNumber == "RL-IND");
        Assert.Equal("RL-INTEREST", readIndividual.InterestAccount.AccountNumber);

        var unitOfWorkRead = readScope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
        Guid recordId = await unitOfWorkRead.Repository<TransactionRecord>().GetItemAsync(r => r.Reference == "RL", r => r.Id);
        var logs = await unitOfWorkRead.Repository<TransactionRecordLog>().GetItemsAsync(l => l.TransactionRecordId == recordId, l => l.Message);
        // No order is requested from the query, so the messages are sorted before comparing.
        Assert.Equal(["done", "started"], logs.Order());

        // The random TransactionRecordId matches no record, so the insert is refused with SQLSTATE
        // foreign_key_violation.
        unitOfWorkRead.Repository<TransactionRecordLog>().Insert(new TransactionRecordLog { Message = "orphan", CreatedBy = "test", TransactionRecordId = Guid.NewGuid() });
        Assert.Equal(PostgresErrorCodes.ForeignKeyViolation, (await Refused(unitOfWorkRead)).SqlState);
    }

    [Fact]
    public async Task Views_AreKeylessReadsOfTheirSnakeCaseViews()
    {
        await using var scope = database.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();
        // ToQueryString only renders the SQL, so no view needs to exist on the server.
        string[] queries =
        [
            context.Set<DailyLoanRecoveryView>().ToQueryString(), context.Set<DailyLoanRecoveryRealTimeView>().ToQueryString(),
            context.Set<DailyLoanDisbursementView>().ToQueryString(), context.Set<DailyLoanDisbursementRealTimeView>().ToQueryString()
        ];
        // The first regex takes the name after FROM, and the second takes the first total_ column
        // read through a table alias.
        Assert.Equal(
            ["daily_loan_recovery_views total_recovered_amount", "daily_loan_recovery_real_time_views total_recovered_amount",
             "daily_loan_disbursement_views total_disbursed_amount", "daily_loan_disbursement_real_time_views total_disbursed_amount"],
            queries.Select(sql => System.Text.RegularExpressions.Regex.Match(sql, @"FROM (\w+)").Groups[1].Value + " "
                + System.Text.RegularExpressions.Regex.Match(sql, @"\.(total_\w+)").Groups[1].Value));
        Assert.All(queries, sql => Assert.Contains("d.account_owner_number", sql));
        // A null primary key means each view type is mapped as keyless.
        Assert.All(new[] { typeof(DailyLoanRecoveryView), typeof(DailyLoanRecoveryRealTimeView), typeof(DailyLoanDisbursementView), typeof(DailyLoanDisbursementRealTimeView) },
            type => Assert.Null(context.Model.FindEntityType(type)!.FindPrimaryKey()));
    }
}
