/*
 * Reverts the ledger migration by dropping nine ledger tables, one per account type, which
 * discards all rows they hold. Entity Framework Core runs Down when this migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations;

/// <inheritdoc />
public partial class AddLedgerTablesForAllAccounts : Migration
{

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The tables are dropped in alphabetical order. Each name must match the database table
        // exactly, because PostgreSQL rejects a drop of a table that does not exist.
        migrationBuilder.DropTable(
            name: "current_account_ledgers");

        migrationBuilder.DropTable(
            name: "investment_account_ledgers");

        migrationBuilder.DropTable(
            name: "loan_account_ledgers");

        migrationBuilder.DropTable(
            name: "loan_late_fee_account_ledgers");

        migrationBuilder.DropTable(
            name: "loan_loss_reserve_account_ledgers");

        migrationBuilder.DropTable(
            name: "loan_pocket_account_ledgers");

        migrationBuilder.DropTable(
            name: "savings_account_ledgers");

        migrationBuilder.DropTable(
            name: "second_ledger_account_ledgers");

        migrationBuilder.DropTable(
            name: "settlement_pocket_account_ledgers");
    }
}
