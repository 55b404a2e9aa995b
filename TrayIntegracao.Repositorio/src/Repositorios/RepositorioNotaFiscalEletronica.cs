/*
 * Loads electronic invoices that still await a transaction update, and writes duplicate and
 * invoice status changes back to the database. ObterNotasPendentes runs one joined query, and
 * ObterListaNota maps each row through ObterRegistro. ObterRegistro runs a further per-invoice
 * query, ObterProdutosNota, for the product lines. Every statement is built by hand for the
 * configured server type: Firebird gets Coalesce and no table hints, while other servers get
 * IsNull and with(nolock). Errors in the public methods are rethrown as ApplicationException
 * carrying the original message text, while errors in the product lookup are logged and yield
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Repositorio.Repositorios
{
    /// <summary>
    /// Each query and update goes through ExecutorSql, with named parameters passed in a
    /// string-to-object dictionary, and nothing is concatenated into the SQL except the
    /// server-specific function name and hints.
    /// </summary>
    public class RepositorioNotaFiscalEletronica : RepositorioBase
    {
        #region Construtor
        /// <summary>
        /// The base class gets the Banco and general settings plus a database manager that the
        /// factory builds from the same Banco. This class keeps its own references so its methods
        /// can branch on server type and read the company code.
        /// </summary>
        public RepositorioNotaFiscalEletronica(Banco config, ConfiguracaoGeral configuracaoGeral)
            : base(config, configuracaoGeral, FabricaDataBaseManager.NovoDataBaseManager(config))
        {
            ConfigBanco = config;
            ConfigGeral = configuracaoGeral;
            gravadorLog = new GravadorLog();

        }
        #endregion

        #region Variaveis Privadas
        /// <summary>
        /// Its TipoServidor chooses the SQL dialect in every query built here.
        /// </summary>
        private readonly Banco ConfigBanco;
        private readonly ConfiguracaoGeral ConfigGeral;
        /// <summary>
        /// Used only by ObterProdutosNota, so that a product lookup failure is recorded instead of
        /// thrown.
        /// </summary>
        private readonly GravadorLog gravadorLog;
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Returns invoices with positive product value and StatusTransacao 1 whose order came from
        /// this platform's integration within the last 30 days. The rows are sorted by the origin
        /// order number, and each one carries its product list. It returns null rather than an
        /// empty list when nothing qualifies.
        /// </summary>
        public List<NotaFiscalEletronica> ObterNotasPendentes()
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            // For example, on Firebird the Pedido_Id column becomes
            // Coalesce(PP.NumeroPedidoOrigem, '') with no hint, and on other servers it becomes
            // IsNull(...) followed by with(nolock) after each table.
            string funcao = ConfigBanco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";
            string condTabela = ConfigBanco.TipoServidor == TipoBanco.Firebird ? string.Empty : " with(nolock) ";

            try
            {
                sql.AppendLine("Select NFe.TipoControle, NFe.CodControle, NF.NumDocumento, NF.Serie, ");
                sql.AppendLine(" P.CodPedido, NF.DataDocumento, NF.ValorTotalNota, NF.ChaveAcessoNFe,");
                sql.AppendLine(" NFe.ArquivoXMLNFe, NF.TransacaoEmpresas, NFe.Empresa, ");
                // The defaults give Pedido_Id an empty string and IdRegistro and Sequencia the
                // value 0 when the order has no integration row for this platform or no matching
                // status log row.
                sql.AppendLine(" " + funcao + "(PP.NumeroPedidoOrigem, '') as Pedido_Id, " + funcao + "(PP.IdRegistro, 0) as IdRegistro, ");
                sql.AppendLine(" " + funcao + "(LPed.Sequencia, 0) as Sequencia ");
                sql.AppendLine("from NotaFiscalEletronica NFe " + condTabela + " ");
                sql.AppendLine("left join NotasFiscais NF " + condTabela + " on NF.TipoControle = NFe.TipoControle ");
                sql.AppendLine("                                      and NF.CodControle = NFe.CodControle ");
                sql.AppendLine("                                      and NF.Empresa = NFe.Empresa ");
                sql.AppendLine("left join Pedidos P " + condTabela + " on P.TipoControle = NFe.TipoControle ");
                sql.AppendLine("                                and P.CodControle = NFe.CodControle ");
                sql.AppendLine("                                and P.Empresa = NFe.Empresa");
                sql.AppendLine("left join IntegracaoPedido PP " + condTabela + " on PP.CodPedidoGerado = P.CodPedido");
                sql.AppendLine("                                          and PP.CodPlataforma = @CodPlataforma ");
                // The log is matched on the order's current CodStatusPed, so Sequencia belongs to
                // the status the order is in now.
                sql.AppendLine("left join StatusPedidoLog LPed " + condTabela + " on LPed.CodPedido = P.CodPedido ");
                sql.AppendLine("                                          and LPed.Empresa = P.Empresa ");
                sql.AppendLine("                                          and LPed.CodStatus = P.CodStatusPed ");
                // Because NF.ValorProdutos and P.CodPedido are filtered here, rows with no
                // matching NotasFiscais or Pedidos row are dropped even though those tables are
                // left joined.
                sql.AppendLine("Where NF.ValorProdutos > 0 ");
                // The subquery keeps only orders whose integration record was collected after
                // @DataMov for the same platform as the PP join.
                sql.AppendLine("  and P.CodPedido in (Select CodPedidoGerado from IntegracaoPedido " + condTabela + " ");
                sql.AppendLine("                       where DataColeta > @DataMov ");
                sql.AppendLine("                         and CodPlataforma = @CodPlataforma)");
                sql.AppendLine("   and NF.StatusTransacao = 1 ");
                sql.AppendLine("order by PP.NumeroPedidoOrigem");

                parametros.Add("@CodPlataforma", Configuracoes.CodPlataforma);
                // The cutoff is 30 days before the moment of the call, time of day included, so an
                // order collected 30 days and one hour earlier is excluded.
                parametros.Add("@DataMov", DateTime.Now.AddDays(-30));
                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (table != null && table.Rows.Count > 0)
                    return ObterListaNota(table);

                return null;
            }
            catch (Exception ex)
            {
                // Callers receive only the message text of the underlying error, under this
                // prefix.
                throw new ApplicationException("Erro ao obter Notas Fiscais pendentes de atualizacao.: " + ex.Message);
            }
        }

        /// <summary>
        /// For each type 2 duplicate of the given control code, this takes the order observation
        /// that contains 'Id Ordem'. It writes the text after the last colon into NumBoleto and
        /// sets DigitoBoleto to '0'.
        /// </summary>
        public void AtualizarNumVendaDuplicata(int CodControle, int empresa)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Select Dup.TipoDuplicata, Dup.CodDuplicata, Obs.Observacao ");
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from Duplicatas Dup ");
                    // Pedidos is joined only through parameters, not through Dup columns, so every
                    // duplicate row is paired with every matching 'Id Ordem' observation of that
                    // order. With no such observation, Observacao comes back null and the row is
                    // skipped below.
                    sql.AppendLine("left join Pedidos Ped on Ped.TipoControle = 2");
                    sql.AppendLine("                     and Ped.CodControle = @CodControle");
                    sql.AppendLine("                     and Ped.Empresa = @Empresa");
                    sql.AppendLine("left join ObsPedidos Obs on Obs.CodPedido = Ped.CodPedido");
                    sql.AppendLine("                        and Obs.Observacao like '%Id Ordem%'");
                    sql.AppendLine("                        and Obs.Empresa = @Empresa");
                }
                else
                {
                    sql.AppendLine("from Duplicatas Dup with(nolock) ");
                    sql.AppendLine("left join Pedidos Ped with(nolock) on Ped.TipoControle = 2");
                    sql.AppendLine("                                  and Ped.CodControle = @CodControle");
                    sql.AppendLine("                                  and Ped.Empresa = @Empresa");
                    sql.AppendLine("left join ObsPedidos Obs with(nolock) on Obs.CodPedido = Ped.CodPedido");
                    sql.AppendLine("                                  and Obs.Observacao like '%Id Ordem%'");
                    sql.AppendLine("                                  and Obs.Empresa = @Empresa");
                }
                sql.AppendLine("Where Dup.TipoControle = 2 ");
                sql.AppendLine("  and Dup.CodControle = @CodControle ");
                sql.AppendLine("  and Dup.Empresa = @Empresa");

                parametros.Add("@CodControle", CodControle);
                // The company filter in both the select and the update takes the configured
                // company code.
                parametros.Add("@Empresa", ConfigGeral.Empresa.Codigo);
                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (table != null && table.Rows.Count > 0)
                {
                    foreach(DataRow row in table.Rows)
                    {
                        // A null TipoDuplicata counts as 2 and so passes the type check. A row is
                        // updated only when it has a duplicate code and a non-empty observation.
                        int tipoDup = row["TipoDuplicata"] != DBNull.Value ? Convert.ToInt32(row["TipoDuplicata"]) : 2;
                        string codDup = row["CodDuplicata"] != DBNull.Value ? row["CodDuplicata"].ToString() : string.Empty;
                        string obs = row["Observacao"] != DBNull.Value ? row["Observacao"].ToString() : string.Empty;
                        if (tipoDup != 2 || string.IsNullOrEmpty(codDup) || string.IsNullOrEmpty(obs))
                            continue;

                        // For example, "Id Ordem: 12345" splits into "Id Ordem" and " 12345", and
                        // the trimmed last piece, "12345", becomes @Ordem. With no colon, the
                        // whole observation is used.
                        string[] arr = obs.Split(':');
                        if (arr == null || arr.Length == 0)
                            continue;

                        // Reusing the builder and dictionary is possible because the select result
                        // is already held in table.
                        sql.Clear();
                        parametros.Clear();
                        // When several observations match, each issues its own update of the same
                        // duplicate, and the last row processed decides the final NumBoleto.
                        sql.AppendLine("Update Duplicatas Set NumBoleto = @Ordem, DigitoBoleto = '0' ");
                        sql.AppendLine("Where TipoDuplicata = @TipoDup ");
                        sql.AppendLine("  and CodDuplicata = @NumDup ");
                        sql.AppendLine("  and Empresa = @Empresa");

                        parametros.Add("@TipoDup", tipoDup);
                        parametros.Add("@NumDup", codDup.Trim());
                        parametros.Add("@Ordem", arr[arr.Length - 1].Trim());
                        parametros.Add("@Empresa", ConfigGeral.Empresa.Codigo);

                        try
                        {
                            // A failed update ends the loop and reaches the outer catch. This
                            // method does nothing to undo updates issued on earlier iterations.
                            ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in either the select or any update surface with this same prefix.
                throw new ApplicationException("Erro ao obter Duplicatas da Nota: " + ex.Message);
            }
        }

        /// <summary>
        /// Updates one invoice identified by TipoControle, CodControle and Empresa, and reports
        /// whether any row was changed.
        /// </summary>
        public bool AtualizarStatusTransacaoNota(NotaFiscalEletronica nota)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Update NotasFiscais ");
                // The SET clause comes from ComandoSetarStatusTransacao and depends on the
                // invoice's TransacaoEmpresas value.
                sql.AppendLine(ComandoSetarStatusTransacao(nota.TransacaoEmpresas));
                sql.AppendLine("Where TipoControle = @TipoControle ");
                sql.AppendLine("  and CodControle = @CodControle ");
                sql.AppendLine("  and Empresa = @Empresa");

                parametros.Add("@TipoControle", nota.TipoControle);
                parametros.Add("@CodControle", nota.CodControle);
                parametros.Add("@Empresa", nota.Empresa);

                // False means no NotasFiscais row matched the key. True means at least one did.
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception ex)
            {
                // For TipoControle 2 and CodControle 150, the message reads "Erro ao atualizar
                // status da Nota Fiscal 2-150: " followed by the original message.
                throw new ApplicationException(string.Format("Erro ao atualizar status da Nota Fiscal {0}-", nota.TipoControle) + 
                                                string.Format("{0}: {1}", nota.CodControle, ex.Message));
            }
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Keeps the query's row order. Each row triggers one product query in ObterRegistro, so N
        /// invoices cost N + 1 queries.
        /// </summary>
        private List<NotaFiscalEletronica> ObterListaNota(DataTable table)
        {
            List<NotaFiscalEletronica> list = new List<NotaFiscalEletronica>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(ObterRegistro(row));
            }
            return list;
        }

        /// <summary>
        /// Null columns fall back to 0 or an empty string, except Empresa, which falls back to the
        /// configured company, and DataDocumento, which falls back to the current time.
        /// </summary>
        private NotaFiscalEletronica ObterRegistro(DataRow row)
        {
            string xmlNota = row["ArquivoXMLNFe"] != DBNull.Value ? row["ArquivoXMLNFe"].ToString() : string.Empty;
            int tipoControle = row["TipoControle"] != DBNull.Value ? Convert.ToInt32(row["TipoControle"]) : 0;
            int codControle = row["CodControle"] != DBNull.Value ? Convert.ToInt32(row["CodControle"]) : 0;
            int empresa = row["Empresa"] != DBNull.Value ? Convert.ToInt32(row["Empresa"]) : ConfigGeral.Empresa.Codigo;

            // The product list is fetched with the same three key values parsed above, so a row
            // with a null key searches with 0 in that position.
            NotaFiscalEletronica nota = new NotaFiscalEletronica()
            {
                TipoControle = tipoControle,
                CodControle = codControle,
                Empresa = empresa,
                NumDocumento = row["NumDocumento"] != DBNull.Value ? Convert.ToInt32(row["NumDocumento"]) : 0,
                Serie = row["Serie"] != DBNull.Value ? row["Serie"].ToString() : string.Empty,
                CodPedido = row["CodPedido"] != DBNull.Value ? Convert.ToInt32(row["CodPedido"]) : 0,
                DataDocumento = row["DataDocumento"] != DBNull.Value ? Convert.ToDateTime(row["DataDocumento"]) : DateTime.Now,
                ValorTotalNota = row["ValorTotalNota"] != DBNull.Value ? Convert.ToDecimal(row["ValorTotalNota"]) : 0,
                ChaveAcessoNFe = row["ChaveAcessoNFe"] != DBNull.Value ? row["ChaveAcessoNFe"].ToString() : string.Empty,
                XmlNotaAutorizada = AjustarXmlParaEnvio(xmlNota),
                Pedido_Id = row["Pedido_Id"] != DBNull.Value ? row["Pedido_Id"].ToString() : string.Empty,
                TransacaoEmpresas = row["TransacaoEmpresas"] != DBNull.Value ? row["TransacaoEmpresas"].ToString() : string.Empty,
                Sequencia = row["Sequencia"] != DBNull.Value ? Convert.ToInt32(row["Sequencia"]) : 0,
                IdRegistroIntegracao = row["IdRegistro"] != DBNull.Value ? Convert.ToInt32(row["IdRegistro"]) : 0,
                ListaProdutos = ObterProdutosNota(tipoControle, codControle, empresa),
            };
            
            return nota;
        }

        /// <summary>
        /// Returns the stock movement lines of one invoice, each with its CFOP and site product id.
        /// It returns null when there are none or when the query fails.
        /// </summary>
        private List<ProdutosCFOP> ObterProdutosNota(int _tipoControle, int _codControle, int _empresa)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            string funcao = Banco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";
            try
            {
                sql.AppendLine("Select ME.CodProduto, ME.NumCFOP, ");
                // Picks a single site product code from the items of the order's integration
                // record for this product, and uses 0 when none exists.
                sql.AppendLine("    IsNull((Select Top 1 CodProdutoSite");
                sql.AppendLine("             from IntegracaoPedidoItem");
                sql.AppendLine("            where CodProdutoIXVINIA = ME.CodProduto");
                sql.AppendLine("\t\t\t  and IdRegistroPedido = Pedido.IdRegistro), 0) as IdProdutoSite ");

                // The two branches differ only in the with(nolock) hints.
                if (ConfigBanco.TipoServidor == TipoBanco.Firebird)
                {
                    sql.AppendLine("from MovEstoque ME");
                    sql.AppendLine("left join Produtos P on P.Codigo = ME.CodProduto");
                    sql.AppendLine("left join IntegracaoPedido Pedido on Pedido.CodPedidoGerado = ME.CodPedido ");
                    sql.AppendLine("left join IntegracaoPedidoItem Item on Item.IdRegistroPedido = Pedido.IdRegistro ");
                }
                else
                {
                    sql.AppendLine("from MovEstoque ME with(nolock) ");
                    sql.AppendLine("left join Produtos P with(nolock) on P.Codigo = ME.CodProduto");
                    sql.AppendLine("left join IntegracaoPedido Pedido with(nolock) on Pedido.CodPedidoGerado = ME.CodPedido ");
                    sql.AppendLine("left join IntegracaoPedidoItem Item with(nolock) on Item.IdRegistroPedido = Pedido.IdRegistro ");
                }
                sql.AppendLine("where ME.TipoControle = @TipoControle");
                sql.AppendLine("  and ME.CodControle = @CodControle");
                sql.AppendLine("  and ME.Empresa = @Empresa");

                parametros.Add("@TipoControle", _tipoControle);
                parametros.Add("@CodControle", _codControle);
                parametros.Add("@Empresa", _empresa);

                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parametros);
                if (table != null && table.Rows.Count > 0)
                    return ObterListaProdutoNota(table);

                return null;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so invoice loading goes on and that invoice's
                // ListaProdutos is left null.
                string retorno = gravadorLog.GravarLog("Erro ao obter Itens da Nota: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Removes tabs and the platform newline sequence and turns double quotes into single
        /// quotes. For example, &lt;a x="1"&gt; with a newline and tab before &lt;b/&gt; becomes
        /// &lt;a x='1'&gt;&lt;b/&gt;. On Windows a lone \n is kept, because only the \r\n sequence
        /// is removed.
        /// </summary>
        private string AjustarXmlParaEnvio(string xmlAutorizado)
        {
            return xmlAutorizado.Replace("\t", "").Replace(Environment.NewLine, "").Replace('"', '\'');
        }
        #endregion

        #region ObterCampos
        /// <summary>
        /// Maps each row in order through ObterProdutoNota, and is static so that it needs no
        /// repository instance.
        /// </summary>
        internal static List<ProdutosCFOP> ObterListaProdutoNota(DataTable table)
        {
            List<ProdutosCFOP> list = new List<ProdutosCFOP>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(ObterProdutoNota(row));
            }
            return list;
        }

        /// <summary>
        /// IdSite is "0" rather than empty when no site product was found, because the query
        /// already turns a missing value into 0.
        /// </summary>
        internal static ProdutosCFOP ObterProdutoNota(DataRow row)
        {
            ProdutosCFOP obj = new ProdutosCFOP()
            {
                CodProduto = row["CodProduto"] != DBNull.Value ? Convert.ToInt32(row["CodProduto"]) : 0,
                IdSite = row["IdProdutoSite"] != DBNull.Value ? row["IdProdutoSite"].ToString() : string.Empty,
                CFOP = row["NumCFOP"] != DBNull.Value ? row["NumCFOP"].ToString() : string.Empty,
            };
            return obj;
        }
        #endregion
    }
}
