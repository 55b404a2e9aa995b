/*
 * Reads and writes order data for an e-commerce integration on either a Firebird or a SQL Server
 * database, building every SQL text at run time. ConfigBanco.TipoServidor picks the dialect
 * pieces: Coalesce versus IsNull, with(nolock) hints, catalog queries and procedure-call syntax.
 * Pending orders are read from SincPedidos joined to Pedidos and related tables, mapped to
 * PedidoDTO, and then marked back through the update methods. Order creation runs SetTipoPedido,
 * takes the next CodPedido from GetProximaSequencia, inserts into Pedidos and then ObsPedidos,
 * either as separate calls or inside one transaction shared with RepositorioMovEstoque. Product,
 * lot and kit lookups support stock movement, and GerarEmbalagens sums an order's MovEstoque rows
 * into one EmbalagemPedido row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio.Dto;

namespace TrayIntegracao.Repositorio.Repositorios
{
    /// <summary>
    /// Statements run through ExecutorSql with a dictionary of parameters whose keys must be the
    /// same @ names that appear in the SQL text; a name used in the text needs a key, and the key
    /// set must change whenever the text does.
    /// </summary>
    public class RepositorioPedido: RepositorioBase
    {
        /// <summary>
        /// Kept so each method can choose the Firebird or SQL Server form of its SQL through
        /// TipoServidor.
        /// </summary>
        private readonly Banco ConfigBanco;
        /// <summary>
        /// Only the two-argument constructor creates this; IncluirPedidoComTransacao uses it to
        /// write stock movement for orders with items, so that path needs an instance built with a
        /// ConfiguracaoGeral.
        /// </summary>
        private readonly RepositorioMovEstoque repMovEstoque;

        /// <summary>
        /// With debug enabled, makes sure a Log folder exists under the application base directory,
        /// because ObterItemPedidoDto writes SQL files there and File.WriteAllText does not create
        /// missing folders.
        /// </summary>
        public RepositorioPedido(Banco config) : base(config)
        {
            ConfigBanco = config;

            if (ConfigDebug.Fl_Debug)
            {
                string pasta = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

                if (!System.IO.Directory.Exists(pasta))
                    System.IO.Directory.CreateDirectory(pasta);
            }
        }

        /// <summary>
        /// Hands a database manager from FabricaDataBaseManager to the base class and builds the
        /// stock-movement repository from the same settings, so both work on the same database
        /// configuration. This constructor does not create the Log folder.
        /// </summary>
        public RepositorioPedido(Banco config, ConfiguracaoGeral configGeral) : base(config, configGeral, Repositorio.ExecutorSql.FabricaDataBaseManager.NovoDataBaseManager(config))
        {
            ConfigBanco = config;
            repMovEstoque = new RepositorioMovEstoque(config, configGeral);
        }

        /// <summary>
        /// Returns the orders that SincPedidos still flags with FlagAtualizado = 0 for this
        /// platform and whose DataMovimento is on or after the configured start date, sorted by
        /// CodPedido. When no row matches, it returns null rather than an empty list. Errors are
        /// rethrown as ApplicationException with a prefix and the original message.
        /// </summary>
        public List<PedidoDTO> ObterPedidosPendentesAtualizacao()
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                Dictionary<String, Object> parametros = new Dictionary<string, Object>();

                // Null replacement is spelled Coalesce on Firebird and IsNull on SQL Server; in
                // both, the second argument is returned when the first is null.
                string funcSubString = ConfigBanco.TipoServidor == TipoBanco.Firebird ? "rs_SubString" : "SubString";
                string funcIsNull = ConfigBanco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";

                sql.AppendLine("Select P.TipoPedido, P.CodPedido, P.DataMovimento, P.CodStatusPed,");
                sql.AppendLine("       P.CodEntidade, P.CodOperacao, P.TipoControle, P.CodControle,");
                sql.AppendLine("       P.StatusTransacao, P.StatusNota, P.DataFaturamento, P.Empresa,");
                // These defaults fill left-join gaps: an order without a fiscal note gets
                // NumeroNota 0, one without a StatusPedido row gets 'A ENVIAR', and one without an
                // IntegracaoPedido row for this platform gets an empty IdPedidoTray.
                sql.AppendLine("      "+funcIsNull+"(NF.NumDocumento, 0) as NumeroNota,");
                sql.AppendLine("      "+funcIsNull+"(SP.Descricao, 'A ENVIAR') as DescricaoStatus,");
                sql.AppendLine("      " + funcIsNull + "(PP.NumeroPedidoOrigem, '') as IdPedidoTray, Sinc.DataCriacao,");
                sql.AppendLine("       P.NumRastreio ");

                // Both branches hold the same joins; the SQL Server one only adds with(nolock),
                // which reads without waiting on locks and can see uncommitted rows. A change to a
                // join must be made in both branches.
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from SincPedidos Sinc ");
                    sql.AppendLine("left join Pedidos P on P.CodPedido = Sinc.CodPedido");
                    sql.AppendLine("                   and P.Empresa = Sinc.Empresa ");
                    sql.AppendLine("left join StatusPedido SP on SP.CodStatusPed = P.CodStatusPed ");
                    sql.AppendLine("left join NotasFiscais NF on NF.TipoControle = P.TipoControle ");
                    sql.AppendLine("                           and NF.CodControle = P.CodControle ");
                    sql.AppendLine("                           and NF.Empresa = P.Empresa ");
                    sql.AppendLine("left join IntegracaoPedido PP on PP.CodPedidoGerado = P.CodPedido");
                    sql.AppendLine("                             and PP.CodPlataforma = @CodPlataforma ");
                }
                else
                {
                    sql.AppendLine("from SincPedidos Sinc with(nolock) ");
                    sql.AppendLine("left join Pedidos P with(nolock) on P.CodPedido = Sinc.CodPedido");
                    sql.AppendLine("                                and P.Empresa = Sinc.Empresa ");
                    sql.AppendLine("left join StatusPedido SP with(nolock) on SP.CodStatusPed = P.CodStatusPed ");
                    sql.AppendLine("left join NotasFiscais NF with(nolock) on NF.TipoControle = P.TipoControle ");
                    sql.AppendLine("                                      and NF.CodControle = P.CodControle ");
                    sql.AppendLine("                                      and NF.Empresa = P.Empresa ");
                    sql.AppendLine("left join IntegracaoPedido PP with(nolock) on PP.CodPedidoGerado = P.CodPedido");
                    sql.AppendLine("                                          and PP.CodPlataforma = @CodPlataforma ");
                }

                // A SincPedidos row whose order is not found leaves P.DataMovimento null, which
                // fails this comparison, so the left join to Pedidos behaves like an inner join
                // here.
                sql.AppendLine("where P.DataMovimento >= @DataMov");
                sql.AppendLine("  and Sinc.CodPlataforma = @CodPlataforma");
                sql.AppendLine("  and Sinc.FlagAtualizado = 0");

                sql.AppendLine("order by P.CodPedido");

                // DataInicial from the order configuration limits how far back pending rows are
                // read; @CodPlataforma serves both the IntegracaoPedido join and the SincPedidos
                // filter.
                parametros.Add("@DataMov", ConfiguracaoGeral.ConfigPedido.DataInicial);
                parametros.Add("@CodPlataforma", Configuracoes.CodPlataforma);

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return ObterListaPedidos(dt);
                }

                // Callers must read null as nothing pending.
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter Pedidos pendentes de sincronização: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies the SET clause from ComandoSetarStatusTransacao to one StatusPedidoLog row,
        /// chosen by order, company and sequence. Returns true when at least one row changed and
        /// false when no row matched.
        /// </summary>
        public bool AtualizarStatusLogPedidoTray(int codPedido, int sequencia, int empresa)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();

            try
            {
                sql.AppendLine("Update StatusPedidoLog ");
                // The returned text sits between the table name and the WHERE clause, so it must
                // be a complete SET clause that needs no parameters beyond the three added below.
                sql.AppendLine(ComandoSetarStatusTransacao(string.Empty));
                sql.AppendLine("where CodPedido = @CodPedido ");
                sql.AppendLine("  and Empresa = @Empresa ");
                sql.AppendLine("  and Sequencia = @Sequencia ");

                parametros.Add("@CodPedido", codPedido);
                parametros.Add("@Empresa", empresa);
                parametros.Add("@Sequencia", sequencia);

                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao atualizar StatusLogPedido Tray: " + ex.Message);
            }
        }

        /// <summary>
        /// CodPedido and Empresa filter this update, so only that company's order is affected.
        /// </summary>
        public bool AtualizarStatusTransacao(PedidoDTO _pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, Object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Update Pedidos");
                sql.AppendLine(ComandoSetarStatusTransacao(string.Empty));

                sql.AppendLine(" Where CodPedido = @CodPedido");
                sql.AppendLine("   and Empresa = @Empresa");

                parametros.Add("@CodPedido", _pedido.CodPedido);
                parametros.Add("@Empresa", _pedido.Empresa);

                // False means no Pedidos row matched that code and company.
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao atualizar StatusTransacao do Pedido: " + ex.Message);
            }
        }

        /// <summary>
        /// Marks this platform's SincPedidos rows for the order as processed. The DataCriacao bound
        /// is the value read by ObterPedidosPendentesAtualizacao, so a sync row created after that
        /// read keeps FlagAtualizado 0 and is returned on the next pass. Example: read at 10:00, a
        /// new row at 10:05 stays pending. When the read found DataCriacao null, MontarPedido put
        /// DateTime.Now there, which widens the bound to every row up to that moment.
        /// </summary>
        public bool AtualizarSincPedidos(PedidoDTO _pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, Object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Update SincPedidos Set FlagAtualizado = 1 ");
                sql.AppendLine("where CodPedido = @CodPed ");
                sql.AppendLine("  and Empresa = @Empresa");
                sql.AppendLine("  and CodPlataforma = @CodPlataforma");
                sql.AppendLine("  and DataCriacao <= @Data"); //Se for atualizado, apenas os pedidos atuais

                parametros.Add("@CodPed", _pedido.CodPedido);
                parametros.Add("@Empresa", _pedido.Empresa);
                parametros.Add("@CodPlataforma", Configuracoes.CodPlataforma);
                parametros.Add("@Data", _pedido.DataCriacao); 
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao atualizar SincPedido: " + ex.Message);
            }
        }

        /// <summary>
        /// Stores the tracking code only when the order has none yet; a non-empty NumRastreio is
        /// kept and the method returns false. codRastreio must not be null because Trim is called
        /// on it, and any failure surfaces as ApplicationException naming the order code.
        /// </summary>
        public bool AtualizarCodigoRastreio(string codRastreio, int empresa, int codPedido)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                Dictionary<string, Object> parametros = new Dictionary<string, object>();
                sql.AppendLine("Update Pedidos Set NumRastreio = @CodRastreio");
                sql.AppendLine(" where CodPedido = @CodPedido");
                sql.AppendLine("   and Empresa = @Empresa");
                // An empty string counts as no code, just like null, so a blank NumRastreio can be
                // filled later.
                sql.AppendLine("   and (NumRastreio is null or NumRastreio = '')");
                parametros.Add("@CodRastreio", codRastreio.Trim());
                parametros.Add("@CodPedido", codPedido);
                parametros.Add("@Empresa", empresa);
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format("Erro ao atualizar Codigo Rastreio do Pedido: {0}: {1}", codPedido, ex.Message));
            }
        }

        /// <summary>
        /// Creates an order without a transaction: sets its type, assigns the next CodPedido,
        /// inserts the Pedidos row and then the observations. Returns the new code, or 0 when the
        /// insert changed no row. pedido.CodPedido is overwritten before the insert is attempted.
        /// </summary>
        public int IncluirPedido(PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();

            try
            {
                // Must run first: it fixes the TipoPedido that the parameter below reads, and it
                // iterates ListaItens with one Produtos query per item.
                SetTipoPedido(pedido);

                // The sequence is asked for ConfiguracaoGeral.Empresa.Codigo, whereas the row is
                // written under pedido.Empresa.
                pedido.CodPedido = GetProximaSequencia("Pedidos", ConfiguracaoGeral.Empresa.Codigo, true);

                // With a carrier code, the batch first declares variables and loads the carrier's
                // name, address, phone, area code, city and state from Entidades and Cidades, so
                // the insert below copies those values into the order. If no entity has that code,
                // the variables stay null and null goes into those columns.
                if (!string.IsNullOrEmpty(pedido.CodTransp))
                {
                    sql.AppendLine(" Declare @NomeTransp varchar(50) ");
                    sql.AppendLine(" Declare @EndTransp varchar(50) ");
                    sql.AppendLine(" Declare @DDDTransp varchar(4) ");
                    sql.AppendLine(" Declare @FoneTransp varchar(15) ");
                    sql.AppendLine(" declare @CidTransp varchar(50) ");
                    sql.AppendLine(" Declare @UFTransp varchar(2) ");

                    sql.AppendLine(" Select @NomeTransp = e.RazaoSocial, ");
                    sql.AppendLine("         @EndTransp = e.Endereco, ");
                    sql.AppendLine("         @DDDTransp = c.DDD, ");
                    sql.AppendLine("        @FoneTransp = e.Telefone1, ");
                    sql.AppendLine("         @CidTransp = c.Nome, ");
                    sql.AppendLine("          @UFTransp = c.CodEstado ");
                    sql.AppendLine(" from Entidades e ");
                    sql.AppendLine(" left join Cidades c on c.Codigo = e.CodCidade ");
                    sql.AppendLine(" where e.Codigo = @CodTransp ");
                }

                // Column and value lists are each assembled in the same three parts; the optional
                // carrier part must stay in the same position in both lists, or values land in the
                // wrong columns.
                sql.AppendLine("Insert into Pedidos(Empresa, CodPedido, TipoPedido, DataMovimento, CodEntidade, CodBanco, ");
                sql.AppendLine("                    CodOperacao, CodCondPagto, CodVendInterno, CodStatusPed, TipoModFrete,");
                sql.AppendLine("  NumPedidoCliente, ValorFrete, CodVendExterno, CodDepartamento, ValorDesconto,");
                sql.AppendLine(" FlagBloMargem, IndDestinoOperacao, IndPresenca");

                if (!string.IsNullOrEmpty(pedido.CodTransp)) sql.AppendLine(", CodTransp, NomeTransp, EnderecoTransp, DDDTransp, TelefoneTransp, CidadeTransp, EstadoTransp");

                sql.AppendLine(", EnderecoEntrega, NumeroEntrega, ComplementoEntrega, BairroEntrega, CepEntrega, CodCidadeEntrega");
                sql.AppendLine(", ValorComplementar)");

                sql.AppendLine("   values(@Empresa, @CodPedido, @TipoPedido, @DataMovimento, @CodEntidade, @CodBanco, @CodOperacao,");
                sql.AppendLine(" @CodCondPagto, @CodVenInt, @CodStatusPed, @TipoFrete, @NumPedCli, @Frete, @VendExt, @Depto, @VlrDesc,");
                sql.AppendLine(" @FlagBloMargem, @IndDestinoOperacao, @IndPresenca");
                if (!string.IsNullOrEmpty(pedido.CodTransp)) sql.AppendLine(", @CodTransp, @NomeTransp, @EndTransp, @DDDTransp, @FoneTransp, @CidTransp, @UFTransp ");
                sql.AppendLine(", @EndEntrega, @NumEntrega, @ComplEntrega, @BaiEntrega, @CepEntrega, @CidEntrega, @ValorComplementar)");

                parametros.Add("@Empresa", pedido.Empresa);
                parametros.Add("@CodPedido", pedido.CodPedido);
                parametros.Add("@TipoPedido", (int)(pedido.TipoPedido.Value));
                // DataMovimento is sent as yyyy-MM-dd text, so the time of day is dropped and the
                // database converts the text to a date.
                parametros.Add("@DataMovimento", pedido.DataMovimento.ToString("yyyy-MM-dd"));
                parametros.Add("@CodEntidade", pedido.CodEntidade);
                parametros.Add("@CodBanco", pedido.CodBanco);
                parametros.Add("@CodOperacao", pedido.CodOperacao);
                parametros.Add("@CodCondPagto", pedido.CodCondPagto);
                parametros.Add("@CodVenInt", pedido.CodVendedorInterno);
                parametros.Add("@VendExt", pedido.CodVendedorExterno);
                parametros.Add("@CodStatusPed", pedido.CodStatusPed);
                parametros.Add("@TipoFrete", pedido.TipoModFrete);
                parametros.Add("@NumPedCli", pedido.NumPedidoCliente);
                parametros.Add("@Frete", pedido.ValorFrete);
                parametros.Add("@Depto", pedido.CodDepartamento);
                parametros.Add("@VlrDesc", pedido.ValorDesconto);
                parametros.Add("@FlagBloMargem", pedido.FlagBloMargem);
                parametros.Add("@IndDestinoOperacao", pedido.IndDestinoOperacao);
                parametros.Add("@IndPresenca", pedido.IndPresenca);
                parametros.Add("@EndEntrega", pedido.EnderecoEntrega);
                parametros.Add("@NumEntrega", pedido.NumeroEntrega);
                parametros.Add("@ComplEntrega", pedido.ComplementoEntrega);
                parametros.Add("@BaiEntrega", pedido.BairroEntrega);
                parametros.Add("@CepEntrega", pedido.CepEntrega);
                parametros.Add("@CidEntrega", pedido.CodCidadeEntrega);
                parametros.Add("@ValorComplementar", pedido.ValorComplementar);
                // Only @CodTransp is a parameter for the carrier; @NomeTransp and the other
                // carrier names are the batch variables declared above.
                if (!string.IsNullOrEmpty(pedido.CodTransp)) parametros.Add("@CodTransp", pedido.CodTransp);

                if (ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0)
                {
                    // Observations go in only after the order row exists and only when there is
                    // free text or a non-empty list. Without a transaction, an error there leaves
                    // the order row already inserted.
                    if (!string.IsNullOrEmpty(pedido.Observacoes) || (pedido.ListaObservacoes != null && pedido.ListaObservacoes.Count > 0)) IncluirObservacoes(pedido);
                    return pedido.CodPedido;
                }
                return 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao incluir Pedido IXVINIA: " + ex.Message);
            }
        }

        /// <summary>
        /// Transactional form of IncluirPedido: the order row, its observations and, through
        /// repMovEstoque, its stock movements all run on one connection and transaction opened
        /// here. Only the result of the Pedidos insert decides between commit and rollback;
        /// observation results are not checked, though an exception from any step rolls back.
        /// Returns the new CodPedido, or 0 after a rollback.
        /// </summary>
        public int IncluirPedidoComTransacao(PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros;

            try
            {
                // Type selection and the sequence lookup run before the transaction is opened, so
                // they are outside it.
                SetTipoPedido(pedido);

                pedido.CodPedido = GetProximaSequencia("Pedidos", ConfiguracaoGeral.Empresa.Codigo, true);

                // MontarComandoSql and SetParameters give the same text and dictionary that
                // IncluirPedido builds inline, so a column change has to be made in both places.
                sql.AppendLine(MontarComandoSql(pedido));
                parametros = SetParameters(pedido);

                //Comando no BD
                ExecutorSql.OpenConnectionWithTransaction();

                // Runs on the connection and transaction opened just before; every later statement
                // in this method uses that same pair until CloseConnectionWithTransaction ends it.
                bool resultado = ExecutorSql.ExecuteTransactionWithoutOpenConnection(sql.ToString(), parametros);

                if (resultado)
                {
                    //Incluir Observações
                    if (!string.IsNullOrEmpty(pedido.Observacoes) || (pedido.ListaObservacoes != null && pedido.ListaObservacoes.Count > 0))
                    {
                        // A new builder and the cleared dictionary from SetParameters are reused
                        // for the ObsPedidos inserts.
                        sql = new StringBuilder();

                        sql.AppendLine("Insert into ObsPedidos(Empresa, CodPedido, Sequencia,");
                        sql.AppendLine("      Observacao, FlagImpPedido, FlagImpNota, Origem)");
                        sql.AppendLine("       values(@Empresa, @CodPedido, @Sequencia, @Obs,");
                        sql.AppendLine("            @FlagImpPedido, @FlagImpNota, @Origem)");

                        parametros.Clear();

                        parametros.Add("@Empresa", pedido.Empresa);
                        parametros.Add("@CodPedido", pedido.CodPedido);

                        if (pedido.ListaObservacoes != null && pedido.ListaObservacoes.Count > 0)
                        {
                            foreach (ObsPedidos obs in pedido.ListaObservacoes)
                            {
                                // One dictionary serves every list entry: the first pass adds each
                                // key and later passes overwrite it, so each insert sees only the
                                // current entry's values. Texts are trimmed here, so an entry with
                                // null Observacoes throws and the whole transaction rolls back.
                                if (!parametros.ContainsKey("@Sequencia")) parametros.Add("@Sequencia", obs.Sequencia); else parametros["@Sequencia"] = obs.Sequencia;
                                if (!parametros.ContainsKey("@Obs")) parametros.Add("@Obs", obs.Observacoes.Trim()); else parametros["@Obs"] = obs.Observacoes.Trim();
                                if (!parametros.ContainsKey("@FlagImpPedido")) parametros.Add("@FlagImpPedido", obs.FlagImpPedido); else parametros["@FlagImpPedido"] = obs.FlagImpPedido;
                                if (!parametros.ContainsKey("@FlagImpNota")) parametros.Add("@FlagImpNota", obs.FlagImpNota); else parametros["@FlagImpNota"] = obs.FlagImpNota;
                                if (!parametros.ContainsKey("@Origem")) parametros.Add("@Origem", obs.Origem); else parametros["@Origem"] = obs.Origem;

                                ExecutorSql.ExecuteTransactionWithoutOpenConnection(sql.ToString(), parametros);
                            }
                        }
                        else
                        {
                            // Without a list, the free text becomes a single row with sequence 1.
                            // When a list is present it takes priority and the free text is not
                            // written.
                            parametros.Add("@Sequencia", 1);
                            parametros.Add("@Obs", pedido.Observacoes);
                            parametros.Add("@FlagImpPedido", 1); //1-Sim, 0-Não
                            parametros.Add("@FlagImpNota", 0); //1-Sim, 0-Não
                            parametros.Add("@Origem", 0); // 0-Default

                            ExecutorSql.ExecuteTransactionWithoutOpenConnection(sql.ToString(), parametros);
                        }
                    }

                    // Stock movement is written only when the order has items, and it uses the
                    // same ExecutorSql so it joins the open transaction.
                    if (pedido.ListaItens != null && pedido.ListaItens.Count > 0) repMovEstoque.IncluirMovEstoqueWithTransaction(pedido, ExecutorSql);
                }

                // Same flag as above: the Pedidos insert alone decides whether the transaction
                // commits.
                if (resultado)
                {
                    ExecutorSql.CloseConnectionWithTransaction(true);

                    return pedido.CodPedido;
                }

                ExecutorSql.CloseConnectionWithTransaction(false);

                return 0;
            }
            catch (Exception ex)
            {
                // Any exception, including one from repMovEstoque, rolls the transaction back; the
                // exception is rethrown as is instead of being wrapped in ApplicationException as
                // elsewhere in this class.
                ExecutorSql.CloseConnectionWithTransaction(false);
                throw ex;
            }
        }

        /// <summary>
        /// Appends a status-log row whose Sequencia is one past the highest for that order and
        /// company. StatusTransacao is fixed at 1; Identificador, CodColaborador and CodUsuario are
        /// fixed at 0. DataHoraInicio takes the order's DataMovimento, not the current time.
        /// </summary>
        public bool IncluirStatusPedidoLog(PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            string func = Banco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";

            try
            {
                sql.AppendLine("Insert into StatusPedidoLog(CodPedido, Empresa, CodStatus, ");
                sql.AppendLine("           DataHoraInicio, StatusTransacao, Identificador, ");
                sql.AppendLine("         CodColaborador, CodUsuario, ValorFrete, Sequencia)");
                sql.AppendLine("   values(@CodPedido, @Empresa, @CodStatus, @DataInicio, 1,");
                // Max over no rows is null, and the null replacement turns it into 0, so the first
                // log row of an order gets 1. Existing sequences 1, 2 and 3 give 4.
                sql.AppendLine("   0, 0, 0, @ValorFrete, (Select "+func+"(Max(Sequencia), 0) + 1 ");
                sql.AppendLine("                       from StatusPedidoLog ");
                sql.AppendLine("                      where CodPedido = @CodPedido ");
                sql.AppendLine("                        and Empresa = @Empresa))");

                parametros.Add("@CodPedido", pedido.CodPedido);
                parametros.Add("@Empresa", pedido.Empresa);
                parametros.Add("@CodStatus", pedido.CodStatusPed);
                parametros.Add("@DataInicio", pedido.DataMovimento);
                parametros.Add("@ValorFrete", pedido.ValorFrete);

                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao incluir Status Pedido LOG IXVINIA: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the database procedure that totals the order, but only after a catalog lookup finds
        /// it. When the procedure is absent the method returns without doing anything, so databases
        /// without it are accepted.
        /// </summary>
        public void TotalizarPedido(PedidoIxvinia pedido)
        {
            try
            {
                string sql = string.Empty;
                // Firebird keeps procedure names in RDB$PROCEDURES, compared here in upper case;
                // SQL Server is checked in sys.objects for type 'P' under the dbo schema.
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                    sql = "Select 1 from RDB$PROCEDURES where UPPER(RDB$PROCEDURE_NAME) = UPPER('STOREDTOTALIZAPEDIDO')";
                else
                    sql = "SELECT * FROM sys.objects WHERE type = 'P' AND OBJECT_ID = OBJECT_ID('dbo.StoredTotalizaPedido')";

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                    return;

                // Arguments are positional: company first, then order code, in both dialects.
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                    sql = "execute procedure STOREDTOTALIZAPEDIDO @Empresa, @CodPedido";
                else
                    sql = "exec StoredTotalizaPedido @Empresa, @CodPedido";

                Dictionary<string, object> parametros = new Dictionary<string, object>
                {
                    {"@Empresa", pedido.Empresa},
                    {"@CodPedido", pedido.CodPedido}
                };

                ExecutorSql.ExecuteNonQuery(sql, parametros);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao totalizar pedido: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Replaces the order's ValorDesconto and then calls TotalizarPedido so the totals follow
        /// the new discount. If the update throws, the totalling step does not run.
        /// </summary>
        public void AtualizarValorDesconto(decimal valorDesconto, PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, Object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Update Pedidos Set ValorDesconto = @ValorDesc ");
                sql.AppendLine("Where CodPedido = @CodPedido and Empresa = @Empresa");

                parametros.Add("@ValorDesc", valorDesconto);
                parametros.Add("@CodPedido", pedido.CodPedido);
                parametros.Add("@Empresa", pedido.Empresa);
                ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);

                TotalizarPedido(pedido);
            }
            catch (Exception ex)
            {
                string mensagem = ex.Message;
            }
        }

        /// <summary>
        /// Passes the IntegracaoPedido registry id together with the generated order's company and
        /// code to the procedure Cli_IntegracaoPedidoEcommerce, but only when the catalog shows
        /// that it exists. Otherwise the method returns without any change.
        /// </summary>
        public void AjustarPedido(PedidoIxvinia pedido, IntegracaoPedido integracaoPedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, Object> parametros = new Dictionary<string, Object>();

            try
            {
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                    sql.AppendLine("Select 1 from RDB$PROCEDURES where UPPER(RDB$PROCEDURE_NAME) = UPPER('CLI_INTEGRACAOPEDIDOECOMMERCE')");
                else
                    sql.AppendLine("SELECT * FROM sys.objects WHERE type = 'P' AND OBJECT_ID = OBJECT_ID('dbo.Cli_IntegracaoPedidoEcommerce')");

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString());
                if (dt == null || dt.Rows.Count == 0)
                    return;

                // The builder still holds the catalog query, so it must be emptied before the call
                // text is added.
                sql.Clear();

                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                    sql.AppendLine("execute procedure CLI_INTEGRACAOPEDIDOECOMMERCE @IdRegistro, @EmpresaPedidoGerado, @CodPedidoGerado");
                else
                    sql.AppendLine("exec Cli_IntegracaoPedidoEcommerce @IdRegistro, @EmpresaPedidoGerado, @CodPedidoGerado");

                parametros.Add("@IdRegistro", integracaoPedido.IdRegistro);
                parametros.Add("@EmpresaPedidoGerado", pedido.Empresa);
                parametros.Add("@CodPedidoGerado", pedido.CodPedido);

                ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao Ajustar Pedido (exec Cli_IntegracaoPedidoECommerce): " + ex.Message);
            }
        }

        /// <summary>
        /// Non-transactional version of the observation block in IncluirPedidoComTransacao: one
        /// ObsPedidos insert per list entry, or one sequence-1 row from the free text when the list
        /// is null or empty. Each list entry brings its own Sequencia, and texts are not trimmed
        /// here.
        /// </summary>
        private void IncluirObservacoes(PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();

            try
            {
                sql.AppendLine("Insert into ObsPedidos(Empresa, CodPedido, Sequencia,");
                sql.AppendLine("      Observacao, FlagImpPedido, FlagImpNota, Origem)");
                sql.AppendLine("       values(@Empresa, @CodPedido, @Sequencia, @Obs,");
                sql.AppendLine("            @FlagImpPedido, @FlagImpNota, @Origem)");
                parametros.Add("@Empresa", pedido.Empresa);
                parametros.Add("@CodPedido", pedido.CodPedido);

                if (pedido.ListaObservacoes != null && pedido.ListaObservacoes.Count > 0)
                {
                    foreach(var obs in pedido.ListaObservacoes)
                    {
                        // The dictionary is shared across entries: keys are added on the first
                        // pass and overwritten on later ones, so each insert carries only the
                        // current entry's values.
                        if (!parametros.ContainsKey("@Sequencia")) parametros.Add("@Sequencia", obs.Sequencia); else parametros["@Sequencia"] = obs.Sequencia;
                        if (!parametros.ContainsKey("@Obs")) parametros.Add("@Obs", obs.Observacoes); else parametros["@Obs"] = obs.Observacoes;
                        if (!parametros.ContainsKey("@FlagImpPedido")) parametros.Add("@FlagImpPedido", obs.FlagImpPedido); else parametros["@FlagImpPedido"] = obs.FlagImpPedido;
                        if (!parametros.ContainsKey("@FlagImpNota")) parametros.Add("@FlagImpNota", obs.FlagImpNota); else parametros["@FlagImpNota"] = obs.FlagImpNota;
                        if (!parametros.ContainsKey("@Origem")) parametros.Add("@Origem", obs.Origem); else parametros["@Origem"] = obs.Origem;

                        ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(pedido.Observacoes))
                    {
                        parametros.Add("@Sequencia", 1);
                        parametros.Add("@Obs", pedido.Observacoes);
                        parametros.Add("@FlagImpPedido", 1); //1-Sim, 0-Não
                        parametros.Add("@FlagImpNota", 0); //1-Sim, 0-Não
                        parametros.Add("@Origem", 0); // 0-Default

                        ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps every row through MontarPedido in table order, which
        /// ObterPedidosPendentesAtualizacao sorts by CodPedido.
        /// </summary>
        private List<PedidoDTO> ObterListaPedidos(DataTable table)
        {
            List<PedidoDTO> _lista = new List<PedidoDTO>();
            foreach (DataRow dr in table.Rows)
            {
                _lista.Add(MontarPedido(dr));
            }

            return _lista;
        }

        /// <summary>
        /// Loads price, cost, IPI, lot and conversion data for a product by its code. When codigo
        /// is not numeric, TryParse leaves codPro at 0 and product 0 is looked up. Several
        /// price-list rows can match; sorting FlagPromocao descending puts a qualifying promotion
        /// ahead of the principal list, and only the first row is used. Returns null when the
        /// product is not found.
        /// </summary>
        public ItemPedidoDto ObterItemPedidoDto(string codigo, int listaInformada)
        {
            try
            {
                int.TryParse(codigo, out int codPro);
                StringBuilder sql = MontarSelectItemPedidoDto(listaInformada, false);

                // codPro is an int, so the interpolated text consists only of digits.
                sql.AppendLine($"where Prod.Codigo = {codPro}");
                sql.AppendLine($" order by ILP.FlagPromocao desc");

                // With debug on, the final SQL is written to Log\Select_Produto_<codigo>.sql,
                // replacing an earlier file for the same code; the folder is the one created by
                // the one-argument constructor.
                if (ConfigDebug.Fl_Debug)
                {
                    string arq = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\Select_Produto_" + codigo + ".sql";
                    System.IO.File.WriteAllText(arq, sql.ToString());
                }

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    return ObterDados(dt.Rows[0]);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter dados do Produto pelo código para MovEstoque: " + ex.Message);
            }
        }

        /// <summary>
        /// Same lookup, but it starts from the listing's site reference on this platform; a null
        /// idSite is sent as an empty string. Returns the first row after the promotion sort, or
        /// null when nothing matches.
        /// </summary>
        public ItemPedidoDto ObterItemPedidoDtoPorIdSite(string idSite, int listaInformada)
        {
            try
            {
                StringBuilder sql = MontarSelectItemPedidoDto(listaInformada, true);
                Dictionary<string, object> parametros = new Dictionary<string, object>();

                sql.AppendLine("where Anuncio.RefProdutoSite = @IdSite ");
                // CodPlataforma is written into the text directly, while idSite goes as a
                // parameter.
                sql.AppendLine($"  and Anuncio.CodPlataforma = {Configuracoes.CodPlataforma}");
                sql.AppendLine($" order by ILP.FlagPromocao desc");

                parametros.Add("@IdSite", idSite ?? string.Empty);

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return ObterDados(dt.Rows[0]);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter dados do Produto pelo íd site para MovEstoque: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the shared SELECT, FROM and JOIN part of the product lookup and returns the
        /// builder unfinished, without WHERE or ORDER BY, for the two callers to complete.
        /// ehAnuncio chooses the driving table: ProdutosAnuncio when searching by site reference,
        /// Produtos otherwise, with the listing join then limited to this platform.
        /// </summary>
        private StringBuilder MontarSelectItemPedidoDto(int listaInformada, bool ehAnuncio)
        {
            StringBuilder sql = new StringBuilder();

            var dtAgora = string.Empty;
            // dtAgora is today's date without time: current_date on Firebird, or on SQL Server
            // GetDate turned into dd/mm/yyyy text (style 103) and back, which drops the hours.
            if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                dtAgora = "current_date";
            else
                dtAgora = "Convert(datetime,(Convert(Char(10),GetDate(),103)),103)";

            sql.AppendLine("Select Prod.Codigo, Prod.FlagMostrarEstoqueComposicao as EhKit, ");
            // The price list's net cost wins when it is above zero; otherwise the supplier cost
            // from the cost view is used. Example: ValorCustoLiquido null or 0 falls back to
            // ListaCustos.ValorCustoFor.
            sql.AppendLine("      case when Coalesce(ILP.ValorCustoLiquido, 0) > 0 then ILP.ValorCustoLiquido");
            sql.AppendLine("                else ListaCustos.ValorCustoFor end ValorCustoFor, ");
            sql.AppendLine("       ListaCustos.ValorCustoMedio, ListaCustos.ValorUltimaCompra,");
            sql.AppendLine("       ListaCustos.ValorUltimaCompraReal, Coalesce(ILP.FlagIPIVenda, 0) as FlagIPIVenda,");
            // A product with no matching price-list row is still returned, reporting list 1 and
            // FlagIPIVenda 0.
            sql.AppendLine("       Coalesce(ILP.CodLista, 1) as CodListaPreco,");
            // The IPI rate is taken only when the price list charges IPI on sale and the
            // configured operation applies an IPI rate; otherwise it is 0. Example: FlagIPIVenda 1
            // with FlagAliquotaIPI 0 gives AliqIPI 0.
            sql.AppendLine("       Case when ILP.FlagIPIVenda = 1 and Op.FlagAliquotaIPI = 1 ");
            sql.AppendLine("            then Coalesce(ILP.AliqIPI, 0) else 0 end as AliqIPI, ");
            sql.AppendLine("       Prod.TipoLote, Prod.FlagValidadeLote, Prod.UnidVenda, Prod.EmbVenda");
            
            // Each Geral.ExisteCampo flag decides whether an optional ProdutosAnuncio column is
            // read; when the column is absent a constant is selected under the same alias, so
            // ObterDados can read all four columns either way.
            if (Geral.ExisteCampoUnidade)
                sql.AppendLine("       , Coalesce(Anuncio.Unidade, '') as Unidade ");
            else
                sql.AppendLine("       ,'' as Unidade ");
            
            if (Geral.ExisteCampoTipoConversao)
                sql.AppendLine("       , Coalesce(Anuncio.TipoConversao, 0) as TipoConversao ");
            else
                sql.AppendLine("       , 0 as TipoConversao ");
            
            if (Geral.ExisteCampoFatorConversao)
                sql.AppendLine("       , Coalesce(Anuncio.FatorConversao, 0) as FatorConversao ");
            else
                sql.AppendLine("       , 0 as FatorConversao ");
            
            if (Geral.ExisteCampoTipoVariacao)
                sql.AppendLine("       , Coalesce(Anuncio.TipoVariacao, 0) as TipoVariacao ");
            else
                sql.AppendLine("       , 0 as TipoVariacao ");

            if (ehAnuncio)
            {
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from ProdutosAnuncio Anuncio ");
                    sql.AppendLine("left join Produtos Prod on Prod.Codigo = Anuncio.CodProduto ");
                }
                else
                {
                    sql.AppendLine("from ProdutosAnuncio Anuncio with(nolock) ");
                    sql.AppendLine("left join Produtos Prod with(nolock) on Prod.Codigo = Anuncio.CodProduto ");
                }
            }
            else
            {
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from Produtos Prod ");
                    sql.AppendLine("left join ProdutosAnuncio Anuncio on Anuncio.CodProduto = Prod.Codigo ");
                    sql.AppendLine($"                                 and Anuncio.CodPlataforma = {Configuracoes.CodPlataforma} ");
                }
                else
                {
                    sql.AppendLine("from Produtos Prod with(nolock) ");
                    sql.AppendLine("left join ProdutosAnuncio Anuncio with(nolock) on Anuncio.CodProduto = Prod.Codigo");
                    sql.AppendLine($"                                              and Anuncio.CodPlataforma = {Configuracoes.CodPlataforma} ");
                }
            }

            // Emp is joined on the configured company code, and price and cost rows follow that
            // company's EmpresaListaPreco and EmpresaEstoque, which may be other companies than
            // the one whose code was configured.
            if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
            {
                sql.AppendLine($"left Join Empresas Emp on Emp.Codigo = {ConfiguracaoGeral.Empresa.Codigo} ");
                sql.AppendLine("left join ViewItemListaPreco ILP on ILP.Codigo = Prod.Codigo");
                sql.AppendLine("                                and ILP.Empresa = Emp.EmpresaListaPreco");
                // listaInformada 0 accepts any list; another value keeps only that list. A
                // principal row qualifies on the list test alone; a promotion row also needs an
                // unlimited quota (QuantPromocao 0) or QuantVendida below it, and a validity date
                // that is missing or after today. Example: QuantPromocao 10 with QuantVendida 10
                // is left out.
                sql.AppendLine($"              and (ILP.CodLista = {listaInformada} or {listaInformada} = 0)");
                sql.AppendLine("                                and (ILP.FlagPrincipal = 1");
                sql.AppendLine("                                 or  ((ILP.FlagPromocao = 1");
                sql.AppendLine("                   and (ILP.QuantPromocao = 0 or ILP.QuantVendida < ILP.QuantPromocao)");
                sql.AppendLine("                   and (ILP.DataValidade is Null or ILP.DataValidade > " + dtAgora + "))))");
                sql.AppendLine("left join ViewCustosProduto ListaCustos on ListaCustos.Codigo = Prod.Codigo");
                sql.AppendLine("                                       and ListaCustos.Empresa = Emp.EmpresaEstoque ");
                // The operation joined for the IPI test is the configured fiscal operation, not
                // any operation stored on an order.
                sql.AppendLine($"left join Operacoes Op on Op.Codigo = {ConfiguracaoGeral.ConfigPedido.CodOperacaoFiscal}");
            }
            else
            {
                // Same joins as the Firebird branch plus with(nolock); both branches must stay
                // identical when edited.
                sql.AppendLine($"left Join Empresas Emp with(nolock) on Emp.Codigo = {ConfiguracaoGeral.Empresa.Codigo} ");
                sql.AppendLine("left join ViewItemListaPreco ILP with(nolock) on ILP.Codigo = Prod.Codigo");
                sql.AppendLine("                                             and ILP.Empresa = Emp.EmpresaListaPreco");
                sql.AppendLine($"                          and (ILP.CodLista = {listaInformada} or {listaInformada} = 0)");
                sql.AppendLine("                                and (ILP.FlagPrincipal = 1");
                sql.AppendLine("                                 or  ((ILP.FlagPromocao = 1");
                sql.AppendLine("                   and (ILP.QuantPromocao = 0 or ILP.QuantVendida < ILP.QuantPromocao)");
                sql.AppendLine("                   and (ILP.DataValidade is Null or ILP.DataValidade > " + dtAgora + "))))");
                sql.AppendLine("left join ViewCustosProduto ListaCustos with(nolock) on ListaCustos.Codigo = Prod.Codigo");
                sql.AppendLine("                                           and ListaCustos.Empresa = Emp.EmpresaEstoque ");
                sql.AppendLine($"left join Operacoes Op with(nolock)  on Op.Codigo = {ConfiguracaoGeral.ConfigPedido.CodOperacaoFiscal}");
            }

            return sql;
        }

        /// <summary>
        /// Null columns become 0, false or empty text, except three: EmbVenda defaults to 1,
        /// TipoConversao to Multiplicador, and TipoVariacao to the enum value 0.
        /// </summary>
        private ItemPedidoDto ObterDados(DataRow row)
        {
            // Every column read here must be in the SELECT built by MontarSelectItemPedidoDto, or
            // the DataRow indexer throws because the column is missing.
            var produto = new ItemPedidoDto()
            {
                CodProduto = row["Codigo"] != DBNull.Value ? Convert.ToInt32(row["Codigo"]) : 0,
                CodListaPreco = row["CodListaPreco"] != DBNull.Value ? Convert.ToInt32(row["CodListaPreco"]) : 0,
                ValorCustoFor = row["ValorCustoFor"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoFor"]) : 0,
                ValorCustoMed = row["ValorCustoMedio"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoMedio"]) : 0,
                ValorCustoUlt = row["ValorUltimaCompra"] != DBNull.Value ? Convert.ToDecimal(row["ValorUltimaCompra"]) : 0,
                ValorCustoUltReal = row["ValorUltimaCompraReal"] != DBNull.Value ? Convert.ToDecimal(row["ValorUltimaCompraReal"]) : 0,
                AliqIPI = row["AliqIPI"] != DBNull.Value ? Convert.ToDecimal(row["AliqIPI"]) : 0,
                EhKit = row["EhKit"] != DBNull.Value ? Convert.ToBoolean(row["EhKit"]) : false,
                IpiSobreVenda = row["FlagIPIVenda"] != DBNull.Value ? Convert.ToBoolean(row["FlagIPIVenda"]) : false,
                TipoLote = row["TipoLote"] != DBNull.Value ? Convert.ToInt32(row["TipoLote"]) : 0,
                FlagValidadeLote = row["FlagValidadeLote"] != DBNull.Value ? Convert.ToBoolean(row["FlagValidadeLote"]) : false,
                UnidVenda = row["UnidVenda"] != DBNull.Value ? row["UnidVenda"].ToString() : string.Empty,
                Unidade = row["Unidade"] != DBNull.Value ? row["Unidade"].ToString() : string.Empty,
                TipoConversao = row["TipoConversao"] != DBNull.Value ? Geral.ObterTipoEnum<EnumTipoConversao>(row, "TipoConversao") : EnumTipoConversao.Multiplicador,
                FatorConversao = row["FatorConversao"] != DBNull.Value ? Convert.ToDecimal(row["FatorConversao"]) : 0,
                TipoVariacao = (EnumTipoVariacao)(row["TipoVariacao"] != DBNull.Value ? (int)Geral.ObterTipoEnum<EnumTipoVariacao>(row, "TipoVariacao") : 0),
                EmbVenda = row["EmbVenda"] != DBNull.Value ? Convert.ToDecimal(row["EmbVenda"]) : 1,
            };

            return produto;
        }

        /// <summary>
        /// Lists the lots of a product that have stock or incoming reservations in the stock
        /// company of the configured company. The lot owner is P.CodEstoque when that is non-zero,
        /// otherwise the product's own code, so products that share a CodEstoque share lots. Only
        /// lot-controlled products qualify: TipoLote 1 with validity control, or TipoLote above 1.
        /// Returns null when no lot matches.
        /// </summary>
        public List<LoteProduto> ObterLotesProduto(ItemPedidoDto produto)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            string func = Banco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";
            try
            {
                sql.AppendLine("Select L.CodLote, L.Localizacao,");
                // Available quantity is stock minus reserved, 0 when the lot is blocked for sale
                // or either value is null; a blocked lot reports its whole stock as blocked.
                // Example: stock 10, reserved 3, not blocked gives 7 available and 0 blocked.
                sql.AppendLine("       Case When L.FlagBloqVenda = 0");
                sql.AppendLine("                 Then " + func + "(L.QuantEstoque - L.QuantReservada,0)");
                sql.AppendLine("                 Else 0 End as QuantDisponivel,");
                sql.AppendLine("       L.QuantEstoque,");
                sql.AppendLine("       L.QuantReservada,");
                sql.AppendLine("       L.QuantReservadaEnt,");
                sql.AppendLine("       Case When L.FlagBloqVenda = 1 Then L.QuantEstoque Else 0 End as QuantBloqueada,");
                sql.AppendLine("       L.DataValidade,");
                sql.AppendLine("       L.Observacao,");
                sql.AppendLine("       L.QuantMinima,");
                sql.AppendLine("       Loc.Prioridade,");
                sql.AppendLine("       P.TipoLote,");
                sql.AppendLine("       P.FlagLoteUnitario,");
                sql.AppendLine("       L.FlagBloqVenda");

                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("From Produtos P");
                    sql.AppendLine("left join Empresas Emp on Emp.Codigo = @Empresa");
                    sql.AppendLine("left join Lotes L on L.CodProduto = case when P.CodEstoque = 0 then P.Codigo else P.CodEstoque end");
                    sql.AppendLine("left join Localizacao Loc on Loc.EmpresaEstoque = L.EmpresaEstoque");
                    sql.AppendLine("                            and Loc.Localizacao = L.Localizacao");
                }
                else
                {

                    sql.AppendLine("From Produtos P with(nolock) ");
                    sql.AppendLine("left join Empresas Emp with(nolock) on Emp.Codigo = @Empresa");
                    sql.AppendLine("left join Lotes L with(nolock) on L.CodProduto = case when P.CodEstoque = 0 then P.Codigo else P.CodEstoque end");
                    sql.AppendLine("left join Localizacao Loc with(nolock) on Loc.EmpresaEstoque = L.EmpresaEstoque");
                    sql.AppendLine("                                      and Loc.Localizacao = L.Localizacao");
                }

                sql.AppendLine("Where P.Codigo = @CodProduto");
                // This filter on L turns the left join to Lotes into an inner one, so a product
                // without lots in that stock company returns no row.
                sql.AppendLine("  and L.EmpresaEstoque = Emp.EmpresaEstoque");
                sql.AppendLine("  and ((L.QuantEstoque > 0) or (L.QuantReservadaEnt > 0))");
                sql.AppendLine("  and ((P.TipoLote >= 1 and P.FlagValidadeLote = 1)");
                sql.AppendLine("        or P.TipoLote > 1) ");
                // TipoLote 2 sorts by location; TipoLote 1 with validity control sorts by expiry
                // date, with the nearest first. Only one Case gives a value for a product, and
                // other lot types get no defined order.
                sql.AppendLine("Order by Case when P.TipoLote = 2 then L.Localizacao else Null End,");
                sql.AppendLine("         Case when P.TipoLote = 1 and P.FlagValidadeLote = 1 then L.DataValidade else null end");

                parametros.Add("@CodProduto", produto.CodProduto);
                parametros.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString(), parametros);

                if (dt != null && dt.Rows.Count > 0)
                {
                    return MontarLoteProduto(dt);
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter lotes do produto: " + ex.Message);
            }
        }

        /// <summary>
        /// Maps TipoPedidoGerado 0, 1 and 2 to Pedido, Cotação and Pendencia; any other value
        /// keeps Pedido. Then each item is checked. The first product with TipoLote 1 whose
        /// EstoqueAux is empty, or does not add up exactly to QuantPedida, turns the whole order
        /// into Pendencia, whatever the configured type was. ListaItens must not be null.
        /// </summary>
        public void SetTipoPedido(PedidoIxvinia pedidoIxvinia)
        {
            PedidoIxvinia.TipoPedidoEnum tipoPedido = PedidoIxvinia.TipoPedidoEnum.Pedido;

            switch (ConfiguracaoGeral.ConfigPedido.TipoPedidoGerado)
            {
                case 0:
                    tipoPedido = PedidoIxvinia.TipoPedidoEnum.Pedido;
                    break;
                case 1:
                    tipoPedido = PedidoIxvinia.TipoPedidoEnum.Cotação;
                    break;
                case 2:
                    tipoPedido = PedidoIxvinia.TipoPedidoEnum.Pendencia;
                    break;
            }

            // The configured type is set first, so an order whose items all pass the lot checks
            // keeps it.
            pedidoIxvinia.SetTipoPedido(tipoPedido);

            foreach (var item in pedidoIxvinia.ListaItens)
            {
                // One query per item, so the number of round trips grows with the item count.
                string sql = "Select TipoLote, FlagValidadeLote from Produtos Where Codigo = @Codigo";
                Dictionary<string, object> parametros = new Dictionary<string, object>()
                {
                    { "@Codigo", item.CodProduto }
                };
                DataTable dt = ExecutorSql.GetDataTable(sql, parametros);

                // Every item's CodProduto must exist in Produtos, because the first row is read
                // without checking the count. Example: QuantPedida 5 with EstoqueAux rows of 3 and
                // 1 sums to 4, so the order becomes Pendencia.
                if (Convert.ToInt32(dt.Rows[0]["TipoLote"]) == 1)
                {
                    if (item.EstoqueAux == null || item.EstoqueAux.Count == 0)
                    {
                        pedidoIxvinia.SetTipoPedido(PedidoIxvinia.TipoPedidoEnum.Pendencia);
                        break;
                    }
                    else if (item.EstoqueAux.Sum(x => x.QuantAtendida) != item.QuantPedida)
                    {
                        pedidoIxvinia.SetTipoPedido(PedidoIxvinia.TipoPedidoEnum.Pendencia);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the components of kit product codigo with their quantity and the net cost from the
        /// principal price list of the configured company's EmpresaListaPreco; missing values
        /// become 0. Returns an empty list, not null, when the kit has no components. codigo is an
        /// int, so the text built from it consists only of digits.
        /// </summary>
        public List<ProdutoComponenteDto> ObterComponentesDoKitNovo(int codigo)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("Select Comp.CodProdutoComp, ");
            sql.AppendLine("       Comp.Quantidade as QuantComposicao, ");
            sql.AppendLine("       ListaPreco.ValorCustoLiquido as ValorCustoComposicao");

            if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
            {
                sql.AppendLine("from ComposicaoProduto Comp ");
                sql.AppendLine("left join Produtos Prod on Prod.Codigo = Comp.CodProdutoComp");
                sql.AppendLine($"left join Empresas Emp on Emp.Codigo = {ConfiguracaoGeral.Empresa.Codigo} ");
                sql.AppendLine("Left join ViewItemListaPreco ListaPreco on ListaPreco.Codigo = Prod.Codigo");
                sql.AppendLine("                                          and ListaPreco.FlagPrincipal = 1");
                sql.AppendLine("                                          and ListaPreco.Empresa = Emp.EmpresaListaPreco");
            }
            else
            {
                sql.AppendLine("from ComposicaoProduto Comp with(nolock) ");
                sql.AppendLine("left join Produtos Prod with(nolock) on Prod.Codigo = Comp.CodProdutoComp");
                sql.AppendLine($"left join Empresas Emp with(nolock) on Emp.Codigo = {ConfiguracaoGeral.Empresa.Codigo} ");
                sql.AppendLine("Left join ViewItemListaPreco ListaPreco with(nolock) on ListaPreco.Codigo = Prod.Codigo");
                sql.AppendLine("                                                    and ListaPreco.FlagPrincipal = 1");
                sql.AppendLine("                                                    and ListaPreco.Empresa = Emp.EmpresaListaPreco");
            }

            sql.AppendLine($"where Comp.CodProdutoPrin = {codigo} ");

            List<ProdutoComponenteDto> listaComp = new List<ProdutoComponenteDto>();
            DataTable dt = ExecutorSql.GetDataTable(sql.ToString());

            foreach (DataRow dr in dt.Rows)
            {
                var comp = new ProdutoComponenteDto()
                {
                    CodProdutoComposicao = dr["CodProdutoComp"] != DBNull.Value ? Convert.ToInt32(dr["CodProdutoComp"]) : 0,
                    QuantComposicao = dr["QuantComposicao"] != DBNull.Value ? Convert.ToDecimal(dr["QuantComposicao"]) : 0,
                    ValorCustoComposicao = dr["ValorCustoComposicao"] != DBNull.Value ? Convert.ToDecimal(dr["ValorCustoComposicao"]) : 0
                };

                listaComp.Add(comp);
            }

            return listaComp;
        }

        /// <summary>
        /// Writes one EmbalagemPedido row with NumSequencia 1 and species 'VOLUME'. Its quantity
        /// counts the sale packages across the order's MovEstoque rows, and its weights and
        /// dimensions are quantity-weighted sums. Returns true only when that insert changes a row.
        /// Calling it twice for one order tries to add another row with NumSequencia 1.
        /// </summary>
        public bool GerarEmbalagens(PedidoIxvinia pedido, bool volumeUnico = false)
        {
            bool resultado = false;
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Select");
                // Packages per line: QuantAtendida divided by the product's EmbVenda when that is
                // positive, otherwise QuantAtendida as is. Example: 24 units with EmbVenda 12 plus
                // 5 units with EmbVenda 0 give 2 + 5 = 7.
                sql.AppendLine("       isNull(Sum( Case when  Pro.EmbVenda > 0 then  ( (MV.QuantAtendida/Pro.EmbVenda)  )");
                sql.AppendLine("                                       Else  MV.QuantAtendida end) ,0) as SomaQuantidade,");
                sql.AppendLine("       Sum(MV.QuantAtendida * Pro.PesoBruto) as SomaPesoBruto,");
                sql.AppendLine("       Sum(MV.QuantAtendida * Pro.PesoLiquido) as SomaPesoLiquido,");
                sql.AppendLine("       Sum(MV.QuantAtendida * Pro.Comprimento) as SomaComprimento,");
                sql.AppendLine("       Sum(MV.QuantAtendida * Pro.Altura) as SomaAltura,");
                sql.AppendLine("       Sum(MV.QuantAtendida * Pro.Largura) as SomaLargura,");
                // Volume multiplies each line's quantity by its three dimensions before summing,
                // and the length, height and width sums are separate totals, so Volume is not
                // their product. Example: 2 units of 1 x 2 x 3 give Volume 12, while the sums are
                // 2, 4 and 6.
                sql.AppendLine("       Sum(MV.QuantAtendida * Pro.Comprimento * Pro.Altura * Pro.Largura) as SomaVolume ");

                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from MovEstoque MV ");
                    sql.AppendLine("left join Produtos Pro on Pro.Codigo = MV.CodProduto ");
                }
                else
                {
                    sql.AppendLine("from MovEstoque MV with(nolock) ");
                    sql.AppendLine("left join Produtos Pro with(nolock) on Pro.Codigo = MV.CodProduto ");
                }

                sql.AppendLine("Where MV.Empresa = @Empresa ");
                sql.AppendLine("  and MV.CodPedido = @Pedido");
                sql.AppendLine("   and (MV.CodProduto <> (8888888))");

                parametros.Add("@Empresa", pedido.Empresa);
                parametros.Add("@Pedido", pedido.CodPedido);

                DataTable dt = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                // An aggregate without GROUP BY returns one row even for an order with no
                // movement, with null sums, so the insert still runs; those nulls become 0 below.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    //Calcular o total para a embalagem
                    decimal SomaQuantidade = dr["SomaQuantidade"] != DBNull.Value ? Convert.ToDecimal(dr["SomaQuantidade"]) : 0;
                    decimal SomaPesoBruto = dr["SomaPesoBruto"] != DBNull.Value ? Convert.ToDecimal(dr["SomaPesoBruto"]) : 0;
                    decimal SomaPesoLiquido = dr["SomaPesoLiquido"] != DBNull.Value ? Convert.ToDecimal(dr["SomaPesoLiquido"]) : 0;
                    decimal SomaComprimento = dr["SomaComprimento"] != DBNull.Value ? Convert.ToDecimal(dr["SomaComprimento"]) : 0;
                    decimal SomaAltura = dr["SomaAltura"] != DBNull.Value ? Convert.ToDecimal(dr["SomaAltura"]) : 0;
                    decimal SomaLargura = dr["SomaLargura"] != DBNull.Value ? Convert.ToDecimal(dr["SomaLargura"]) : 0;
                    decimal SomaVolume = dr["SomaVolume"] != DBNull.Value ? Convert.ToDecimal(dr["SomaVolume"]) : 0;
                    // Convert.ToInt32 rounds the decimal to the nearest integer, with halves going
                    // to the even neighbour, so a total of 0.4 counts as 0.
                    int quantidadeQuebra = Convert.ToInt32(SomaQuantidade);

                    // A rounded count of 0, or volumeUnico, stores quantity 1; otherwise the
                    // unrounded total is kept. Example: 0.3 becomes 1, while 2.6 rounds to 3, is
                    // not zero, and 2.6 is stored.
                    if (quantidadeQuebra == 0 |  volumeUnico)
                        SomaQuantidade = 1;

                    sql.Clear();
                    parametros.Clear();

                    sql.AppendLine("Insert into EmbalagemPedido(Empresa, CodPedido, NumSequencia, Quantidade, Especie,");
                    sql.AppendLine("                 Marca, Numero, PesoBruto, PesoLiquido, TipoControle, CodControle,");
                    sql.AppendLine("         StatusTransacao, TransacaoEmpresas, Comprimento, Altura, Largura, Volume)");
                    sql.AppendLine("           values(@Empresa, @Pedido, 1, @Quantidade, 'VOLUME', '', '', @PesoBruto,");
                    sql.AppendLine(" @PesoLiq, 0, 0, 0, '', @Compr, @Altura, @Largura, @Volume)");

                    parametros.Add("@Empresa", pedido.Empresa);
                    parametros.Add("@Pedido", pedido.CodPedido);
                    parametros.Add("@Quantidade", SomaQuantidade);
                    parametros.Add("@PesoBruto", SomaPesoBruto);
                    parametros.Add("@PesoLiq", SomaPesoLiquido);
                    parametros.Add("@Compr", SomaComprimento);
                    parametros.Add("@Altura", SomaAltura);
                    parametros.Add("@Largura", SomaLargura);
                    parametros.Add("@Volume", SomaVolume);

                    resultado = ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;

                }
            }
            catch (Exception ex) { string x = ex.Message; }

            return resultado;
        }

        public string MontarComandoSql(PedidoIxvinia pedido)
        {
            StringBuilder sql = new StringBuilder();

            if (!string.IsNullOrEmpty(pedido.CodTransp))
            {
                sql.AppendLine(" Declare @NomeTransp varchar(50) ");
                sql.AppendLine(" Declare @EndTransp varchar(50) ");
                sql.AppendLine(" Declare @DDDTransp varchar(4) ");
                sql.AppendLine(" Declare @FoneTransp varchar(15) ");
                sql.AppendLine(" declare @CidTransp varchar(50) ");
                sql.AppendLine(" Declare @UFTransp varchar(2) ");

                sql.AppendLine(" Select @NomeTransp = e.RazaoSocial, ");
                sql.AppendLine("         @EndTransp = e.Endereco, ");
                sql.AppendLine("         @DDDTransp = c.DDD, ");
                sql.AppendLine("        @FoneTransp = e.Telefone1, ");
                sql.AppendLine("         @CidTransp = c.Nome, ");
                sql.AppendLine("          @UFTransp = c.CodEstado ");
                sql.AppendLine(" from Entidades e ");
                sql.AppendLine(" left join Cidades c on c.Codigo = e.CodCidade ");
                sql.AppendLine(" where e.Codigo = @CodTransp ");
            }

            sql.AppendLine("Insert into Pedidos(Empresa, CodPedido, TipoPedido, DataMovimento, CodEntidade, CodBanco, ");
            sql.AppendLine("                    CodOperacao, CodCondPagto, CodVendInterno, CodStatusPed, TipoModFrete,");
            sql.AppendLine("  NumPedidoCliente, ValorFrete, CodVendExterno, CodDepartamento, ValorDesconto,");
            sql.AppendLine(" FlagBloMargem, IndDestinoOperacao, IndPresenca");

            if (!string.IsNullOrEmpty(pedido.CodTransp)) sql.AppendLine(", CodTransp, NomeTransp, EnderecoTransp, DDDTransp, TelefoneTransp, CidadeTransp, EstadoTransp");

            sql.AppendLine(", EnderecoEntrega, NumeroEntrega, ComplementoEntrega, BairroEntrega, CepEntrega, CodCidadeEntrega");
            sql.AppendLine(", ValorComplementar)");

            sql.AppendLine("   values(@Empresa, @CodPedido, @TipoPedido, @DataMovimento, @CodEntidade, @CodBanco, @CodOperacao,");
            sql.AppendLine(" @CodCondPagto, @CodVenInt, @CodStatusPed, @TipoFrete, @NumPedCli, @Frete, @VendExt, @Depto, @VlrDesc,");
            sql.AppendLine(" @FlagBloMargem, @IndDestinoOperacao, @IndPresenca");
            if (!string.IsNullOrEmpty(pedido.CodTransp)) sql.AppendLine(", @CodTransp, @NomeTransp, @EndTransp, @DDDTransp, @FoneTransp, @CidTransp, @UFTransp ");
            sql.AppendLine(", @EndEntrega, @NumEntrega, @ComplEntrega, @BaiEntrega, @CepEntrega, @CidEntrega, @ValorComplementar)");

            return sql.ToString();
        }

        /// <summary>
        /// Builds the parameters for the text from MontarComandoSql. Carrier name, address and the
        /// like are absent because the batch fills them from Entidades. Call it after
        /// SetTipoPedido, which decides the TipoPedido written. DataMovimento is sent as yyyy-MM-dd
        /// text, without the time.
        /// </summary>
        public Dictionary<string, object> SetParameters(PedidoIxvinia pedido)
        {
            Dictionary<string, object> parametros = new Dictionary<string, object>()
            {                
                {"@Empresa", pedido.Empresa },
                {"@CodPedido",pedido.CodPedido },
                {"@TipoPedido", (int)(pedido.TipoPedido.Value) },
                {"@DataMovimento", pedido.DataMovimento.ToString("yyyy-MM-dd") },
                {"@CodEntidade", pedido.CodEntidade },
                {"@CodBanco", pedido.CodBanco },
                {"@CodOperacao", pedido.CodOperacao },
                {"@CodCondPagto", pedido.CodCondPagto },
                {"@CodVenInt", pedido.CodVendedorInterno },
                {"@VendExt", pedido.CodVendedorExterno },
                {"@CodStatusPed", pedido.CodStatusPed },
                {"@TipoFrete", pedido.TipoModFrete},
                {"@NumPedCli", pedido.NumPedidoCliente },
                {"@Frete", pedido.ValorFrete },
                {"@Depto", pedido.CodDepartamento },
                {"@VlrDesc", pedido.ValorDesconto },
                {"@FlagBloMargem", pedido.FlagBloMargem },
                {"@IndDestinoOperacao", pedido.IndDestinoOperacao },
                {"@IndPresenca", pedido.IndPresenca },
                {"@EndEntrega", pedido.EnderecoEntrega },
                {"@NumEntrega", pedido.NumeroEntrega },
                {"@ComplEntrega", pedido.ComplementoEntrega },
                {"@BaiEntrega", pedido.BairroEntrega },
                {"@CepEntrega", pedido.CepEntrega },
                {"@CidEntrega", pedido.CodCidadeEntrega },
                {"@ValorComplementar", pedido.ValorComplementar }
            };

            if (!string.IsNullOrEmpty(pedido.CodTransp)) parametros.Add("@CodTransp", pedido.CodTransp);

            return parametros;
        }

        /// <summary>
        /// Turns one pending-order row into a PedidoDTO. Null DataMovimento and DataCriacao become
        /// DateTime.Now, DataFaturamento stays null, and a null Empresa falls back to the
        /// configured company. Because DataCriacao later bounds AtualizarSincPedidos, a null there
        /// ends up as the time of the read.
        /// </summary>
        private PedidoDTO MontarPedido(DataRow row)
        {
            PedidoDTO _retorno = new PedidoDTO()
            {
                TipoPedido = row["TipoPedido"] != DBNull.Value ? Convert.ToInt32(row["TipoPedido"]) : 0,
                CodPedido = row["CodPedido"] != DBNull.Value ? Convert.ToInt32(row["CodPedido"]) : 0,
                DataMovimento = row["DataMovimento"] != DBNull.Value ? Convert.ToDateTime(row["DataMovimento"]) : DateTime.Now,
                CodStatusPed = row["CodStatusPed"] != DBNull.Value ? Convert.ToInt32(row["CodStatusPed"]) : 0,
                CodEntidade = row["CodEntidade"] != DBNull.Value ? row["CodEntidade"].ToString() : string.Empty,
                CodOperacao = row["CodOperacao"] != DBNull.Value ? Convert.ToInt32(row["CodOperacao"]) : 0,
                StatusTransacao = row["StatusTransacao"] != DBNull.Value ? Convert.ToInt32(row["StatusTransacao"]) : 0,
                DescricaoStatus = row["DescricaoStatus"] != DBNull.Value ? row["DescricaoStatus"].ToString() : string.Empty,
                DataFaturamento = row["DataFaturamento"] != DBNull.Value ? Convert.ToDateTime(row["DataFaturamento"]) : (DateTime?)null,
                StatusNota = row["StatusNota"] != DBNull.Value ? Convert.ToInt32(row["StatusNota"]) : 0,
                TipoControle = row["TipoControle"] != DBNull.Value ? Convert.ToInt32(row["TipoControle"]) : 0,
                CodControle = row["CodControle"] != DBNull.Value ? Convert.ToInt32(row["CodControle"]) : 0,
                NumeroNota = row["NumeroNota"] != DBNull.Value ? Convert.ToInt32(row["NumeroNota"]) : 0,
                IdPedidoTray = row["IdPedidoTray"] != DBNull.Value ? row["IdPedidoTray"].ToString() : string.Empty,
                DataCriacao = row["DataCriacao"] != DBNull.Value ? Convert.ToDateTime(row["DataCriacao"]) : DateTime.Now,
                Empresa = row["Empresa"] != DBNull.Value ? Convert.ToInt32(row["Empresa"]) : ConfiguracaoGeral.Empresa.Codigo,
                NumRastreio = row["NumRastreio"] != DBNull.Value ? row["NumRastreio"].ToString() : string.Empty
            };

            return _retorno;
        }

        /// <summary>
        /// Maps each lot row in query order, so the location or expiry sorting from
        /// ObterLotesProduto is kept; the QuantReservadaEnt column fills QuantReservadoEnt. Being
        /// internal and static, it can be called from this assembly without an instance.
        /// </summary>
        internal static List<LoteProduto> MontarLoteProduto(DataTable table)
        {
            List<LoteProduto> _lista = new List<LoteProduto>();
            foreach (DataRow row in table.Rows)
            {
                LoteProduto _lote = new LoteProduto()
                {
                    CodLote = row["CodLote"] != DBNull.Value ? row["CodLote"].ToString() : string.Empty,
                    Localizacao = row["Localizacao"] != DBNull.Value ? row["Localizacao"].ToString() : string.Empty,
                    QuantDisponivel = row["QuantDisponivel"] != DBNull.Value ? Convert.ToDecimal(row["QuantDisponivel"]) : 0,
                    QuantEstoque = row["QuantEstoque"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoque"]) : 0,
                    QuantReservada = row["QuantReservada"] != DBNull.Value ? Convert.ToDecimal(row["QuantReservada"]) : 0,
                    QuantReservadoEnt = row["QuantReservadaEnt"] != DBNull.Value ? Convert.ToDecimal(row["QuantReservadaEnt"]) : 0,
                    QuantBloqueada = row["QuantBloqueada"] != DBNull.Value ? Convert.ToDecimal(row["QuantBloqueada"]) : 0,
                    DataValidade = row["DataValidade"] != DBNull.Value ? Convert.ToDateTime(row["DataValidade"]) : (DateTime?)null,
                    Observacao = row["Observacao"] != DBNull.Value ? row["Observacao"].ToString() : string.Empty,
                    QuantMinima = row["QuantMinima"] != DBNull.Value ? Convert.ToDecimal(row["QuantMinima"]) : 0,
                    Prioridade = row["Prioridade"] != DBNull.Value ? Convert.ToInt32(row["Prioridade"]) : 0,
                    TipoLote = row["TipoLote"] != DBNull.Value ? Convert.ToInt32(row["TipoLote"]) : 0,
                    FlagLoteUnitario = row["FlagLoteUnitario"] != DBNull.Value ? Convert.ToInt32(row["FlagLoteUnitario"]) : 0,
                    FlagBloqVenda = row["FlagBloqVenda"] != DBNull.Value ? Convert.ToInt32(row["FlagBloqVenda"]) : 0
                };

                _lista.Add(_lote);
            }

            return _lista;
        }
    }
}
