/*
 * Unit tests of the snake_case rules, the model naming convention and EntityHelper, with no
 * database involved. Each ToSnakeCase case pairs a name and a table flag with its expected result.
 * The other tests check that the options can turn off both pluralising and quoting, that the model
 * names and EntityHelper leave check and key unquoted, and that EntityHelper accepts only a member
 * access.
 */
using Microsoft.EntityFrameworkCore;
using PgsqlRepositories.DomainModels.Dtos.Requests;
using PgsqlRepositories.DomainModels.Entities;
using PgsqlRepositories.Extensions;
using PgsqlRepositories.Shared;

namespace PgsqlRepositories.Tests;

public class NamingTests
{
    /// <summary>
    /// In these cases an acronym run splits before its last capital, a hyphen gives one underscore,
    /// and outer underscores are kept. Table names take the plurals shown ("Category" becomes
    /// categories, "Batch" becomes batches, "Status" stays as is), and "Order" comes back quoted
    /// even when it is not a table.
    /// </summary>
    [Theory]
    [InlineData("AccountId", false, "account_id")]
    [InlineData("HTTPServer", false, "http_server")]
    [InlineData("OAuth-Token", false, "oauth_token")]
    [InlineData("_UserName__", false, "_user_name__")]
    [InlineData("Category", true, "categories")]
    [InlineData("Day", true, "days")]
    [InlineData("Status", true, "status")]
    [InlineData("Batch", true, "batches")]
    [InlineData("AccountLedger", true, "account_ledgers")]
    [InlineData("Order", false, "\"order\"")]
    public void ToSnakeCase_FollowsEachRule(string name, bool isTable, string expected)
    {
        Assert.Equal(expected, name.ToSnakeCase(isTable));
    }

    [Fact]
    public void ToSnakeCase_WithBothOptionsOff_NeitherPluralisesNorQuotes()
    {
        Assert.Equal("order", "Order".ToSnakeCase(true, new SnakeCaseNamingOptions { PluralizeTableNames = false, QuoteReservedWords = false }));
    }

    private sealed class Check
    {
        public int Key { get; set; }
    }

    [Fact]
    public void ReservedWords_StayUnquotedInTheModelAndTheEntityHelper()
    {
        var modelBuilder = new ModelBuilder();
        modelBuilder.Entity<Check>().Property(c => c.Key);
        // Pluralising is turned off so the table keeps the bare name "check".
        modelBuilder.UseSnakeCaseNamingConvention(new SnakeCaseNamingOptions { PluralizeTableNames = false });
        var entity = modelBuilder.Model.FindEntityType(typeof(Check))!;
        Assert.Equal("check", entity.GetTableName());
        Assert.Equal("key", entity.FindProperty(nameof(Check.Key))!.GetColumnName());
        Assert.Equal("key", EntityHelper<Check>.ColumnName(c => c.Key));
    }

    [Fact]
    public void EntityHelper_NamesTablesAndColumns()
    {
        Assert.Equal("savings_accounts", EntityHelper<SavingsAccount>.TableName());
        Assert.Equal("account_holder_number", EntityHelper<SavingsAccount>.ColumnName(a => a.AccountHolderNumber));
        // Typed as object, the lambda wraps Balance in a conversion, and the member's column name
        // is still found.
        Assert.Equal("balance", EntityHelper<SavingsAccount>.ColumnName<object>(a => a.Balance));
        // An expression that is not a plain member access throws ArgumentException.
        Assert.Throws<ArgumentException>(() => EntityHelper<SavingsAccount>.ColumnName(a => a.Balance + 1));
    }
}
