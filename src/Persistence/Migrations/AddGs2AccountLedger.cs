/*
 * Creates the gs2_account_ledgers table, then converts it into a TimescaleDB hypertable keyed on
 * create_date and partitioned by account_id, and adds compression and retention policies. The
 * conversion steps take their names from the Gs2AccountLedger entity mapping, while creation and
 * the final drop use literal names, so both must agree. Down undoes Up in reverse: policies,
 * chunks, detaching, then the table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Persistence.DbContexts;
using PgsqlRepositories.Shared;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations;

/// <inheritdoc />
[DbContext(typeof(PgsqlDbContext))]
[Migration("20260818084648_AddGs2AccountLedger")]
public partial class AddGs2AccountLedger : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // create_date defaults to now() and becomes the time column below, so rows inserted
        // without it fall into the current chunk; uuid_generate_v4() needs the uuid-ossp extension
        // installed.
        migrationBuilder.CreateTable(
            name: "gs2_account_ledgers",
            columns: table => new
            {
                gs2_account_ledger_id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "uuid_generate_v4()"),
                create_date = table.Column<DateTime>(type: "timestamptz", nullable: false, defaultValueSql: "now()"),
                gs2_account_ledger_request = table.Column<string>(type: "text", nullable: false),
                inserted_date = table.Column<DateTime>(type: "timestamptz", nullable: true),
                gs2_account_ledger_result = table.Column<string>(type: "text", nullable: true),
                transaction_result = table.Column<bool>(type: "boolean", nullable: false),
                transaction_id = table.Column<Guid>(type: "uuid", nullable: false),
                account_id = table.Column<Guid>(type: "uuid", nullable: false),
                error_message = table.Column<string>(type: "text", nullable: false),
                transaction_changed_id = table.Column<Guid>(type: "uuid", nullable: false),
                gs2_amount = table.Column<decimal>(type: "numeric(18,2)", precision: 18, scale: 2, nullable: false),
                before_gs2_amount = table.Column<decimal>(type: "numeric(18,2)", precision: 18, scale: 2, nullable: false)
            },
            constraints: table =>
            {
                // Dropped again below under the name pk_{tableName}, so that drop succeeds only if
                // the entity's table name resolves to gs2_account_ledgers.
                table.PrimaryKey(name: "pk_gs2_account_ledgers",
                    x => x.gs2_account_ledger_id);
            });

        var tableName = EntityHelper<Gs2AccountLedger>.TableName();
        // These must resolve to the create_date and account_id columns created above, or the
        // hypertable and compression calls target missing columns.
        var timeColumnName = EntityHelper<Gs2AccountLedger>.ColumnName(entry => entry.CreateDate);
        var accountIdColumnName = EntityHelper<Gs2AccountLedger>.ColumnName(entry => entry.AccountId);

        //----------------------------------------
        // ハイパーテーブルへ変換する
        //----------------------------------------
        migrationBuilder.DropPrimaryKey(
            name: $"pk_{tableName}",
            table: tableName);

        // The key is dropped first because TimescaleDB requires unique constraints to include the
        // partitioning columns, and a key on the id alone would block conversion; migrateData is
        // false because the new table holds no rows.
        migrationBuilder.CreateHypertable(
            tableName: tableName,
            timeColumn: timeColumnName,
            partitionColumn: accountIdColumnName,
            chunkTimeInterval: "1 day",
            migrateData: false);

        //----------------------------------------
        // 圧縮ポリシー
        //----------------------------------------
        migrationBuilder.EnableCompression(
            tableName: tableName,
            segmentBy: accountIdColumnName);

        // With one-day chunks, a chunk becomes eligible for compression once its data is older
        // than 30 days, and the retention policy below drops chunks older than 2 years.
        migrationBuilder.AddCompressionPolicy(
            tableName: tableName,
            interval: "30 days");

        //----------------------------------------
        // 保有期限ポリシー
        //----------------------------------------
        migrationBuilder.AddRetentionPolicy(
            tableName: tableName,
            interval: "2 years");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Down shares no state with Up, so the table name is resolved again here.
        var tableName = EntityHelper<Gs2AccountLedger>.TableName();

        //----------------------------------------
        // 圧縮ポリシーの削除
        //----------------------------------------
        migrationBuilder.RemoveCompressionPolicy(
            tableName: tableName);

        //----------------------------------------
        // 保有期限ポリシーの削除
        //----------------------------------------
        migrationBuilder.RemoveRetentionPolicy(
            tableName: tableName);

        // Runs only after both policies are removed, reversing the order in which Up added them.
        migrationBuilder.RemoveChunks(
            tableName: tableName);

        migrationBuilder.DetachHyperTable(
            tableName: tableName,
            detachHypertable: true);

        // Uses the same literal name as CreateTable in Up.
        migrationBuilder.DropTable(
            name: "gs2_account_ledgers");
    }
}
