// The library's short example: the host's part (configuration, logging, registration), the
// schema, then one transfer between two savings accounts through IPgsqlUnitOfWork.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.DomainModels.Enums;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;

// Builds the configuration and services, creates the schema if the database does not exist, and
// saves two accounts for a new holder. It then moves 120 from one account to the other inside
// ExecuteTransactionsAsync, holding a group lock and both row locks while it stages a withdrawal
// record with its log and both new balances. Finally it reads the balances, the record and its log
// messages back without tracking, and pages the holder's accounts by balance. The two accounts are
// saved before the transfer so their Ids can be locked.
IConfiguration configuration = new ConfigurationBuilder()
    .AddInMemoryCollection(new Dictionary<string, string?>
    {
        ["PgsqlDbConnectionString"] = "Host=127.0.0.1;Port=55432;Username=postgres;Database=pgsql_repositories_example"
    })
    .AddEnvironmentVariables()
    .Build();

var services = new ServiceCollection();
services.AddLogging();
services.AddPostgresDbContext(configuration);
services.AddPgsqlRepositoryServices();

await using ServiceProvider provider = services.BuildServiceProvider();
await using AsyncServiceScope scope = provider.CreateAsyncScope();

PgsqlDbContext context = scope.ServiceProvider.GetRequiredService<PgsqlDbContext>();
// EnsureCreatedAsync builds the tables from the model only when the database is missing, and it
// applies no migrations.
await context.Database.EnsureCreatedAsync();

IPgsqlUnitOfWork unitOfWork = scope.ServiceProvider.GetRequiredService<IPgsqlUnitOfWork>();
var accounts = unitOfWork.Repository<SavingsAccount>();

// The holder number carries the UTC time to the millisecond, so the accounts of this run can be
// told apart from those of earlier runs against the same database. Every later read filters on it.
string holder = $"H{DateTime.UtcNow:yyMMddHHmmssfff}";
var from = new SavingsAccount { AccountHolderNumber = holder, AccountNumber = holder + "-A", AccountName = "Main savings", Currency = "USD", Balance = 500m, CreatedBy = "example" };
var to = new SavingsAccount { AccountHolderNumber = holder, AccountNumber = holder + "-B", AccountName = "Goal savings", Currency = "USD", Balance = 20m, CreatedBy = "example" };
accounts.Insert(from);
accounts.Insert(to);
// Saved before the transaction so that both rows exist when they are locked by Id below.
await unitOfWork.SaveAsync();

const decimal amount = 120m;
var groupId = Guid.NewGuid();
await unitOfWork.ExecuteTransactionsAsync(async () =>
{
    // The group lock is taken first, then the from row, then the to row. Because of the
    // short-circuit ||, a false result for from means to is never locked, and the throw ends the
    // lambda.
    await unitOfWork.AcquireTransactionGroupLockAsync(groupId);
    if (!await unitOfWork.LockEntityAsync<SavingsAccount>(from.Id) || !await unitOfWork.LockEntityAsync<SavingsAccount>(to.Id))
    {
        throw new InvalidOperationException("An account of the transfer is missing.");
    }

    // The record is built before the balances change, so OldBalance and NewBalance read 500 and
    // 380 for the 120 moved.
    var record = new TransactionRecord
    {
        AccountId = from.Id, AccountNumber = from.AccountNumber, TransactionGroupId = groupId, Amount = amount,
        OldBalance = from.Balance, NewBalance = from.Balance - amount, Currency = from.Currency,
        TransactionType = TransactionType.Withdrawal, Status = TransactionStatus.Completed, AccountType = AccountType.Savings,
        Timestamp = DateTime.UtcNow, InitiatedBy = "example", CreatedBy = "example", Reference = $"to {to.AccountNumber}",
        TransactionLogs = { new TransactionRecordLog { Status = TransactionStatus.Completed, Message = "Transfer completed", CreatedBy = "example" } }
    };
    unitOfWork.Repository<TransactionRecord>().Insert(record);

    // The lambda only stages changes in the tracker and calls no SaveAsync itself. After it, from
    // holds 380 and to holds 140.
    from.Balance -= amount;
    to.Balance += amount;
    accounts.UpdateRange([from, to]);
});

Console.WriteLine("Accounts:");
// Tracking is off, so the balances printed come from the query rather than from the tracked from
// and to objects.
foreach (var account in await accounts.GetItemsAsync<SavingsAccount>(a => a.AccountHolderNumber == holder, trackingEnabled: false))
{
    Console.WriteLine($"  {account.AccountNumber} {account.AccountName}: {account.Balance} {account.Currency}");
}

var saved = await unitOfWork.Repository<TransactionRecord>().GetItemAsync<TransactionRecord>(r => r.TransactionGroupId == groupId, trackingEnabled: false);
var logs = await unitOfWork.Repository<TransactionRecordLog>().GetItemsAsync(l => l.TransactionRecordId == saved!.Id, l => l.Message, trackingEnabled: false);
Console.WriteLine($"Transaction: {saved!.TransactionType} {saved.Amount} {saved.Currency} from {saved.AccountNumber} ({saved.OldBalance} -> {saved.NewBalance}), {saved.Status}; log: {string.Join("; ", logs)}");

// Ordered by balance with descending set and a page size of 1, the two accounts give page 1 of 2
// with a next page, and the first record is the -A account at 380.
var page = await context.Set<SavingsAccount>().AsNoTracking()
    .Where(a => a.AccountHolderNumber == holder)
    .OrderByDynamic(nameof(SavingsAccount.Balance), descending: true)
    .ToPaginatedResultAsync(pageNumber: 1, pageSize: 1);
Console.WriteLine($"Page {page.PaginationMetadata.PageNumber} of {page.PaginationMetadata.TotalPages} ({page.PaginationMetadata.TotalCount} accounts, next page: {page.PaginationMetadata.HasNextPage}): "
    + string.Join(", ", page.Records.Select(a => $"{a.AccountNumber} {a.Balance}")));
