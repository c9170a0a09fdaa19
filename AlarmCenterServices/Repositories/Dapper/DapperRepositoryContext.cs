/*
 * Ties the repositories to a connection string and a column configuration. CreateConnection hands
 * out a new, unopened MySqlConnection on each call, and the caller owns and disposes it.
 * DapperRepository does this with a using block around each statement.
 */
using System.Data;
using MySqlConnector;

namespace AlarmCenter.Services.Repositories.Dapper
{
    /// <summary>
    /// A repository context on a MariaDB (MySQL) database, reached through MySqlConnector.
    /// </summary>
    public interface IDapperRepositoryContext : IRepositoryContext
    {
        IDbConfiguration Configuration { get; }

        IDbConnection CreateConnection();
    }

    public class DapperRepositoryContext : IDapperRepositoryContext
    {
        readonly string connectionString;

        public DapperRepositoryContext(string connectionString, IDbConfiguration configuration)
        {
            this.connectionString = connectionString;
            Configuration = configuration;
        }

        public IDbConfiguration Configuration { get; }

        public IDbConnection CreateConnection()
        {
            // The connection is not opened here; Dapper opens it when it runs a statement.
            return new MySqlConnection(connectionString);
        }
    }
}
