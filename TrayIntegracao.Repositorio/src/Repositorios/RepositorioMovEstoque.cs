/*
 * Records the stock movements of an order: for each item it inserts a MovEstoque row, then
 * optional MovEstoqueAux rows per lot and location, and a sold-quantity update on a promotional
 * price list. Two entry paths do the same work, one through the base class's ExecutorSql and one
 * through a caller-supplied Executor kept in ExecutorTransacao, which the WithTransaction helpers
 * send their statements through. Both first read how the order's operation lowers stock, map that
 * and the order type to a movement type and flag, and reuse those for every item. Two separate
 * lookups pick a price list for a product, falling back to 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Repositorio.Repositorios
{
    public class RepositorioMovEstoque : RepositorioBase
    {
        /// <summary>
        /// Read by both ObterListaPreco overloads to choose between Firebird and other SQL text.
        /// </summary>
        private readonly Banco ConfigBanco;
        /// <summary>
        /// Assigned only by IncluirMovEstoqueWithTransaction and read by the WithTransaction
        /// helpers; it is instance state, so one repository holds one executor at a time and the
        /// last call's executor wins.
        /// </summary>
        private Executor ExecutorTransacao;
        /// <summary>
        /// Passes only the connection settings to the base; the other constructor also passes
        /// general configuration and a database manager from FabricaDataBaseManager.
        /// </summary>
        public RepositorioMovEstoque(Banco config)
            : base(config)
        {
            this.ConfigBanco = config;
        }
        public RepositorioMovEstoque(Banco config, ConfiguracaoGeral configGeral)
            : base(config, configGeral, FabricaDataBaseManager.NovoDataBaseManager(config))
        {
            this.ConfigBanco = config;
        }

        /// <summary>
        /// Returns true once every item has been processed; an empty ListaItens returns true after
        /// only the operation lookup. Errors in the item loop are rethrown as ApplicationException
        /// carrying the original message.
        /// </summary>
        public bool IncluirMovEstoque(PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            int flagMovEstoque = 1;
            int codTipoEstoque = 0;
            // Date expression spliced into the sub-item insert text: current_date for Firebird,
            // GetDate() otherwise.
            string pegaData = (Banco.TipoServidor == TipoBanco.Firebird) ? "current_date" : "GetDate()";

            // TipoBaixaEstoquePedido of the order's operation decides the stock flag for sales.
            sql.AppendLine("Select TipoBaixaEstoquePedido from Operacoes where Codigo = @CodOperacao");
            parametros.Add("@CodOperacao", pedido.CodOperacao);
            try
            {
                // Any failure of this lookup is swallowed; a failure, a missing row or a null
                // value leaves codTipoEstoque at 0, which the sale mapping turns into flag 1.
                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if ((table != null) && (table.Rows.Count > 0))
                    codTipoEstoque = (table.Rows[0][0] != DBNull.Value ? Convert.ToInt32(table.Rows[0][0]) : 0);
            }
            catch { }
            // Cleared because the same dictionary is reused for the inserts, and Dictionary.Add
            // throws on a key already present such as @CodOperacao.
            parametros.Clear();
            try
            {
                int tipoMovimento;
                // Sale: type 2, flag from codTipoEstoque (0 gives 1, 1 or 2 give 0, 3 gives -1).
                // Pending order: type 0, flag 0. Quote: type 0, flag -2.
                switch (pedido.TipoPedido)
                {
                    case PedidoIxvinia.TipoPedidoEnum.Pedido:
                        tipoMovimento = 2;
                        switch (codTipoEstoque)
                        {
                            case 0:
                                flagMovEstoque = 1;
                                break;
                            case 1:
                            case 2:
                                flagMovEstoque = 0;
                                break;
                            case 3:
                                flagMovEstoque = -1;
                                break;
                            // A TipoBaixaEstoquePedido outside 0 to 3 keeps the initial flag 1,
                            // the same result as 0.
                            default:
                                break;
                        }
                        break;
                    case PedidoIxvinia.TipoPedidoEnum.Pendencia:
                        tipoMovimento = 0;
                        flagMovEstoque = 0;
                        break;
                    case PedidoIxvinia.TipoPedidoEnum.Cotação:
                        tipoMovimento = 0;
                        flagMovEstoque = -2;
                        break;
                    // Any other order type stops before any row is written; the catch below wraps
                    // it in an ApplicationException.
                    default:
                        throw new ArgumentOutOfRangeException("Não foi informado o tipo de pedido corretamente");
                }

                // The insert text is built once and reused for every item; only the parameter
                // values change.
                sql.Clear();
                sql.AppendLine(" Declare @EmpresaEstoque int ");
                sql.AppendLine(" Declare @Descricao varchar(200) ");
                sql.AppendLine(" Declare @CodMarca varchar(10) ");
                // Reads the stock company of the configured company; if no Empresas row matches,
                // @EmpresaEstoque stays null in the inserted row.
                sql.AppendLine(" Select @EmpresaEstoque = EmpresaEstoque");
                sql.AppendLine("   from Empresas where Codigo = @Empresa ");
                sql.AppendLine("Insert into MovEstoque(Empresa, NumLancamento, EmpresaEstoque, ");
                sql.AppendLine("              CodProduto, CodProdutoMov, DataMovimentoEstoque, ");
                sql.AppendLine("    DataMovimento, CodOperacao, TipoMovimento, FlagMovEstoque, ");
                sql.AppendLine("      CodPedido, QuantPedida, QuantAtendida, QuantMovimentada, ");
                sql.AppendLine("          ValorBruto, ValorUnitario,  ValorTotal, NumOriginal, ");
                sql.AppendLine("           NumFabricante, CodTributacao, Unidade, CodEntidade, ");
                sql.AppendLine("         CodClassFiscal, NumPedCliente, NumSeqItem, Descricao, ");
                sql.AppendLine("        CodMarca, FatorRedCusto, FatorRedVenda, CodListaPreco, ");
                sql.AppendLine("                   ValorCustoFor, ValorCustoMed, ValorCustoUlt,");
                sql.AppendLine("         ValorCustoUltReal, TipoPrecoProduto, AliqIPI )");
                // Insert-select from Produtos: original and manufacturer numbers, outgoing tax
                // code, sale unit, fiscal class, description and brand come from the product row.
                // The requested quantity fills the requested, served and moved columns, ValorBruto
                // also fills the unit value, and both reduction factors are the literal 1. If no
                // product matches @CodProduto, nothing is inserted.
                sql.AppendLine(" Select @Empresa, @NumLancamento, @EmpresaEstoque, @CodProduto,");
                sql.AppendLine("        @CodProduto, @DataMovimentoEstoque, @DataMovimento,");
                sql.AppendLine("        @CodOperacao, @TipoMovimento, @FlagMovEstoque,");
                sql.AppendLine("        @CodPedido, @QuantPedida, @QuantPedida, @QuantPedida,");
                sql.AppendLine("        @ValorBruto, @ValorBruto, @ValorTotal, P.NumOriginal,");
                sql.AppendLine("        P.NumFabricante, P.CodtributacaoSai, P.UnidVenda,");
                sql.AppendLine("        @CodEntidade, P.CodClassFiscal, @NumPedCliente,");
                sql.AppendLine("        @NumSeqItem, P.Descricao, P.CodMarca, 1, 1, @CodListaPreco,");
                sql.AppendLine("        @CustoFor, @CustoMed, @CustoUlt, @CustoUltReal, @TipoPreco, @AliqIpi");
                sql.AppendLine("  from Produtos P");
                sql.AppendLine(" Where P.Codigo = @CodProduto");

                // Each item gets its own launch number before binding, so the same number ties the
                // MovEstoque row to its MovEstoqueAux rows.
                foreach (MovEstoque item in pedido.ListaItens)
                {
                    int numLancamento = GetProximaSequenciamovEstoque(ConfiguracaoGeral.Empresa.Codigo);
                    parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                    parametros.Add("@NumLancamento", numLancamento);
                    parametros.Add("@CodProduto", item.CodProduto);
                    // Dates are sent as yyyy-MM-dd text, so the time of day is dropped.
                    parametros.Add("@DataMovimentoEstoque", item.DataMovimentoEstoque.ToString("yyyy-MM-dd"));
                    parametros.Add("@DataMovimento", item.DataMovimento.ToString("yyyy-MM-dd"));
                    parametros.Add("@CodOperacao", pedido.CodOperacao);
                    parametros.Add("@TipoMovimento", tipoMovimento);
                    parametros.Add("@FlagMovEstoque", flagMovEstoque);
                    parametros.Add("@CodPedido", pedido.CodPedido);
                    parametros.Add("@QuantPedida", item.QuantPedida);
                    parametros.Add("@ValorBruto", item.ValorBruto);
                    parametros.Add("@ValorTotal", item.ValorTotal);
                    parametros.Add("@CodEntidade", pedido.CodEntidade);
                    parametros.Add("@NumPedCliente", item.NumPedidoCliente);
                    parametros.Add("@NumSeqItem", item.NumSeqItem);
                    parametros.Add("@CodListaPreco", item.CodListaPreco);
                    parametros.Add("@CustoFor", item.ValorCustoFor);
                    parametros.Add("@CustoMed", item.ValorCustoMed);
                    parametros.Add("@CustoUlt", item.ValorCustoUlt);
                    parametros.Add("@CustoUltReal", item.ValorCustoUltReal);
                    // The price type comes from the product configuration and is the same for
                    // every item.
                    parametros.Add("@TipoPreco", ConfiguracaoGeral.ConfigProduto.PrecoVenda);
                    parametros.Add("@AliqIpi", item.AliqIPI);
                    // Sub-items and the price-list update run only when the insert reports
                    // affected rows, so an item whose product is not found skips both.
                    if (ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0)
                    {
                        if (item.EstoqueAux != null && item.EstoqueAux.Count > 0)
                            IncluirSubItens(numLancamento, item, ref flagMovEstoque, ref tipoMovimento, pegaData);
                        // A list code above 0 counts the sold quantity against that list if it is
                        // a promotional one.
                        if (item.CodListaPreco > 0)
                            UpdateListaPreco(item, flagMovEstoque);
                    }
                    // Cleared per item so the next item's Add calls do not collide with these
                    // keys.
                    parametros.Clear();
                }
                return true;
            }
            catch (Exception erro)
            {
                throw new ApplicationException("Erro ao incluir Itens do Pedido: " + erro.Message);
            }
        }
        /// <summary>
        /// Same steps and mapping as IncluirMovEstoque, but item inserts, sub-items and price-list
        /// updates go through the given executor's ExecuteTransactionWithoutOpenConnection. Returns
        /// true after all items; loop errors are rethrown as ApplicationException.
        /// </summary>
        public bool IncluirMovEstoqueWithTransaction(PedidoIxvinia pedido, Executor executor)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            int flagMovEstoque = 1;
            int codTipoEstoque = 0;
            // Stored before any statement runs so the private WithTransaction helpers below use
            // this same executor.
            ExecutorTransacao = executor;
            string pegaData = (Banco.TipoServidor == TipoBanco.Firebird) ? "current_date" : "GetDate()";

            sql.AppendLine("Select TipoBaixaEstoquePedido from Operacoes where Codigo = @CodOperacao");
            parametros.Add("@CodOperacao", pedido.CodOperacao);
            try
            {
                // The operation lookup still reads through ExecutorSql, not the given executor;
                // failures leave codTipoEstoque at 0.
                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if ((table != null) && (table.Rows.Count > 0))
                    codTipoEstoque = (table.Rows[0][0] != DBNull.Value ? Convert.ToInt32(table.Rows[0][0]) : 0);
            }
            catch { }
            parametros.Clear();
            try
            {
                int tipoMovimento;
                switch (pedido.TipoPedido)
                {
                    case PedidoIxvinia.TipoPedidoEnum.Pedido:
                        tipoMovimento = 2;
                        switch (codTipoEstoque)
                        {
                            case 0:
                                flagMovEstoque = 1;
                                break;
                            case 1:
                            case 2:
                                flagMovEstoque = 0;
                                break;
                            case 3:
                                flagMovEstoque = -1;
                                break;
                            default:
                                break;
                        }
                        break;
                    case PedidoIxvinia.TipoPedidoEnum.Pendencia:
                        tipoMovimento = 0;
                        flagMovEstoque = 0;
                        break;
                    case PedidoIxvinia.TipoPedidoEnum.Cotação:
                        tipoMovimento = 0;
                        flagMovEstoque = -2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Não foi informado o tipo de pedido corretamente");
                }

                sql.Clear();
                sql.AppendLine(" Declare @EmpresaEstoque int ");
                sql.AppendLine(" Declare @Descricao varchar(200) ");
                sql.AppendLine(" Declare @CodMarca varchar(10) ");
                sql.AppendLine(" Select @EmpresaEstoque = EmpresaEstoque");
                sql.AppendLine("   from Empresas where Codigo = @Empresa ");
                sql.AppendLine("Insert into MovEstoque(Empresa, NumLancamento, EmpresaEstoque, ");
                sql.AppendLine("              CodProduto, CodProdutoMov, DataMovimentoEstoque, ");
                sql.AppendLine("    DataMovimento, CodOperacao, TipoMovimento, FlagMovEstoque, ");
                sql.AppendLine("      CodPedido, QuantPedida, QuantAtendida, QuantMovimentada, ");
                sql.AppendLine("          ValorBruto, ValorUnitario,  ValorTotal, NumOriginal, ");
                sql.AppendLine("           NumFabricante, CodTributacao, Unidade, CodEntidade, ");
                sql.AppendLine("         CodClassFiscal, NumPedCliente, NumSeqItem, Descricao, ");
                sql.AppendLine("        CodMarca, FatorRedCusto, FatorRedVenda, CodListaPreco, ");
                sql.AppendLine("                   ValorCustoFor, ValorCustoMed, ValorCustoUlt,");
                sql.AppendLine("         ValorCustoUltReal, TipoPrecoProduto, AliqIPI )");
                sql.AppendLine(" Select @Empresa, @NumLancamento, @EmpresaEstoque, @CodProduto,");
                sql.AppendLine("        @CodProduto, @DataMovimentoEstoque, @DataMovimento,");
                sql.AppendLine("        @CodOperacao, @TipoMovimento, @FlagMovEstoque,");
                sql.AppendLine("        @CodPedido, @QuantPedida, @QuantPedida, @QuantPedida,");
                sql.AppendLine("        @ValorBruto, @ValorBruto, @ValorTotal, P.NumOriginal,");
                sql.AppendLine("        P.NumFabricante, P.CodtributacaoSai, P.UnidVenda,");
                sql.AppendLine("        @CodEntidade, P.CodClassFiscal, @NumPedCliente,");
                sql.AppendLine("        @NumSeqItem, P.Descricao, P.CodMarca, 1, 1, @CodListaPreco,");
                sql.AppendLine("        @CustoFor, @CustoMed, @CustoUlt, @CustoUltReal, @TipoPreco, @AliqIpi");
                sql.AppendLine("  from Produtos P");
                sql.AppendLine(" Where P.Codigo = @CodProduto");

                foreach (MovEstoque item in pedido.ListaItens)
                {
                    // The launch number is still taken per item through the base class method, as
                    // in the other path.
                    int numLancamento = GetProximaSequenciamovEstoque(ConfiguracaoGeral.Empresa.Codigo);
                    parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                    parametros.Add("@NumLancamento", numLancamento);
                    parametros.Add("@CodProduto", item.CodProduto);
                    parametros.Add("@DataMovimentoEstoque", item.DataMovimentoEstoque.ToString("yyyy-MM-dd"));
                    parametros.Add("@DataMovimento", item.DataMovimento.ToString("yyyy-MM-dd"));
                    parametros.Add("@CodOperacao", pedido.CodOperacao);
                    parametros.Add("@TipoMovimento", tipoMovimento);
                    parametros.Add("@FlagMovEstoque", flagMovEstoque);
                    parametros.Add("@CodPedido", pedido.CodPedido);
                    parametros.Add("@QuantPedida", item.QuantPedida);
                    parametros.Add("@ValorBruto", item.ValorBruto);
                    parametros.Add("@ValorTotal", item.ValorTotal);
                    parametros.Add("@CodEntidade", pedido.CodEntidade);
                    parametros.Add("@NumPedCliente", item.NumPedidoCliente);
                    parametros.Add("@NumSeqItem", item.NumSeqItem);
                    parametros.Add("@CodListaPreco", item.CodListaPreco);
                    parametros.Add("@CustoFor", item.ValorCustoFor);
                    parametros.Add("@CustoMed", item.ValorCustoMed);
                    parametros.Add("@CustoUlt", item.ValorCustoUlt);
                    parametros.Add("@CustoUltReal", item.ValorCustoUltReal);
                    parametros.Add("@TipoPreco", ConfiguracaoGeral.ConfigProduto.PrecoVenda);
                    parametros.Add("@AliqIpi", item.AliqIPI);
                    // Here success is the bool returned by the executor rather than an
                    // affected-row count.
                    if (executor.ExecuteTransactionWithoutOpenConnection(sql.ToString(), parametros))
                    {
                        if (item.EstoqueAux != null && item.EstoqueAux.Count > 0)
                            IncluirSubItensWithTransaction(numLancamento, item, ref tipoMovimento, ref flagMovEstoque, ref pegaData);
                        if (item.CodListaPreco > 0)
                            UpdateListaPrecoWithTransaction(item);
                    }
                    parametros.Clear();
                }
                return true;
            }
            catch (Exception erro)
            {
                throw new ApplicationException("Erro ao incluir Itens do Pedido: " + erro.Message);
            }
        }
        /// <summary>
        /// Returns the principal list (FlagPrincipal = 1) of the product under the price-list
        /// company of the configured company, taking the first row's CodLista. No row, a null code
        /// or any error gives 1.
        /// </summary>
        public int ObterListaPreco(int codProduto)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Select IL.CodLista ");
                // Firebird gets plain joins; other servers get with(nolock) hints, which read
                // without taking shared locks.
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from ItemListaPreco IL ");
                    sql.AppendLine("left join Empresas E on E.Codigo = @Empresa ");
                }
                else
                {
                    sql.AppendLine("from ItemListaPreco IL with(nolock)");
                    sql.AppendLine("left join Empresas E with(nolock) on E.Codigo = @Empresa ");
                }
                sql.AppendLine("where IL.CodProduto = @CodProduto ");
                sql.AppendLine("  and IL.FlagPrincipal = 1 ");
                // The left join puts E's columns in the where clause, so a missing Empresas row
                // makes this comparison null and filters every row out, giving 1.
                sql.AppendLine("  and IL.Empresa = E.EmpresaListaPreco");
                parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                parametros.Add("@CodProduto", codProduto);
                DataTable retorno = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if ((retorno == null) || (retorno.Rows.Count == 0))
                    // Nenhum registro foi retornado
                    return 1;

                DataRow registro = retorno.Rows[0];
                int ret = (registro["CodLista"] != DBNull.Value ? Convert.ToInt32(registro["CodLista"]) : 1);
                return ret;
            }
            catch
            {
                return 1;
            }
        }
        /// <summary>
        /// Picks a list usable today: the informed list, or, when listaInformada is 0, any
        /// principal or promotional list. Promotions whose sold count reached QuantPromocao and
        /// lists past DataValidade are left out. Example: QuantPromocao 10 with QuantVendida 10 is
        /// excluded, while QuantPromocao 0 means no limit. Returns 1 when nothing matches or on
        /// error.
        /// </summary>
        public int ObterListaPreco(int codProduto, int listaInformada)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            int retorno = 1;
            string campo = string.Empty;
            // campo is today's date: current_date on Firebird; elsewhere GetDate() is converted to
            // dd/mm/yyyy text (style 103) and back, dropping the time so a list valid until today
            // still matches.
            if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                campo = "current_date";
            else
                campo = "Convert(datetime,(Convert(Char(10),GetDate(),103)),103)";
            try
            {
                // Coalesce turns a null CodLista into 0, so the fallback to 1 below applies only
                // when no row comes back.
                sql.AppendLine("Select Coalesce(ILP.CodLista, 0) as CodLista ");
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from ItemListaPreco ILP ");
                    sql.AppendLine("left join Empresas Emp on Emp.Codigo = @Empresa ");
                }
                else
                {
                    sql.AppendLine("from ItemListaPreco ILP with(nolock) ");
                    sql.AppendLine("left join Empresas Emp with(nolock) on Emp.Codigo = @Empresa ");
                }
                sql.AppendLine("where ILP.CodProduto = @Codigo");
                sql.AppendLine("  and ILP.Empresa = Emp.EmpresaListaPreco");
                sql.AppendLine("  and ((ILP.QuantPromocao = 0) or ILP.QuantVendida < ILP.QuantPromocao)");
                sql.AppendLine("  and (ILP.CodLista = @Lista or (@Lista = 0 and (ILP.FlagPrincipal = 1 or ILP.FlagPromocao = 1)))");
                sql.AppendLine("  and ((Ilp.DataValidade Is Null) or (ILP.DataValidade >= "+campo+"))");

                parametros.Add("@Codigo", codProduto);
                parametros.Add("@Lista", listaInformada);
                parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                // With several matching rows the first one returned is used; there is no order by,
                // so the database decides which.
                if(table != null && table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];
                    retorno = row["CodLista"] != DBNull.Value ? Convert.ToInt32(row["CodLista"]) : 1;
                }
                return retorno;
            }
            catch
            {
                // retorno changes only after a row is read, so any error returns the default 1.
                return retorno;
            }

        }
        /// <summary>
        /// Inserts one MovEstoqueAux row per EstoqueAux entry, numbered from 1 under the main
        /// launch number. Example: three entries give sequences 1, 2 and 3, all with the same
        /// numLancto.
        /// </summary>
        private void IncluirSubItens(int numLancto, MovEstoque item, ref int flagMovEstoque,
            ref int tipoMovimento, string pegaData)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();

            sql.AppendLine("Insert into MovEstoqueAux(NumLancamento, Sequencia, Empresa, CodProduto,   ");
            sql.AppendLine("      TipoMovimento, FlagMovEstoque, EmpresaEstoque, CodLote, Localizacao, ");
            sql.AppendLine("     QuantAtendida, QuantMovimentada, CodTipoEstoque, CodTipoEstoqueContra,");
            sql.AppendLine(" NumLancamentoPrinAgru, StatusTransacao, TransacaoEmpresas, DataMovimento) ");
            sql.AppendLine("  Select @NumLancto, @Sequencia, Emp.Codigo, @CodProduto, @TipoMov, @FlagMov,");
            sql.AppendLine("     Emp.EmpresaEstoque, @Lote, @Local, @Quant, @Quant, Opr.CodTipoEstoque,");
            // pegaData is concatenated into the text rather than bound because it is a server date
            // expression; the literals 0, 0 and '' fill NumLancamentoPrinAgru, StatusTransacao and
            // TransacaoEmpresas.
            sql.AppendLine("  Opr.CodTipoEstoqueContra, 0, 0, '', " + pegaData + " ");
            sql.AppendLine("from Empresas Emp ");
            // Stock type columns come from the configured fiscal operation, not the order's
            // operation; with the left join a missing operation leaves them null.
            sql.AppendLine("left join Operacoes Opr on Opr.Codigo = @CodOperacaoFiscal ");
            sql.AppendLine("Where Emp.Codigo = @Empresa");

            int sequencia = 0;
            foreach (MovEstoqueAux auxTemp in item.EstoqueAux)
            {
                sequencia++;
                parametros.Add("@NumLancto", numLancto);
                parametros.Add("@Sequencia", sequencia);
                parametros.Add("@CodProduto", item.CodProduto);
                parametros.Add("@TipoMov", tipoMovimento);
                parametros.Add("@FlagMov", flagMovEstoque);
                parametros.Add("@Lote", auxTemp.CodLote);
                parametros.Add("@Local", auxTemp.Localizacao);
                // The entry's served quantity fills both the served and moved columns.
                parametros.Add("@Quant", auxTemp.QuantAtendida);
                parametros.Add("@CodOperacaoFiscal", ConfiguracaoGeral.ConfigPedido.CodOperacaoFiscal);
                parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                // The affected-row count is not checked; an exception here propagates to
                // IncluirMovEstoque's catch and stops the remaining items.
                ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
                parametros.Clear();
            }
        }
        /// <summary>
        /// Adds the ordered quantity to QuantVendida and sets StatusTransacao to 1 on the matching
        /// promotional row under the company's price-list company; a non-promotional list matches
        /// no row. Errors are ignored. This count is what the two-argument ObterListaPreco compares
        /// with QuantPromocao.
        /// </summary>
        private void UpdateListaPreco(MovEstoque item, int flagMovEstoque)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            sql.AppendLine("declare @EmpresaLista int ");
            sql.AppendLine("");
            sql.AppendLine("Select @EmpresaLista = EmpresaListaPreco ");
            sql.AppendLine("  from Empresas ");
            sql.AppendLine("Where Codigo = @Empresa");
            sql.AppendLine("");
            sql.AppendLine("Update ItemListaPreco");
            sql.AppendLine("   Set QuantVendida = QuantVendida + @Qtd");
            sql.AppendLine("     , StatusTransacao = 1 ");
            sql.AppendLine("where CodProduto = @Produto");
            sql.AppendLine("  and CodLista = @Lista");
            sql.AppendLine("  and Empresa = @EmpresaLista");
            sql.AppendLine("  and FlagPromocao = 1");
            parametros.Add("@Produto", item.CodProduto);
            parametros.Add("@Lista", item.CodListaPreco);
            parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
            parametros.Add("@Qtd", item.QuantPedida);
            try
            {
                ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
            }
            catch
            {}
        }
        /// <summary>
        /// Same insert and numbering as IncluirSubItens, sent through ExecutorTransacao, so
        /// IncluirMovEstoqueWithTransaction must have assigned it first.
        /// </summary>
        private void IncluirSubItensWithTransaction(int numLancto, MovEstoque item, ref int tipoMovimento,
            ref int flagMovEstoque, ref string pegaData)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();

            sql.AppendLine("Insert into MovEstoqueAux(NumLancamento, Sequencia, Empresa, CodProduto,   ");
            sql.AppendLine("      TipoMovimento, FlagMovEstoque, EmpresaEstoque, CodLote, Localizacao, ");
            sql.AppendLine("     QuantAtendida, QuantMovimentada, CodTipoEstoque, CodTipoEstoqueContra,");
            sql.AppendLine(" NumLancamentoPrinAgru, StatusTransacao, TransacaoEmpresas, DataMovimento) ");
            sql.AppendLine("  Select @NumLancto, @Sequencia, Emp.Codigo, @CodProduto, @TipoMov, @FlagMov,");
            sql.AppendLine("     Emp.EmpresaEstoque, @Lote, @Local, @Quant, @Quant, Opr.CodTipoEstoque,");
            sql.AppendLine("  Opr.CodTipoEstoqueContra, 0, 0, '', " + pegaData + " ");
            sql.AppendLine("from Empresas Emp ");
            sql.AppendLine("left join Operacoes Opr on Opr.Codigo = @CodOperacaoFiscal ");
            sql.AppendLine("Where Emp.Codigo = @Empresa");

            int sequencia = 0;
            foreach (MovEstoqueAux auxTemp in item.EstoqueAux)
            {
                sequencia++;
                parametros.Add("@NumLancto", numLancto);
                parametros.Add("@Sequencia", sequencia);
                parametros.Add("@CodProduto", item.CodProduto);
                parametros.Add("@TipoMov", tipoMovimento);
                parametros.Add("@FlagMov", flagMovEstoque);
                parametros.Add("@Lote", auxTemp.CodLote);
                parametros.Add("@Local", auxTemp.Localizacao);
                parametros.Add("@Quant", auxTemp.QuantAtendida);
                parametros.Add("@CodOperacaoFiscal", ConfiguracaoGeral.ConfigPedido.CodOperacaoFiscal);
                parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                // The executor's result is not checked; an exception propagates to the caller's
                // catch.
                ExecutorTransacao.ExecuteTransactionWithoutOpenConnection(sql.ToString(), parametros);
                parametros.Clear();
            }
        }
        /// <summary>
        /// Same promotional sold-quantity update as UpdateListaPreco, sent through
        /// ExecutorTransacao; errors are swallowed, so a failed update does not stop the order.
        /// </summary>
        private void UpdateListaPrecoWithTransaction(MovEstoque item)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            sql.AppendLine("declare @EmpresaLista int ");
            sql.AppendLine("");
            sql.AppendLine("Select @EmpresaLista = EmpresaListaPreco ");
            sql.AppendLine("  from Empresas ");
            sql.AppendLine("Where Codigo = @Empresa");
            sql.AppendLine("");
            sql.AppendLine("Update ItemListaPreco");
            sql.AppendLine("   Set QuantVendida = QuantVendida + @Qtd");
            sql.AppendLine("     , StatusTransacao = 1 ");
            sql.AppendLine("where CodProduto = @Produto");
            sql.AppendLine("  and CodLista = @Lista");
            sql.AppendLine("  and Empresa = @EmpresaLista");
            sql.AppendLine("  and FlagPromocao = 1");
            parametros.Add("@Produto", item.CodProduto);
            parametros.Add("@Lista", item.CodListaPreco);
            parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
            parametros.Add("@Qtd", item.QuantPedida);
            try
            {
                ExecutorTransacao.ExecuteTransactionWithoutOpenConnection(sql.ToString(), parametros);
            }
            catch
            { }
        }
    }
}
