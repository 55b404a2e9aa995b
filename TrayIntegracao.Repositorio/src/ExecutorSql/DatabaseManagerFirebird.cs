/*
 * Firebird implementation of DatabaseManager, built on FirebirdClient connections, commands,
 * adapters and parameters. Connection and Transaction are static, so every instance in the process
 * shares one connection and at most one open transaction. CreateOpenConnectionWithTransaction
 * starts that transaction, commands from CreateCommand(string) join it, and
 * DeleteConnectionWithTransaction ends it and closes the connection.
 */
using FirebirdSql.Data.FirebirdClient;
using System.Data;

namespace TrayIntegracao.Repositorio.ExecutorSql
{
    internal class DatabaseManagerFirebird : DatabaseManager
    {
        public static FbConnection Connection;
        public static FbTransaction Transaction;

        /// <summary>
        /// Reuses the shared connection while its connection string equals this instance's. A
        /// different string replaces the shared connection with a new, unopened one.
        /// </summary>
        public override System.Data.IDbConnection CreateConnection()
        {
            if (Connection == null)
            {
                Connection = new FbConnection(ConnectionString);
            }
            else if (Connection != null && Connection.ConnectionString != ConnectionString)
            {
                Connection = new FbConnection(ConnectionString);
            }

            return Connection;
        }

        public override System.Data.IDbConnection CreateOpenConnection()
        {
            FbConnection connection = (FbConnection)CreateConnection();

            if (connection.State != ConnectionState.Open)
                connection.Open();

            return connection;
        }

        /// <summary>
        /// Opens the shared connection if needed and starts a transaction only when none exists.
        /// Repeated calls therefore reuse the first transaction until
        /// DeleteConnectionWithTransaction clears it.
        /// </summary>
        public override void CreateOpenConnectionWithTransaction()
        {
            Connection = (FbConnection)CreateConnection();

            if (Connection.State != ConnectionState.Open)
                Connection.Open();

            if (Transaction == null)
                Transaction = Connection.BeginTransaction();
        }

        public override System.Data.IDbCommand CreateCommand()
        {
            FbCommand command = new();
            return command;
        }

        /// <summary>
        /// Binds to the shared connection as it stands, so a connection must already have been
        /// created. The shared transaction is attached when one is open.
        /// </summary>
        public override System.Data.IDbCommand CreateCommand(string commandText)
        {
            FbCommand cmd = (FbCommand)CreateCommand();
            cmd.Connection = Connection;

            if (Transaction != null)
                cmd.Transaction = Transaction;

            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;

            return cmd;
        }

        /// <summary>
        /// Uses the supplied connection with a 100-second timeout and never attaches the shared
        /// transaction.
        /// </summary>
        public override System.Data.IDbCommand CreateCommand(string commandText, System.Data.IDbConnection connection)
        {
            FbCommand cmd = (FbCommand)CreateCommand();
            cmd.CommandText = commandText;
            cmd.Connection = (FbConnection)connection;
            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = 100;

            return cmd;
        }

        public override System.Data.IDbDataAdapter CreateDataAdapter(System.Data.IDbCommand command)
        {
            return new FbDataAdapter((FbCommand)command);
        }

        public override System.Data.IDbDataParameter CreateParameter()
        {
            FbParameter param = new();
            return param;
        }

        public override void DeleteConnection()
        {
            if (Connection != null)
            {
                if (Connection.State == ConnectionState.Open)
                    Connection.Close();

                Connection = null;
            }
        }

        /// <summary>
        /// Commits or rolls back the shared transaction if one exists. The finally block clears it
        /// and closes the connection even when commit or rollback throws, and the exception still
        /// propagates.
        /// </summary>
        public override void DeleteConnectionWithTransaction(bool commit)
        {
            try
            {
                if (Transaction != null)
                {
                    if (commit)
                        Transaction.Commit();
                    else
                        Transaction.Rollback();
                }
            }
            finally
            {
                Transaction = null;
                DeleteConnection();
            }
        }
    }
}
