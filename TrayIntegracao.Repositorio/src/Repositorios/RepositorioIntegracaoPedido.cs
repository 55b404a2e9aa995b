/*
 * Stores and reads order integration records, which tie a platform order number to the order
 * generated in the local Pedidos table, along with their item rows, on SQL Server or Firebird.
 * Reads build on GetSelectPadrao and map rows through ObterRegistroIntegracaoPedido. That method
 * also loads each record's items with a separate query. InserirIntegracaoPedido returns the new
 * IdRegistro, and the caller must put it on pedido.IdRegistro before calling
 * InserirIntegracaoPedidoItens. Optional columns depend on Geral flags, and the insert and read
 * paths check the same flags so column lists, parameters and row lookups stay matched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;

namespace TrayIntegracao.Repositorio.Repositorios
{
	public class RepositorioIntegracaoPedido : RepositorioBase
	{
		/// <summary>
		/// Kept so each query can choose between Firebird and non-Firebird SQL.
		/// </summary>
		private readonly Banco configBanco;

		/// <summary>
		/// Log repository built on the same connection settings. RegistrarLog writes through it.
		/// </summary>
		public readonly RepositorioLogIntegracao repLog;

		public RepositorioIntegracaoPedido(Banco config, ConfiguracaoGeral configuracaoGeral) : base(config)
		{
			configBanco = config;
			repLog = new RepositorioLogIntegracao(configBanco, configuracaoGeral);
		}

		/// <summary>
		/// Looks up the record by trimmed origin order number, limited to the configured platform.
		/// Returns null when nothing matches. Any failure, including a null _idPedido reaching
		/// Trim, is rethrown as ApplicationException carrying only the original message text.
		/// </summary>
		public IntegracaoPedido ObterIntegracaoPedidoPorId(string _idPedido)
		{
			var parametros = new Dictionary<string, object>();

			try
			{
				StringBuilder sql = GetSelectPadrao();
				sql.AppendLine(" Where NumeroPedidoOrigem = @IdPedido ");
				sql.AppendLine("   and CodPlataforma = @Plataforma");

				parametros.Add("@IdPedido", _idPedido.Trim());
				parametros.Add("@Plataforma", Configuracoes.CodPlataforma);

				DataTable table = this.ExecutorSql.GetDataTable(sql.ToString(), parametros);

				// If several rows match, only the first is mapped.
				return table != null && table.Rows.Count > 0 ? ObterRegistroIntegracaoPedido(table.Rows[0]) : null;

			}
			catch (Exception ex)
			{
				throw new ApplicationException("Erro ao checar se pedido já foi integrado: " + ex.Message);
			}
		}

		/// <summary>
		/// Sends the insert and SELECT SCOPE_IDENTITY() as one batch, so ExecuteScalar returns the
		/// identity generated by this insert. NumeroPedidoOrigem, Observacoes and CodCondPagto are
		/// trimmed, so a null in any of them throws and is wrapped in ApplicationException.
		/// </summary>
		public int InserirIntegracaoPedido(IntegracaoPedido pedido)
		{
			StringBuilder sql = new StringBuilder();
			var parametros = new Dictionary<string, object>();
			try
			{
				sql.AppendLine("Insert into IntegracaoPedido(CodPlataforma, NumeroPedidoOrigem,  ");
				sql.AppendLine("  DataColeta, EmpresaPedidoGerado, CodPedidoGerado, TotalProduto,");
				sql.AppendLine("  ValorFrete, TotalPedido, Observacoes, NumeroItens, JsonPedido, ");
				sql.Append("  CodCondPagto, ValorDesconto, EmpresaControle, CodControle, CodRastreio ");
				// The column added here must be paired with the value placeholder at 62 and the
				// parameter at 82 under the same flag. Otherwise the column and value counts of
				// the insert differ.
				if (Geral.ExisteCampoArquivoJsonPedido) sql.Append(", ArquivoJsonPedido");
				sql.AppendLine(")");
				sql.AppendLine("     values(@Plataforma, @NumPedOri, @Data, @Empresa, @CodPedido,");
				sql.AppendLine("            @TotalPro, @Frete, @TotalPed, @Obs, @QtItens, @Json, ");
				sql.Append("            @CodCondPagto, @ValorDesc, @EmpControle, @CodControle, @CodRastreio ");
				if (Geral.ExisteCampoArquivoJsonPedido) sql.AppendLine(",  @JsonOriginal");
				sql.AppendLine("); ");
				sql.AppendLine(" Select SCOPE_IDENTITY() as Id");

				parametros.Add("@Plataforma", pedido.CodPlataforma);
				parametros.Add("@NumPedOri", pedido.NumeroPedidoOrigem.Trim());
				parametros.Add("@Data", pedido.DataColeta);
				parametros.Add("@Empresa", pedido.EmpresaPedidoGerado);
				parametros.Add("@CodPedido", pedido.CodPedidoGerado);
				parametros.Add("@TotalPro", pedido.TotalProduto);
				parametros.Add("@Frete", pedido.ValorFrete);
				parametros.Add("@TotalPed", pedido.TotalPedido);
				parametros.Add("@Obs", pedido.Observacoes.Trim());
				parametros.Add("@QtItens", pedido.NumeroItens);
				parametros.Add("@Json", pedido.JsonPedido);
				parametros.Add("@CodCondPagto", pedido.CodCondPagto.Trim());
				parametros.Add("@ValorDesc", pedido.ValorDesconto);
				parametros.Add("@EmpControle", pedido.EmpresaControle);
				parametros.Add("@CodControle", pedido.CodControle);
				parametros.Add("@CodRastreio", pedido.CodRastreio);
				if (Geral.ExisteCampoArquivoJsonPedido) parametros.Add("@JsonOriginal", pedido.ArquivoJsonPedido);				

				// Convert.ToInt32 turns the identity value returned by the scalar query into the
				// int id.
				return Convert.ToInt32(this.ExecutorSql.ExecuteScalar(sql.ToString(), parametros));

			}
			catch (Exception ex)
			{
				throw new ApplicationException("Erro ao incluir Integração Pedido: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns records for the configured platform whose generated order exists and has a
		/// billing date but whose tracking code is still blank. Returns null rather than an empty
		/// list when there are none. On failure it writes a Consulta log entry with an empty key
		/// and then rethrows.
		/// </summary>
		public List<IntegracaoPedido> ObterRastreiosPendentes()
		{
			try
			{
				StringBuilder sqlItens = GetSelectPadrao();
				var parametros = new Dictionary<string, object>();
				// Picks the null-replacement function for the server type, so that NULL and ''
				// both compare equal to ''. For example, CodRastreio NULL becomes '' and the row
				// is selected, while 'BR123' is excluded.
				var func = configBanco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";

				sqlItens.AppendLine("Where Ip.CodPlataforma = @CodPlataforma");
				// Requiring P.CodPedido drops integration rows that the left join left without a
				// matching order.
				sqlItens.AppendLine("  and P.CodPedido is not null");
				sqlItens.AppendLine("  and " + func + "(Ip.CodRastreio, '') = ''");
				sqlItens.AppendLine("   and P.DataFaturamento is not null");

				parametros.Add("@CodPlataforma", Configuracoes.CodPlataforma);

				DataTable table = this.ExecutorSql.GetDataTable(sqlItens.ToString(), parametros);

				if (table != null && table.Rows.Count > 0) return ObterRegistrosIntegracao(table);

				return null;

			}
			catch (Exception ex)
			{
				var msg = "Erro ao obter pendência de código de rastreio: " + ex.Message;
				var log = new LogIntegracao { Operacao = EnumTipoOperacao.Consulta, Observacoes = msg, Chave = string.Empty };
				RegistrarLog(log);
				throw ex;
			}
		}

		/// <summary>
		/// An IdRegistroIntegracao of 0 means the invoice has no integration record, so it returns
		/// true without touching the database. Otherwise it returns true only if a row with that id
		/// was updated. A failure is logged with the id as key and thrown as ApplicationException
		/// with the same text.
		/// </summary>
		public bool AtualizarDadosNota(NotaFiscalEletronica nota)
		{
			if (nota.IdRegistroIntegracao == 0)
				return true;

			try
			{
				StringBuilder sql = new StringBuilder();
				Dictionary<string, object> parametros = new Dictionary<string, object>();

				sql.AppendLine("Update IntegracaoPedido Set EmpresaControle = @CodEmpresa,");
				sql.AppendLine("       CodControle = @CodControle ");
				sql.AppendLine("Where IdRegistro = @Id");

				parametros.Add("@CodEmpresa", nota.Empresa);
				parametros.Add("@CodControle", nota.CodControle);
				parametros.Add("@Id", nota.IdRegistroIntegracao);

				return this.ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
			}
			catch (Exception ex)
			{
				var log = new LogIntegracao { Operacao = EnumTipoOperacao.Alteracao, Observacoes = "Erro ao atualizar Codigo de Controle na Integracao: " + ex.Message, Chave = nota.IdRegistroIntegracao.ToString() };
				RegistrarLog(log);
				throw new ApplicationException(log.Observacoes);
			}
		}

		/// <summary>
		/// Writes the trimmed tracking code to the given record. Failures are logged and returned
		/// as false instead of thrown, so the caller sees the same false as for an id that matched
		/// no row. A null codRastreio also ends here, because Trim throws inside the try.
		/// </summary>
		public bool AtualizarRastreio(int idRegistro, string codRastreio)
		{
			try
			{
				StringBuilder sql = new StringBuilder();
				Dictionary<string, object> parametros = new Dictionary<string, object>();

				sql.AppendLine("Update IntegracaoPedido Set CodRastreio = @CodRastreio");
				sql.AppendLine("  where IdRegistro = @Id");

				parametros.Add("@CodRastreio", codRastreio.Trim());
				parametros.Add("@Id", idRegistro);

				return this.ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
			}
			catch (Exception ex)
			{
				var msg = "Erro ao atualizar Código de Rastreio na Integração: " + ex.Message;
				var log = new LogIntegracao { Chave = idRegistro.ToString(), Observacoes = msg, Operacao = EnumTipoOperacao.Alteracao };
				RegistrarLog(log);
				return false;
			}
		}

		/// <summary>
		/// Does nothing when ItensPedido is null. The statement text is built once and run once per
		/// item, with the same parameter dictionary refilled each time. Because each item is a
		/// separate statement, a failure partway through throws after the earlier items have
		/// already been executed.
		/// </summary>
		public void InserirIntegracaoPedidoItens(IntegracaoPedido pedido)
		{
			StringBuilder sqlItem = new StringBuilder();
			var parItem = new Dictionary<string, object>();

			try
			{
				if (pedido.ItensPedido != null)
				{
					sqlItem.AppendLine("Insert into IntegracaoPedidoItem(IdRegistroPedido, CodProdutoIxvinia,");
					sqlItem.AppendLine("            CodProdutoSite, Quantidade, ValorUnitario, ValorTotal");
					// These flags must match the ones at 191-192 and 203-204, so optional columns,
					// placeholders and parameters appear together.
					if (Geral.ExisteCampoCodListaIntegracaoItem) sqlItem.Append("       , CodLista");
					if (Geral.ExisteCampoValorCustoForIntegracaoItem) sqlItem.Append("       , ValorCustoFor");
					sqlItem.AppendLine(" )");
					sqlItem.AppendLine(" values(@IdRegistroPed, @CodProIxvinia, @CodProSite, @Quant, @VlrUni, @VlrTot");
					if (Geral.ExisteCampoCodListaIntegracaoItem) sqlItem.Append("       , @CodLista");
					if (Geral.ExisteCampoValorCustoForIntegracaoItem) sqlItem.Append("       , @VlrCustoFor");
					sqlItem.AppendLine(")");

					foreach (IntegracaoPedidoItem item in pedido.ItensPedido)
					{
						// Every item is keyed by pedido.IdRegistro, which must already hold the id
						// returned by InserirIntegracaoPedido.
						parItem.Add("@IdRegistroPed", pedido.IdRegistro);
						parItem.Add("@CodProIxvinia", item.CodProdutoIxvinia);
						parItem.Add("@CodProSite", item.CodProdutoSite.Trim());
						parItem.Add("@Quant", item.Quantidade);
						parItem.Add("@VlrUni", item.ValorUnitario);
						parItem.Add("@VlrTot", item.ValorTotal);
						if (Geral.ExisteCampoCodListaIntegracaoItem) parItem.Add("@CodLista", item.CodLista);
						if (Geral.ExisteCampoValorCustoForIntegracaoItem) parItem.Add("@VlrCustoFor", item.ValorCustoFor);

						this.ExecutorSql.ExecuteNonQuery(sqlItem.ToString(), parItem);
						// Clearing is required because Dictionary.Add throws on a duplicate key
						// when the second item adds the same names.
						parItem.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Erro ao incluir Item Integracao Pedido: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns the shared select head unfinished, so each caller appends its own Where clause.
		/// The with(nolock) hint is used only on the non-Firebird branch. The left join keeps
		/// integration rows whose generated order is missing, and for those rows CodEntidade and
		/// DataFaturamento come back null.
		/// </summary>
		private StringBuilder GetSelectPadrao()
		{			
			StringBuilder sql = new StringBuilder();

			if (configBanco.TipoServidor == TipoBanco.Firebird)
			{
				sql.AppendLine("Select Ip.*, P.CodEntidade, P.DataFaturamento");
				sql.AppendLine("  from IntegracaoPedido Ip ");
			}
			else
			{
				sql.AppendLine("Select Ip.*, P.CodEntidade, P.DataFaturamento");
				sql.AppendLine("  from IntegracaoPedido Ip with(nolock) ");
			}

			sql.AppendLine("left join Pedidos P on P.CodPedido = Ip.CodPedidoGerado");
			sql.AppendLine("                   and P.Empresa = Ip.EmpresaPedidoGerado");

			return sql;
		}

		/// <summary>
		/// Null columns become 0 or an empty string. A null DataColeta becomes DateTime.Now, while
		/// DataFaturamento stays null. Reading N records this way costs N extra item queries.
		/// </summary>
		private IntegracaoPedido ObterRegistroIntegracaoPedido(DataRow row)
		{
			IntegracaoPedido integracaoPedido = new IntegracaoPedido
			{
				IdRegistro = (row["IdRegistro"] != DBNull.Value ? Convert.ToInt32(row["IdRegistro"]) : 0),
				CodPlataforma = (row["CodPlataforma"] != DBNull.Value ? Convert.ToInt16(row["CodPlataforma"]) : (short)0),
				NumeroPedidoOrigem = (row["NumeroPedidoOrigem"] != DBNull.Value ? row["NumeroPedidoOrigem"].ToString() : string.Empty),
				DataColeta = (row["DataColeta"] != DBNull.Value ? Convert.ToDateTime(row["DataColeta"]) : DateTime.Now),
				EmpresaPedidoGerado = (row["EmpresaPedidoGerado"] != DBNull.Value ? Convert.ToInt32(row["EmpresaPedidoGerado"]) : 0),
				CodPedidoGerado = (row["CodPedidoGerado"] != DBNull.Value ? Convert.ToInt32(row["CodPedidoGerado"]) : 0),
				TotalProduto = (row["TotalProduto"] != DBNull.Value ? Convert.ToDecimal(row["TotalProduto"]) : 0),
				ValorFrete = (row["ValorFrete"] != DBNull.Value ? Convert.ToDecimal(row["ValorFrete"]) : 0),
				TotalPedido = (row["TotalPedido"] != DBNull.Value ? Convert.ToDecimal(row["TotalPedido"]) : 0),
				Observacoes = (row["Observacoes"] != DBNull.Value ? row["Observacoes"].ToString() : string.Empty),
				NumeroItens = (row["NumeroItens"] != DBNull.Value ? Convert.ToInt32(row["NumeroItens"]) : 0),
				CodCondPagto = (row["CodCondPagto"] != DBNull.Value ? row["CodCondPagto"].ToString() : string.Empty),
				ValorDesconto = (row["ValorDesconto"] != DBNull.Value ? Convert.ToDecimal(row["ValorDesconto"]) : 0),
				JsonPedido = (row["JsonPedido"] != DBNull.Value ? row["JsonPedido"].ToString() : string.Empty),
				EmpresaControle = (row["EmpresaControle"] != DBNull.Value ? Convert.ToInt32(row["EmpresaControle"]) : 0),
				CodControle = (row["CodControle"] != DBNull.Value ? Convert.ToInt32(row["CodControle"]) : 0),
				CodRastreio = (row["CodRastreio"] != DBNull.Value ? row["CodRastreio"].ToString() : string.Empty),
				DataFaturamento = (row["DataFaturamento"] == DBNull.Value ? (DateTime?) null : Convert.ToDateTime((row["DataFaturamento"]))),
				CodEntidade = (row["CodEntidade"] != DBNull.Value ? row["CodEntidade"].ToString() : string.Empty),
			};
			// ArquivoJsonPedido is read only when the flag says the column exists, because
			// indexing a DataRow by a missing column name throws.
			if (Geral.ExisteCampoArquivoJsonPedido)
				integracaoPedido.ArquivoJsonPedido = row["ArquivoJsonPedido"] != DBNull.Value ? row["ArquivoJsonPedido"].ToString() : string.Empty;

			// Items come back null both when the record has none and when the item query fails.
			integracaoPedido.ItensPedido = ObterItensPedido(integracaoPedido.IdRegistro);

			return integracaoPedido;
		}

		/// <summary>
		/// Uses with(nolock) only on non-Firebird servers, as in GetSelectPadrao. The empty catch
		/// makes an error look the same as having no items, since both return null.
		/// </summary>
		private List<IntegracaoPedidoItem> ObterItensPedido(int idRegistro)
		{
			var sqlItens = new StringBuilder();
			var parItens = new Dictionary<string, object>();
			try
			{
				if (configBanco.TipoServidor == TipoBanco.Firebird)				
					sqlItens.AppendLine("Select * from IntegracaoPedidoItem where IdRegistroPedido = @Id");				
				else
					sqlItens.AppendLine("Select * from IntegracaoPedidoItem with(nolock) where IdRegistroPedido = @Id");				

				parItens.Add("@Id", idRegistro);
				DataTable table = this.ExecutorSql.GetDataTable(sqlItens.ToString(), parItens);

				return table != null && table.Rows.Count > 0 ? ObterRegistrosItens(table) : null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Fills in platform, timestamp and table name, then writes the entry. Any failure while
		/// logging is swallowed, so the exception the caller rethrows or the result it returns is
		/// not replaced.
		/// </summary>
		private void RegistrarLog(LogIntegracao log)
		{
			try
			{
				// The platform code is cast to short to fit the log's field.
				log.CodPlataforma = (short)Configuracoes.CodPlataforma;
				log.DataLog = DateTime.Now;
				log.Tabela = "IntegracaoPedido";

				this.repLog.Incluir(log);
			}
			catch {}			
		}

		/// <summary>
		/// Maps the rows in table order. Each mapping also runs its own item query.
		/// </summary>
		private List<IntegracaoPedido> ObterRegistrosIntegracao(DataTable table)
		{
			var result = new List<IntegracaoPedido>();
			IntegracaoPedido reg;
			foreach (DataRow row in table.Rows)
			{
				reg = ObterRegistroIntegracaoPedido(row);
				result.Add(reg);
			}
			return result;
		}

		/// <summary>
		/// Static and internal, so it needs no repository instance and can be called anywhere in
		/// the assembly. Null columns map to 0 or an empty string.
		/// </summary>
		internal static List<IntegracaoPedidoItem> ObterRegistrosItens(DataTable table)
		{
			List<IntegracaoPedidoItem> result = new List<IntegracaoPedidoItem>();
			IntegracaoPedidoItem reg;

			foreach (DataRow row in table.Rows)
			{
				reg = new IntegracaoPedidoItem
				{
					IdRegistroItem = (row["IdRegistroItem"] != DBNull.Value ? Convert.ToInt32(row["IdRegistroItem"]) : 0),
					IdRegistroPedido = (row["IdRegistroPedido"] != DBNull.Value ? Convert.ToInt32(row["IdRegistroPedido"]) : 0),
					CodProdutoIxvinia = (row["CodProdutoIxvinia"] != DBNull.Value ? Convert.ToInt32(row["CodProdutoIxvinia"]) : 0),
					CodProdutoSite = (row["CodProdutoSite"] != DBNull.Value ? row["CodProdutoSite"].ToString() : string.Empty),
					Quantidade = (row["Quantidade"] != DBNull.Value ? Convert.ToDecimal(row["Quantidade"]) : 0),
					ValorUnitario = (row["ValorUnitario"] != DBNull.Value ? Convert.ToDecimal(row["ValorUnitario"]) : 0),
					ValorTotal = (row["ValorTotal"] != DBNull.Value ? Convert.ToDecimal(row["ValorTotal"]) : 0),
				};
				// Optional columns are read only under the same flags that control whether they
				// are written, because a missing column would throw.
				if (Geral.ExisteCampoCodListaIntegracaoItem) reg.CodLista = (row["CodLista"] != DBNull.Value ? Convert.ToInt32(row["CodLista"]) : 0);
				if (Geral.ExisteCampoValorCustoForIntegracaoItem) reg.ValorCustoFor = (row["ValorCustoFor"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoFor"]) : 0);

				result.Add(reg);
			}
			return result;
		}
	}
}
