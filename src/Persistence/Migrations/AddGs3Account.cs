using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using PgsqlRepositories.Persistence.DbContexts;

#nullable disable
#pragma warning disable CA1814

namespace PgsqlRepositories.Persistence.Migrations
{
    public partial class AddGs3Account : Migration
    {
    }
}
