/*
 * Wraps one PgsqlDbContext in a unit of work. Callers fetch cached generic repositories, and
 * ExecuteTransactionsAsync runs their delegates in order inside a single database transaction. It
 * then saves and commits, or rolls back and clears tracked changes if any step fails. The open
 * transaction lives in _dbContextTransaction, which only the private begin, commit and rollback
 * steps set and reset. The row-lock and advisory-lock methods check that field, so they work only
 * when called from inside those delegates, and PostgreSQL releases their locks when the
 * transaction ends.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using PgsqlRepositories.Contracts.Repositories;
using PgsqlRepositories.Contracts.UnitOfWork;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Persistence.DbContexts;
using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;

namespace PgsqlRepositories.Persistence.UnitOfWork;

public class PgsqlUnitOfWork : IPgsqlUnitOfWork, IAsyncDisposable
{
    /// <summary>
    /// Prefix hashed together with the group GUID to derive advisory lock keys; changing it changes
    /// every key, so code using another prefix would not block on the same group.
    /// </summary>
    private const string TransactionGroupLockNamespace = "l2-fin-transaction-group:";

    private readonly ILogger<PgsqlUnitOfWork> _logger;
    private readonly PgsqlDbContext _context;
    private readonly IServiceProvider _serviceProvider;
    private readonly Dictionary<Type, object> _repositories = [];

    private IDbContextTransaction? _dbContextTransaction;

    public PgsqlUnitOfWork(ILogger<PgsqlUnitOfWork> logger, PgsqlDbContext context, IServiceProvider serviceProvider)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _context = context ?? throw new ArgumentNullException(nameof(context));
        _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
    }

    /// <summary>
    /// Returns the same repository instance for a given T for the lifetime of this unit of work;
    /// only the first call per type asks the service provider, which throws if none is registered.
    /// </summary>
    public IPgsqlGenericRepository<T> Repository<T>() where T : class
    {
        Type type = typeof(T);
        if (!_repositories.TryGetValue(type, out object? repository))
        {
            repository = _serviceProvider.GetRequiredService<IPgsqlGenericRepository<T>>();
            _repositories[type] = repository;
        }

        return (IPgsqlGenericRepository<T>)repository;
    }

    /// <summary>
    /// Takes a row lock with SELECT ... FOR UPDATE, built from EF Core model metadata for TModel.
    /// It returns false when no row has that id, and then nothing is locked. Otherwise other
    /// transactions that try to lock or update that row wait until this transaction ends.
    /// </summary>
    public async Task<bool> LockEntityAsync<TModel>(Guid id, CancellationToken cancellationToken = default) where TModel : TEntity
    {
        if (id == Guid.Empty)
        {
            throw new ArgumentException("A non-empty entity ID is required.", nameof(id));
        }

        EnsureActiveTransaction();

        var entityType = _context.Model.FindEntityType(typeof(TModel))
            ?? throw new InvalidOperationException($"{typeof(TModel).Name} is not part of the PostgreSQL model.");
        var table = entityType.GetTableName()
            ?? throw new InvalidOperationException($"{typeof(TModel).Name} is not mapped to a table.");
        var key = entityType.FindPrimaryKey()
            ?? throw new InvalidOperationException($"{typeof(TModel).Name} does not have a primary key.");

        if (key.Properties.Count != 1)
        {
            throw new InvalidOperationException($"{typeof(TModel).Name} must have a single-column primary key to use row locking.");
        }

        var schema = entityType.GetSchema();
        var storeObject = StoreObjectIdentifier.Table(table, schema);
        var keyColumn = key.Properties[0].GetColumnName(storeObject)
            ?? throw new InvalidOperationException($"The primary key for {typeof(TModel).Name} is not mapped to a table column.");

        var sqlGenerationHelper = _context.GetService<ISqlGenerationHelper>();
        var delimitedTable = sqlGenerationHelper.DelimitIdentifier(table, schema);
        var delimitedKeyColumn = sqlGenerationHelper.DelimitIdentifier(keyColumn);
        // Identifiers are delimited by the provider helper, while the id goes in as parameter {0};
        // the doubled braces yield a literal {0} for SqlQueryRaw, and the alias Value is the
        // column SqlQueryRaw<int> reads.
        var sql = $"SELECT 1 AS \"Value\" FROM {delimitedTable} WHERE {delimitedKeyColumn} = {{0}} FOR UPDATE";

        var lockedRows = await _context.Database.SqlQueryRaw<int>(sql, id).ToListAsync(cancellationToken);
        return lockedRows.Count > 0;
    }

    /// <summary>
    /// pg_advisory_xact_lock blocks until no other transaction holds the same key and is released
    /// automatically at commit or rollback, so there is no unlock call and the result rows are
    /// discarded.
    /// </summary>
    public async Task AcquireTransactionGroupLockAsync(Guid transactionGroupId, CancellationToken cancellationToken = default)
    {
        if (transactionGroupId == Guid.Empty)
        {
            throw new ArgumentException("A non-empty transaction group ID is required.", nameof(transactionGroupId));
        }

        EnsureActiveTransaction();

        long lockKey = CreateTransactionGroupLockKey(transactionGroupId);
        await _context.Database.SqlQueryRaw<int>(
            "SELECT 1 AS \"Value\" FROM pg_advisory_xact_lock({0})",
            lockKey).ToListAsync(cancellationToken);
    }

    public void ClearChangeTracker()
    {
        _context.ChangeTracker.Clear();
    }

    public async Task SaveAsync()
    {
        _logger.LogInformation("Saving changes to the database.");

        try
        {
            await _context.SaveChangesAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error occurred while saving database changes.");
            throw;
        }
    }

    public async Task ExecuteTransactionsAsync(params Func<Task>[] operations)
    {
        if (operations == null || operations.Length == 0)
        {
            throw new ArgumentException("At least one operation must be provided.", nameof(operations));
        }

        if (operations.Any(operation => operation == null))
        {
            throw new ArgumentException("Transaction operations cannot contain null delegates.", nameof(operations));
        }

        _logger.LogInformation("Executing multiple operations in a transaction.");

        // This runs outside the try, so an already active transaction makes it throw without
        // calling RollbackAsync. A nested call made from inside an operation fails here and makes
        // the outer call roll back.
        await BeginTransactionAsync();

        try
        {
            foreach (var operation in operations)
            {
                await operation();
            }

            await SaveAsync();
            await CommitAsync();
            _logger.LogInformation("All operations executed successfully and transaction committed.");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error occurred while executing operations in a transaction. Transaction rolled back.");
            // Runs for failures in the operations, SaveAsync and CommitAsync alike; if CommitAsync
            // threw, the transaction was not yet disposed and is disposed here.
            await RollbackAsync();
            throw;
        }
    }

    private async Task BeginTransactionAsync()
    {
        if (_dbContextTransaction is not null || _context.Database.CurrentTransaction is not null)
        {
            throw new InvalidOperationException("A unit-of-work transaction is already active.");
        }

        _logger.LogInformation("Beginning a new database transaction.");
        _dbContextTransaction = await _context.Database.BeginTransactionAsync();
    }

    private async Task CommitAsync()
    {
        _logger.LogInformation("Committing the database transaction.");
        await _dbContextTransaction!.CommitAsync();
        await _dbContextTransaction.DisposeAsync();
        _dbContextTransaction = null;
    }

    /// <summary>
    /// Never throws: rollback and dispose errors are only logged, so the caller's rethrow reports
    /// the original failure.
    /// </summary>
    private async Task RollbackAsync()
    {
        _logger.LogWarning("Rolling back the database transaction due to an error.");
        try
        {
            if (_dbContextTransaction is not null)
            {
                await _dbContextTransaction.RollbackAsync();
            }
        }
        catch (Exception rollbackException)
        {
            _logger.LogError(rollbackException, "The database transaction could not be rolled back cleanly.");
        }
        finally
        {
            // Clears tracked entities even when the rollback failed, so a later SaveAsync cannot
            // write changes left by the failed operations.
            ClearChangeTracker();
            if (_dbContextTransaction is not null)
            {
                try
                {
                    await _dbContextTransaction.DisposeAsync();
                }
                catch (Exception disposeException)
                {
                    _logger.LogError(disposeException, "The rolled-back database transaction could not be disposed cleanly.");
                }
            }
            _dbContextTransaction = null;
        }
    }

    private void EnsureActiveTransaction()
    {
        // Both must be set: a transaction begun on the context outside this class does not count,
        // and neither does a field whose context transaction has ended.
        if (_dbContextTransaction is null || _context.Database.CurrentTransaction is null)
        {
            throw new InvalidOperationException("Row and advisory locks require an active unit-of-work transaction.");
        }
    }

    /// <summary>
    /// The prefix plus the GUID in "D" format (hyphenated, 36 characters) is UTF-8 encoded and
    /// hashed with SHA-256, and the first 8 of the 32 hash bytes are read as a big-endian signed
    /// long. The same GUID therefore gives the same key in every process, and different GUIDs share
    /// a key only on a hash collision.
    /// </summary>
    private static long CreateTransactionGroupLockKey(Guid transactionGroupId)
    {
        var seed = Encoding.UTF8.GetBytes(TransactionGroupLockNamespace + transactionGroupId.ToString("D"));
        Span<byte> hash = stackalloc byte[SHA256.HashSizeInBytes];
        SHA256.HashData(seed, hash);
        return BinaryPrimitives.ReadInt64BigEndian(hash);
    }

    /// <summary>
    /// Disposes any open transaction first and then the injected context itself, so the context
    /// must not be used after this.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_dbContextTransaction is not null)
        {
            await _dbContextTransaction.DisposeAsync();
            _dbContextTransaction = null;
        }

        await _context.DisposeAsync();
        GC.SuppressFinalize(this);
    }
}
