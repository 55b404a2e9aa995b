/*
 * Runs SQL against SQL Server or Firebird through a DatabaseManager built from a Banco
 * configuration, returning tables, scalars or affected-row counts. The string-based query and
 * execute methods open a connection with CreateOpenConnection, bind each dictionary entry as a
 * parameter, execute, then call DeleteConnection. Transactional work keeps its state inside the
 * manager and needs a fixed order: OpenConnectionWithTransaction, any number of
 * ExecuteTransactionWithoutOpenConnection calls, then CloseConnectionWithTransaction with true or
 * false. ExecuteTransaction runs that whole sequence for one command, and TestaConexao bypasses
 * the manager with a raw provider connection.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio.ExecutorSql
{
	public class Executor
	{
		/// <summary>
		/// Only set and used by TestaConexao; every other method goes through DataBase.
		/// </summary>
		public DbConnection Conexao;
		/// <summary>
		/// Manager behind every method except TestaConexao; replaced as a whole by
		/// CarregarConfigBanco.
		/// </summary>
		private DatabaseManager DataBase;

		public string MensagemErro;

		public Executor(Banco configBanco)
		{
			DataBase = FabricaDataBaseManager.NovoDataBaseManager(configBanco);
		}

		/// <summary>
		/// Rejects null here so later calls fail at construction rather than on first use.
		/// </summary>
		public Executor(DatabaseManager dataBase)
		{
			DataBase = dataBase ?? throw new InvalidOperationException("Não é possivel instanciar um Executor com DataBaseManager null");
		}

		/// <summary>
		/// Swapping the manager leaves any connection or transaction held by the previous one
		/// unreachable from this Executor.
		/// </summary>
		public void CarregarConfigBanco(Banco configBanco)
		{
			DataBase = FabricaDataBaseManager.NovoDataBaseManager(configBanco);
		}

		public DataTable GetDataTable(string comandoSQL)
		{
			IDbCommand Cmd = DataBase.CreateCommand(comandoSQL, DataBase.CreateOpenConnection());
			return GetDataTable(Cmd);
		}

		public DataTable GetDataTable(string comandoSQL, Dictionary<string, object> parametros)
		{

			IDbCommand comando = DataBase.CreateCommand(comandoSQL, DataBase.CreateOpenConnection());
			if (parametros != null) //Validação server para não entrar em loop!
			{
				// Keys become parameter names exactly as given, so they must carry the prefix the
				// SQL uses, such as "@tabela" in ChecarColunaExiste.
				foreach (KeyValuePair<string, object> item in parametros)
				{
					IDbDataParameter dataParameter = DataBase.CreateParameter();
					dataParameter.ParameterName = item.Key;
					dataParameter.Value = item.Value;
					comando.Parameters.Add(dataParameter);
				}
			}
			return GetDataTable(comando);
		}


		/// <summary>
		/// Expects a command on a connection opened by DataBase, because it calls DeleteConnection
		/// after reading.
		/// </summary>
		public DataTable GetDataTable(IDbCommand command)
		{
			IDataReader Reader = command.ExecuteReader();
			DataTable Resultado = new DataTable();
			// Load reads every row into memory before the connection is released, so the table
			// stays usable afterwards.
			Resultado.Load(Reader);
			DataBase.DeleteConnection();

			return Resultado;
		}

		public int ExecuteNonQuery(string comandoSql)
		{

			IDbCommand comando = DataBase.CreateCommand(comandoSql, DataBase.CreateOpenConnection());
			int qtdAfetada = comando.ExecuteNonQuery();
			DataBase.DeleteConnection();
			return qtdAfetada;
		}

		/// <summary>
		/// Returns the first column of the first row, null when there are no rows.
		/// </summary>
		public Object ExecuteScalar(string comandoSql)
		{

			IDbCommand comando = DataBase.CreateCommand(comandoSql, DataBase.CreateOpenConnection());
			Object result = comando.ExecuteScalar();
			DataBase.DeleteConnection();
			return result;
		}

		public Object ExecuteScalar(string comandoSql, Dictionary<string, object> parametros)
		{
			IDbCommand comando = DataBase.CreateCommand(comandoSql, DataBase.CreateOpenConnection());
			if (parametros != null) //Validação server para não entrar em loop!
			{
				foreach (var item in parametros)
				{
					IDbDataParameter dataParameter = DataBase.CreateParameter();
					dataParameter.ParameterName = item.Key;
					dataParameter.Value = item.Value;
					comando.Parameters.Add(dataParameter);
				}
			}
			Object result = comando.ExecuteScalar();
			DataBase.DeleteConnection();
			return result;
		}

		public int ExecuteNonQuery(string comandoSql, Dictionary<string, object> parametros)
		{
			IDbCommand comando = DataBase.CreateCommand(comandoSql, DataBase.CreateOpenConnection());
			if (parametros != null) //Validação server para não entrar em loop!
			{
				foreach (var item in parametros)
				{
					IDbDataParameter dataParameter = DataBase.CreateParameter();
					dataParameter.ParameterName = item.Key;
					dataParameter.Value = item.Value;
					comando.Parameters.Add(dataParameter);
				}
			}
			int qtdAfetada = comando.ExecuteNonQuery();
			DataBase.DeleteConnection();
			return qtdAfetada;
		}

		/// <summary>
		/// parametros is iterated without a null check, so callers must pass at least an empty
		/// dictionary.
		/// </summary>
		public bool ExecutarProcedure(string comando, Dictionary<string, object> parametros)
		{

			IDbCommand command = DataBase.CreateCommand(comando, DataBase.CreateOpenConnection());
			// Makes comando a procedure name rather than SQL text.
			command.CommandType = CommandType.StoredProcedure;

			foreach (var item in parametros)
			{
				IDbDataParameter dataParameter = DataBase.CreateParameter();
				dataParameter.ParameterName = item.Key;
				dataParameter.Value = item.Value;
				command.Parameters.Add(dataParameter);
			}
			// True only when the reported affected count is above zero; a count of 0 or -1 yields
			// false.
			bool result = command.ExecuteNonQuery() > 0;
			DataBase.DeleteConnection();
			return result;

		}

		public void ExecuteTransaction(string comando, Dictionary<string, object> parametros)
		{
			DataBase.CreateOpenConnectionWithTransaction();
			try
			{
				// No connection is passed here, unlike the one-shot methods; the command is
				// created only after the transactional open above.
				IDbCommand command = DataBase.CreateCommand(comando);
				if (parametros != null) //Validação server para não entrar em loop!
				{
					foreach (var item in parametros)
					{
						IDbDataParameter dataParameter = DataBase.CreateParameter();
						dataParameter.ParameterName = item.Key;
						dataParameter.Value = item.Value;
						command.Parameters.Add(dataParameter);
					}
				}
				command.ExecuteNonQuery();
				DataBase.DeleteConnectionWithTransaction(true);
			}
			catch (Exception ex)
			{
				// Any failure, including in parameter binding, closes with false before the
				// exception is rethrown.
				DataBase.DeleteConnectionWithTransaction(false);
				throw ex;
			}
		}

		public void OpenConnectionWithTransaction()
		{
			DataBase.CreateOpenConnectionWithTransaction();
		}

		/// <summary>
		/// Neither opens nor closes anything: call OpenConnectionWithTransaction first and
		/// CloseConnectionWithTransaction afterwards. Failures propagate without closing, leaving
		/// the commit decision to the caller; a normal return is always true.
		/// </summary>
		public bool ExecuteTransactionWithoutOpenConnection(string comando, Dictionary<string, object> parametros)
		{
			try
			{
				IDbCommand command = DataBase.CreateCommand(comando);
				if (parametros != null) //Validação server para não entrar em loop!
				{
					foreach (var item in parametros)
					{
						IDbDataParameter dataParameter = DataBase.CreateParameter();
						dataParameter.ParameterName = item.Key;
						dataParameter.Value = item.Value;
						command.Parameters.Add(dataParameter);
					}
				}
				command.ExecuteNonQuery();
				return true;
			}
			catch (Exception ex)
			{

				throw ex;
			}
		}

		public void CloseConnectionWithTransaction(bool commit)
		{
			DataBase.DeleteConnectionWithTransaction(commit);
		}

		/// <summary>
		/// Works by querying information_schema.Columns with @-named parameters and converting the
		/// single 1-or-0 result.
		/// </summary>
		public bool ChecarColunaExiste(string tabela, string coluna)
		{
			try
			{
				StringBuilder comandoSQL = new StringBuilder();
				comandoSQL.AppendLine("Select case when exists(Select * from information_schema.Columns");
				comandoSQL.AppendLine("                         where Table_Name = @tabela");
				comandoSQL.AppendLine("                          and Column_Name = @coluna) then 1 else 0 end as Existe");
				
				IDbCommand Cmd = DataBase.CreateCommand(comandoSQL.ToString(), DataBase.CreateOpenConnection());

				IDbDataParameter paramTabela = DataBase.CreateParameter();
				paramTabela.ParameterName = "@tabela";
				// A null name is sent as DBNull; comparing against NULL matches no row, so the
				// result is 0 and the method returns false.
				paramTabela.Value = (object)tabela ?? DBNull.Value;
				Cmd.Parameters.Add(paramTabela);

				IDbDataParameter paramColuna = DataBase.CreateParameter();
				paramColuna.ParameterName = "@coluna";
				paramColuna.Value = (object)coluna ?? DBNull.Value;
				Cmd.Parameters.Add(paramColuna);

				IDataReader Reader = Cmd.ExecuteReader();
				DataTable Result = new DataTable();
				Result.Load(Reader);
				// Existe is 1 or 0, which Convert.ToBoolean maps to true or false.
				return Convert.ToBoolean(Result.Rows[0][0]);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Any TipoBanco other than SqlServer takes the Firebird branch. Returns true once Open
		/// succeeds, wraps any failure in an ApplicationException with the provider message
		/// appended, and the finally block closes the connection even after the successful return.
		/// </summary>
		public bool TestaConexao(string StrConexao, TipoBanco tipoBanco)
		{
			if (tipoBanco == TipoBanco.SqlServer)
			{
				try
				{
					Conexao = new SqlConnection(StrConexao);
					Conexao.Open();

					return true;

				}
				catch (Exception ex)
				{
					throw new ApplicationException("Erro ao abrir Conexao: " + ex.Message);
				}
				finally
				{
					Conexao?.Close();
				}
			}
			else {
				try
				{
					Conexao = new FbConnection(StrConexao);
					Conexao.Open();

					return true;

				}
				catch (Exception ex)
				{
					throw new ApplicationException("Erro ao abrir Conexao: " + ex.Message);
				}
				finally
				{
					Conexao?.Close();
				}
			}
		}
	}
}
