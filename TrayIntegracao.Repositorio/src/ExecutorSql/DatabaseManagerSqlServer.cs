/*
 * SQL Server implementation of DatabaseManager, built on System.Data.SqlClient. Connection and
 * Transaction are instance fields, so each manager keeps its own connection and transaction. A
 * transactional unit of work opens with CreateOpenConnectionWithTransaction and runs commands from
 * either CreateCommand overload, both of which attach the open transaction. It ends with
 * DeleteConnectionWithTransaction.
 */
using System.Data;
using System.Data.SqlClient;

namespace TrayIntegracao.Repositorio.ExecutorSql
{
    internal class DatabaseManagerSqlServer : DatabaseManager
    {
        public SqlConnection Connection;
        public SqlTransaction Transaction;

        /// <summary>
        /// Keeps the current connection while its connection string matches ConnectionString. A
        /// changed string swaps in a new, unopened connection.
        /// </summary>
        public override System.Data.IDbConnection CreateConnection()
        {
            if (Connection == null)
            {
                Connection = new SqlConnection(ConnectionString);
            }
            else if (Connection != null && Connection.ConnectionString != ConnectionString)
            {
                Connection = new SqlConnection(ConnectionString);
            }

            return Connection;
        }

        public override System.Data.IDbConnection CreateOpenConnection()
        {
            SqlConnection connection = (SqlConnection)CreateConnection();

            if (connection.State != ConnectionState.Open)
                connection.Open();

            return connection;
        }

        /// <summary>
        /// Opens the connection if it is not open and begins a transaction only when none is held,
        /// so repeated calls share the first one.
        /// </summary>
        public override void CreateOpenConnectionWithTransaction()
        {
            Connection = (SqlConnection)CreateConnection();

            if (Connection.State != ConnectionState.Open)
                Connection.Open();

            if (Transaction == null)
                Transaction = Connection.BeginTransaction();
        }

        public override System.Data.IDbCommand CreateCommand()
        {
            SqlCommand command = new();
            return command;
        }

        /// <summary>
        /// Uses this manager's own Connection, which is still null if no connection was created. It
        /// also attaches the open transaction, if there is one.
        /// </summary>
        public override System.Data.IDbCommand CreateCommand(string commandText)
        {
            IDbCommand cmd = CreateCommand();
            cmd.Connection = Connection;

            if (Transaction != null)
                cmd.Transaction = Transaction;

            cmd.CommandText = commandText;
            cmd.CommandType = CommandType.Text;

            return cmd;
        }

        /// <summary>
        /// Runs on the supplied connection but still attaches this manager's transaction when one
        /// is open. That connection therefore has to be the one the transaction belongs to.
        /// </summary>
        public override System.Data.IDbCommand CreateCommand(string commandText, System.Data.IDbConnection connection)
        {
            SqlCommand cmd = (SqlCommand)CreateCommand();

            if (Transaction != null)
                cmd.Transaction = Transaction;

            cmd.CommandText = commandText;
            cmd.Connection = (SqlConnection)connection;
            cmd.CommandType = CommandType.Text;

            return cmd;
        }

        public override System.Data.IDbDataAdapter CreateDataAdapter(System.Data.IDbCommand command)
        {
            return new SqlDataAdapter((SqlCommand)command);
        }

        public override System.Data.IDbDataParameter CreateParameter()
        {
            SqlParameter param = new();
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
        /// Ends the transaction with commit or rollback. In finally it then drops the transaction
        /// and closes the connection, even if ending the transaction throws.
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
