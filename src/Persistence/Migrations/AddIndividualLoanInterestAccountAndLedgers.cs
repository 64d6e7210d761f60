/*
 * Reverts the migration's schema by dropping the two ledger tables first and then the interest
 * accounts table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class AddIndividualLoanInterestAccountAndLedgers : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "individual_loan_account_ledgers");

            migrationBuilder.DropTable(
                name: "individual_loan_interest_account_ledgers");

            // EF Core's plain DROP TABLE fails if the table is absent, so rolling back needs all
            // three tables to exist.
            migrationBuilder.DropTable(
                name: "individual_loan_interest_accounts");
        }
    }
}
