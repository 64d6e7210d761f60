/*
 * Entity Framework Core migration that adds a PostgreSQL ledger table keyed by a text id, holding
 * a namespace name, user id, timestamp, process id and a list of balance strings. Up creates the
 * table and then a unique index on it, and Down removes both.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.Persistence.DbContexts;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace PgsqlRepositories.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(PgsqlDbContext))]
    [Migration("20260818084648_AddGs2AccountLedger")]
    public partial class AddGs2AccountLedger : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the id and balances are required; balances maps a read-only string list to a
            // PostgreSQL text array.
            migrationBuilder.CreateTable(
                name: "st_gs2account_gs2account_ledger",
                columns: table => new
                {
                    gs2account_gs2account_ledger_id = table.Column<string>(type: "text", nullable: false),
                    gs2account_namespace_name = table.Column<string>(type: "text", nullable: true),
                    user_id = table.Column<string>(type: "text", nullable: true),
                    timestamp = table.Column<long>(type: "int8", nullable: true),
                    process_id = table.Column<string>(type: "text", nullable: true),
                    balances = table.Column<IReadOnlyList<string>>(type: "text[]", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_st_gs2account_gs2account_ledger", x => x.gs2account_gs2account_ledger_id);
                });

            // Rejects a second row with the same namespace, user and timestamp, though PostgreSQL
            // treats NULLs as distinct, so rows with any null here never clash.
            migrationBuilder.CreateIndex(
                name: "IX_st_gs2account_gs2account_ledger_gs2account_namespace_name_u~",
                table: "st_gs2account_gs2account_ledger",
                columns: new[] { "gs2account_namespace_name", "user_id", "timestamp" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its index and discards every stored row.
            migrationBuilder.DropTable(
                name: "st_gs2account_gs2account_ledger");
        }
    }
}
