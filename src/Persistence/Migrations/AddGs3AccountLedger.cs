/*
 * Creates a ledger table, drops its primary key, converts it into a hypertable on create_date and
 * account_id, and adds compression and retention policies. Down undoes these steps in reverse
 * order, then drops the table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Persistence.DbContexts;
using PgsqlRepositories.Shared;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(PgsqlDbContext))]
    [Migration("20260825101605_AddGs3AccountLedger")]
    public partial class AddGs3AccountLedger : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // create_date defaults to now(), so a row inserted without a time falls into the
            // current day's chunk.
            migrationBuilder.CreateTable(
                name: "gs3_account_ledgers",
                columns: table => new
                {
                    gs3_account_ledger_id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "uuid_generate_v4()"),
                    create_date = table.Column<DateTime>(type: "timestamptz", nullable: false, defaultValueSql: "now()"),
                    tran_id = table.Column<string>(type: "text", nullable: false),
                    tran_date = table.Column<DateTime>(type: "timestamptz", nullable: true),
                    txn_side = table.Column<string>(type: "text", nullable: true),
                    debit = table.Column<bool>(type: "boolean", nullable: false),
                    account_id = table.Column<Guid>(type: "uuid", nullable: false),
                    partner_tran_id = table.Column<string>(type: "text", nullable: false),
                    journal_id = table.Column<Guid>(type: "uuid", nullable: false),
                    amount = table.Column<decimal>(type: "numeric(18,2)", precision: 18, scale: 2, nullable: false),
                    tran_amount = table.Column<decimal>(type: "numeric(18,2)", precision: 18, scale: 2, nullable: false),
                },
                constraints: table =>
                {
                    // This key covers only the id column, so it is dropped again before the table
                    // becomes a hypertable.
                    table.PrimaryKey("pk_gs3_account_ledgers", x => x.gs3_account_ledger_id);
                });

            // These names come from the Gs3AccountLedger mapping, so they must resolve to the
            // table and columns created above.
            string tableName = EntityHelper<Gs3AccountLedger>.TableName();

            string timeColumnName = EntityHelper<Gs3AccountLedger>.ColumnName(entry => entry.CreateDate);

            string accountIdColumnName = EntityHelper<Gs3AccountLedger>.ColumnName(entry => entry.AccountId);

            // TimescaleDB refuses the conversion while a primary key lacks the time column. This
            // name matches pk_gs3_account_ledgers only if TableName() yields gs3_account_ledgers.
            migrationBuilder.DropPrimaryKey(
                name: $"pk_{tableName}",
                table: tableName);

            // With a one-day interval, rows whose create_date falls on the same day share a time
            // chunk.
            migrationBuilder.CreateHypertable(
                tableName: tableName,
                timeColumn: timeColumnName,
                partitionColumn: accountIdColumnName,
                chunkTimeInterval: "1 day");

            // Compressed rows are segmented by account id, so reads filtered by account stay grouped
            // within a chunk.
            migrationBuilder.EnableCompression(
                tableName: tableName,
                segmentBy: accountIdColumnName);

            // This works only after compression has been enabled. The policy targets chunks older
            // than 30 days.
            migrationBuilder.AddCompressionPolicy(
                tableName: tableName,
                interval: "30 days");
            
            // Under this policy, whole chunks older than two years are dropped along with their
            // ledger rows.
            migrationBuilder.AddRetentionPolicy(
                tableName: tableName,
                interval: "2 years");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Policies are removed first, so no scheduled job acts on the table while its chunks
            // are removed and it is detached.
            string tableName = EntityHelper<Gs3AccountLedger>.TableName();
            
            migrationBuilder.RemoveCompressionPolicy(tableName);
            
            migrationBuilder.RemoveRetentionPolicy(tableName);
            
            migrationBuilder.RemoveChunks(tableName);
            
            migrationBuilder.DetachHyperTable(tableName, true);
            
            // This is a literal name, so it must stay equal to the name returned by TableName().
            migrationBuilder.DropTable(
                name: "gs3_account_ledgers");
        }
    }
}
