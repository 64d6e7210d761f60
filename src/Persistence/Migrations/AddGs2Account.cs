using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PgsqlRepositories.Persistence.DbContexts;

#nullable disable

namespace PgsqlRepositories.Persistence.Migrations
{
    [DbContext(typeof(PgsqlDbContext))]
    [Migration("20260817180629_AddGs2Account")]
    public partial class AddGs2Account : Migration
    {
    }
}
