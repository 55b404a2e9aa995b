/*
 * Declares the provider-neutral contract the repositories use to get connections, commands, data
 * adapters and parameters, and to open and end one transaction. A concrete subclass supplies each
 * member for a specific database.
 */
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio.ExecutorSql
{
    public abstract class DatabaseManager
    {
        /// <summary>
        /// Must be set before a connection is created. The subclasses compare it with the cached
        /// connection's string to decide whether to replace that connection.
        /// </summary>
        public string ConnectionString;

        public abstract System.Data.IDbConnection CreateConnection();
        public abstract System.Data.IDbConnection CreateOpenConnection();
        public abstract void CreateOpenConnectionWithTransaction();
        public abstract System.Data.IDbCommand CreateCommand();
        public abstract System.Data.IDbCommand CreateCommand(string commandText);
        public abstract System.Data.IDbCommand CreateCommand(string commandText, System.Data.IDbConnection connection);
        public abstract System.Data.IDbDataAdapter CreateDataAdapter(System.Data.IDbCommand command);
        public abstract System.Data.IDbDataParameter CreateParameter();
        public abstract void DeleteConnection();
        public abstract void DeleteConnectionWithTransaction(bool commit);
    }
}
