/*
 * Entity Framework migration that lets microinsurance account balances go negative and adds
 * integer balance_policy columns to transaction_records and transaction_analytical_records, plus
 * failure_code on transaction_records. Down reverses this, but first locks the accounts table and
 * aborts if any balance is below zero, so the check constraint can be restored.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.Persistence.DbContexts;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(PgsqlDbContext))]
    [Migration("20260902222016_AddFuneralContributionBalancePolicy")]
    public partial class AddFuneralContributionBalancePolicy : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Without this check, balances below zero are accepted.
            migrationBuilder.DropCheckConstraint(
                name: "ck_microinsurance_accounts_balance_is_non_negative",
                table: "microinsurance_accounts");

            // The columns are non-nullable, so defaultValue 0 fills every existing row.
            migrationBuilder.AddColumn<int>(
                name: "balance_policy",
                table: "transaction_records",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "failure_code",
                table: "transaction_records",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "balance_policy",
                table: "transaction_analytical_records",
                type: "integer",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The script stays inside the migration transaction (suppressTransaction false), so
            // the ACCESS EXCLUSIVE lock should block writes until the constraint is re-added. For
            // example, one account at -5 raises SQLSTATE 23514 (check_violation), and the whole
            // Down fails before any column is dropped.
            migrationBuilder.Sql(
                """
                LOCK TABLE microinsurance_accounts IN ACCESS EXCLUSIVE MODE;

                DO $$
                BEGIN
                    IF EXISTS (
                        SELECT 1
                        FROM microinsurance_accounts
                        WHERE balance < 0
                    ) THEN
                        RAISE EXCEPTION USING
                            ERRCODE = '23514',
                            MESSAGE = 'Cannot restore the Microinsurance nonnegative-balance constraint while negative balances exist.';
                    END IF;
                END
                $$;
                """,
                suppressTransaction: false);

            // Dropping these columns discards their stored values; running Up again refills them
            // with 0.
            migrationBuilder.DropColumn(
                name: "balance_policy",
                table: "transaction_records");

            migrationBuilder.DropColumn(
                name: "failure_code",
                table: "transaction_records");

            migrationBuilder.DropColumn(
                name: "balance_policy",
                table: "transaction_analytical_records");

            // Added last, after the negative-balance guard above has passed under the lock.
            migrationBuilder.AddCheckConstraint(
                name: "ck_microinsurance_accounts_balance_is_non_negative",
                table: "microinsurance_accounts",
                sql: "\"balance\" >= 0");
        }
    }
}
