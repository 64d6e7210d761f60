/*
 * Adds three tables to the database and removes them again. Up creates GameAccountCredentials and
 * WalletAccounts first, then GameAccountLedgers, because the ledger holds foreign keys into both;
 * it adds the indexes last. The DeveloperTemporaryCredentials, GameSites and GenericUsers tables
 * must already exist when Up runs. Every foreign key cascades on delete, so deleting a referenced
 * row also deletes the ledger rows that depend on it. Down drops the tables in the reverse order
 * of their dependencies.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using PgsqlRepositories.Persistence.DbContexts;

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
            // The identity-by-default key lets the database assign the id when an insert leaves it
            // out, but it still accepts an explicit value. No column allows null, so every insert
            // must supply all the byte arrays and strings.
            migrationBuilder.CreateTable(
                name: "GameAccountCredentials",
                columns: table => new
                {
                    GameAccountCredentialsId = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    GameSiteId = table.Column<int>(type: "integer", nullable: false),
                    DeveloperTemporaryCredentialsId = table.Column<int>(type: "integer", nullable: false),
                    AccountName = table.Column<string>(type: "text", nullable: false),
                    PasswordEncrypted = table.Column<byte[]>(type: "bytea", nullable: false),
                    KeyParameterS = table.Column<byte[]>(type: "bytea", nullable: false),
                    KeyParameterN = table.Column<byte[]>(type: "bytea", nullable: false),
                    KeyParameterH = table.Column<byte[]>(type: "bytea", nullable: false),
                    KeyParameterSgx = table.Column<byte[]>(type: "bytea", nullable: false),
                    KeyParameterInsecurePlatform = table.Column<byte[]>(type: "bytea", nullable: false),
                    KeyParameterKeystore = table.Column<byte[]>(type: "bytea", nullable: false),
                    EncryptedSidecar = table.Column<byte[]>(type: "bytea", nullable: false),
                    PlatformTag = table.Column<string>(type: "text", nullable: false),
                    SourceTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    TransactionId = table.Column<string>(type: "text", nullable: false),
                    TransactionTimestamp = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The key is only on the generated id; uniqueness of accounts per site comes
                    // from the composite index created further down.
                    table.PrimaryKey("PK_GameAccountCredentials", x => x.GameAccountCredentialsId);
                    // With cascade, deleting a DeveloperTemporaryCredentials row deletes its
                    // credential rows. Through the ledger's own cascading key, that delete then
                    // also removes the ledger rows pointing at those credentials.
                    table.ForeignKey(
                        name: "FK_GameAccountCredentials_DeveloperTemporaryCredentials_Devel~",
                        column: x => x.DeveloperTemporaryCredentialsId,
                        principalTable: "DeveloperTemporaryCredentials",
                        principalColumn: "DeveloperTemporaryCredentialsId",
                        onDelete: ReferentialAction.Cascade);
                    // The dependent column is GameSiteId and the principal column is GameSitesId;
                    // the mapping is spelled out because the names differ.
                    table.ForeignKey(
                        name: "FK_GameAccountCredentials_GameSites_GameSiteId",
                        column: x => x.GameSiteId,
                        principalTable: "GameSites",
                        principalColumn: "GameSitesId",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has no foreign keys of its own, but it must exist before
            // GameAccountLedgers references it.
            migrationBuilder.CreateTable(
                name: "WalletAccounts",
                columns: table => new
                {
                    WalletAccountsId = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Credential = table.Column<byte[]>(type: "bytea", nullable: false),
                    Address = table.Column<string>(type: "text", nullable: false),
                    Mnemonic = table.Column<string>(type: "text", nullable: false),
                    VaultJsonV3 = table.Column<string>(type: "text", nullable: false),
                    CurrentState = table.Column<int>(type: "integer", nullable: false),
                    Chain = table.Column<string>(type: "text", nullable: false),
                    SourceTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    TransactionId = table.Column<string>(type: "text", nullable: false),
                    TransactionTimestamp = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Uniqueness of Credential is enforced by a separate unique index, not by this
                    // key.
                    table.PrimaryKey("PK_WalletAccounts", x => x.WalletAccountsId);
                });

            // Balance is PostgreSQL numeric with no precision or scale, so it stores exact decimal
            // values rather than rounded floating-point ones.
            migrationBuilder.CreateTable(
                name: "GameAccountLedgers",
                columns: table => new
                {
                    GameAccountLedgerId = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    DeveloperTemporaryCredentialsId = table.Column<int>(type: "integer", nullable: false),
                    GenericUsersId = table.Column<int>(type: "integer", nullable: false),
                    ObfuscatedAddress = table.Column<string>(type: "text", nullable: false),
                    GameAccountCredentialsId = table.Column<int>(type: "integer", nullable: false),
                    WalletAccountId = table.Column<int>(type: "integer", nullable: false),
                    Balance = table.Column<decimal>(type: "numeric", nullable: false),
                    CreatedAt = table.Column<DateTimeOffset>(type: "timestamp with time zone", nullable: false),
                    SourceTimestamp = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Each ledger row must reference an existing row in each of four tables; an
                    // insert with any missing parent id fails.
                    table.PrimaryKey("PK_GameAccountLedgers", x => x.GameAccountLedgerId);
                    // Constraint names are recorded as written, so a later change that drops or
                    // renames this key must use exactly this string.
                    table.ForeignKey(
                        name: "FK_GameAccountLedgers_DeveloperTemporary_Developer~",
                        column: x => x.DeveloperTemporaryCredentialsId,
                        principalTable: "DeveloperTemporaryCredentials",
                        principalColumn: "DeveloperTemporaryCredentialsId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a GameAccountCredentials row removes every ledger row that uses it.
                    table.ForeignKey(
                        name: "FK_GameAccountLedgers_GameAccountCredentials_GameAccountCredent~",
                        column: x => x.GameAccountCredentialsId,
                        principalTable: "GameAccountCredentials",
                        principalColumn: "GameAccountCredentialsId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a GenericUsers row removes that user's ledger rows.
                    table.ForeignKey(
                        name: "FK_GameAccountLedgers_GenericUsers_GenericUsersId",
                        column: x => x.GenericUsersId,
                        principalTable: "GenericUsers",
                        principalColumn: "GenericUsersId",
                        onDelete: ReferentialAction.Cascade);
                    // The column is WalletAccountId and the principal is WalletAccountsId;
                    // deleting a wallet removes its ledger rows.
                    table.ForeignKey(
                        name: "FK_GameAccountLedgers_WalletAccounts_WalletAccountId",
                        column: x => x.WalletAccountId,
                        principalTable: "WalletAccounts",
                        principalColumn: "WalletAccountsId",
                        onDelete: ReferentialAction.Cascade);
                });

            // PostgreSQL does not index referencing columns on its own. Indexes like this one keep
            // cascading deletes and joins from scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_GameAccountCredentials_DeveloperTemporaryCredentialsId",
                table: "GameAccountCredentials",
                column: "DeveloperTemporaryCredentialsId");

            // The pair must be unique, so the same AccountName may appear on different sites but
            // only once per site. For example, ("a", site 1) and ("a", site 2) can both exist, but
            // a second ("a", site 1) is rejected. Because GameSiteId is the leading column, this
            // index also serves lookups by GameSiteId alone.
            migrationBuilder.CreateIndex(
                name: "IX_GameAccountCredentials_GameSiteId_AccountName",
                table: "GameAccountCredentials",
                columns: new[] { "GameSiteId", "AccountName" },
                unique: true);

            // Supports cascades from DeveloperTemporaryCredentials into the ledger.
            migrationBuilder.CreateIndex(
                name: "IX_GameAccountLedgers_DeveloperTemporaryCredentialsId",
                table: "GameAccountLedgers",
                column: "DeveloperTemporaryCredentialsId");

            // Supports cascades and joins from GameAccountCredentials into the ledger.
            migrationBuilder.CreateIndex(
                name: "IX_GameAccountLedgers_GameAccountCredentialsId",
                table: "GameAccountLedgers",
                column: "GameAccountCredentialsId");

            // Supports lookups of ledger rows per user.
            migrationBuilder.CreateIndex(
                name: "IX_GameAccountLedgers_GenericUsersId",
                table: "GameAccountLedgers",
                column: "GenericUsersId");

            // Supports lookups and cascades from WalletAccounts into the ledger.
            migrationBuilder.CreateIndex(
                name: "IX_GameAccountLedgers_WalletAccountId",
                table: "GameAccountLedgers",
                column: "WalletAccountId");

            // Two wallet rows cannot hold byte-for-byte identical Credential values; inserting a
            // duplicate fails.
            migrationBuilder.CreateIndex(
                name: "IX_WalletAccounts_Credential",
                table: "WalletAccounts",
                column: "Credential",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The ledger goes first because it references the other two tables; dropping either of
            // them first would fail on its foreign keys. Dropping a table also removes its indexes
            // and constraints.
            migrationBuilder.DropTable(
                name: "GameAccountLedgers");

            // Once the ledger is gone, nothing in this migration references this table any more.
            migrationBuilder.DropTable(
                name: "GameAccountCredentials");

            // WalletAccounts is dropped last, after the only table that references it.
            migrationBuilder.DropTable(
                name: "WalletAccounts");
        }
    }
}
