using System;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

namespace BraroRa.LDMS.Data.Tests
{
    /// <summary>
    /// Points LDMS_CONNECTION at the database ldms_test on the configured server and makes that
    /// database fresh from the model, once for all the tests.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            using (var db = new LDMSEntities())
            {
                var builder = new NpgsqlConnectionStringBuilder(db.Database.GetConnectionString()) { Database = "ldms_test" };
                Environment.SetEnvironmentVariable("LDMS_CONNECTION", builder.ConnectionString);
            }
            using (var db = new LDMSEntities())
            {
                db.Database.EnsureDeleted();
                db.Database.EnsureCreated();
            }
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
