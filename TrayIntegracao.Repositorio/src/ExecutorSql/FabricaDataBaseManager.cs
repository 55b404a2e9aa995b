using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio.ExecutorSql
{
	public class FabricaDataBaseManager
	{
		/// <summary>
		/// Copies the connection string into the manager matching TipoServidor; Executor calls this
		/// from its constructor and CarregarConfigBanco.
		/// </summary>
		public static DatabaseManager NovoDataBaseManager(Banco banco)
		{
			DatabaseManager nDataBaseManager = null;

			switch (banco.TipoServidor)
			{
				case TipoBanco.SqlServer:
					nDataBaseManager = new DatabaseManagerSqlServer { ConnectionString = banco.ConnectionString };
					break;
				case TipoBanco.Firebird:
					nDataBaseManager = new DatabaseManagerFirebird { ConnectionString = banco.ConnectionString };
					break;

				// Any unrecognised server type falls back to the SQL Server manager.
				default:
					nDataBaseManager = new DatabaseManagerSqlServer { ConnectionString = banco.ConnectionString };
					break;
			}

			return nDataBaseManager;
		}
	}
}
