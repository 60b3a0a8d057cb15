// Stand-in for an Entity Framework 6 provider for MariaDB (none is served here): EF's own
// SQL Server SQL generator writes the commands, and each is run through MySqlConnector
// after its T-SQL is turned into the MariaDB dialect.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace MariaDbEntityFramework
{
    public class MariaDbProviderServices : DbProviderServices
    {
        public static readonly MariaDbProviderServices Instance = new MariaDbProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The token is fixed and the connection is never opened, unlike EF's
            // SqlProviderServices, which reads the server version to choose it; so the SQL Server
            // 2008 manifest is always used.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new MariaDbCommandDefinition(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree));
        }

        public static string Translate(string sql)
        {
            sql = sql.Replace("[dbo].", "");
            var top = Regex.Match(sql, @"^SELECT TOP \((\d+)\) ");
            if (top.Success) sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            sql = Regex.Replace(sql, @"^DELETE \[", "DELETE FROM [");
            sql = Regex.Replace(sql, @"^(INSERT .*?)\s+SELECT ", "$1;\nSELECT ", RegexOptions.Singleline);
            sql = sql.Replace("@@ROWCOUNT", "ROW_COUNT()").Replace("scope_identity()", "LAST_INSERT_ID()");
            return sql.Replace('[', '`').Replace(']', '`');
        }
    }

    public class MariaDbCommandDefinition : DbCommandDefinition
    {
        private readonly DbCommandDefinition sqlServerDefinition;

        public MariaDbCommandDefinition(DbCommandDefinition sqlServerDefinition) { this.sqlServerDefinition = sqlServerDefinition; }

        public override DbCommand CreateCommand()
        {
            var source = sqlServerDefinition.CreateCommand();
            var command = new MySqlCommand(MariaDbProviderServices.Translate(source.CommandText));
            foreach (DbParameter p in source.Parameters)
            {
                command.Parameters.Add(new MySqlParameter { ParameterName = p.ParameterName, DbType = p.DbType, Direction = p.Direction, IsNullable = p.IsNullable, Value = p.Value });
            }
            return command;
        }
    }
}
