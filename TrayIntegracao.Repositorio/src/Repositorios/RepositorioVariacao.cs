/*
 * Reads the variation rows of one product listing from the database and turns each into a Variacao
 * with stock, price, dimensions, costs and images; it also writes back the site-side grid id. Both
 * read methods build the same SQL with MontarComandoSqlVariacoes and run it through the base
 * class's ExecutorSql. They map every row with ObterDadosVariacaoNovo, which runs one image query
 * per row through ObterImagemVariacao. The SQL text adapts to Firebird or SQL Server, and stock
 * and price follow the ConfigProduto settings read at each call.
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
    public class RepositorioVariacao : RepositorioBase
    {
        /// <summary>
        /// Passes the configuration to the base class, together with the DatabaseManager that
        /// FabricaDataBaseManager builds from the same Banco; the base class is where ExecutorSql
        /// comes from.
        /// </summary>
        public RepositorioVariacao(Banco config, ConfiguracaoGeral configuracaoGeral) :
            base(config, configuracaoGeral, FabricaDataBaseManager.NovoDataBaseManager(config)) { }

        /// <summary>
        /// Returns one Variacao per variation row of the given product and listing. Any failure,
        /// including one from row mapping or the per-row image queries, is rethrown as
        /// ApplicationException carrying only the original message, so the inner exception and its
        /// stack are not kept.
        /// </summary>
        public List<Variacao> ObterVariacoesPendentes(int codProduto, int codAnuncio)
        {
            try
            {
                string sql = MontarComandoSqlVariacoes();

                // @Empresa selects the Empresas row whose EmpresaEstoque and EmpresaListaPreco
                // drive the stock and price joins. @CodProduto, with the listing code, narrows the
                // grid rows.
                Dictionary<string, object> parans = new()
                {
                    { "@PrecoVenda", ConfiguracaoGeral.ConfigProduto.PrecoVenda },
                    { "@Empresa", ConfiguracaoGeral.Empresa.Codigo },
                    { "@CodProduto", codProduto },
                    { "@codAnuncio", codAnuncio },
                };

                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parans);

                // Null from the executor is passed on as null. Only a table with zero rows gives
                // an empty list.
                if (table == null)
                    return null;

                List<Variacao> lstVariacoes = new();
                foreach (DataRow row in table.Rows)
                {
                    lstVariacoes.Add(ObterDadosVariacaoNovo(row));
                }
                
                return lstVariacoes;
            }
            catch (Exception err) 
            {
                throw new ApplicationException($"Erro ao obter variações do produtos {codProduto}. {err.Message}");
            }
        }

        public List<Variacao> ObterVariacoesAnuncio(int codProduto, int codAnuncio)
        {
            try
            {
                string sql = MontarComandoSqlVariacoes();

                Dictionary<string, object> parans = new()
                {
                    { "@PrecoVenda", ConfiguracaoGeral.ConfigProduto.PrecoVenda },
                    { "@Empresa", ConfiguracaoGeral.Empresa.Codigo },
                    { "@CodProduto", codProduto },
                    { "@codAnuncio", codAnuncio },
                    { "@CodPlataforma", Configuracoes.CodPlataforma },
                };

                DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parans);

                if (table == null)
                    return null;

                List<Variacao> lstVariacoes = new();
                foreach (DataRow row in table.Rows)
                {
                    lstVariacoes.Add(ObterDadosVariacaoNovo(row));
                }
                
                return lstVariacoes;
            }
            catch (Exception err) 
            {
                throw new ApplicationException($"Erro ao obter Variações com estoque pendente Produto {codProduto} - Anúncio {codAnuncio}. {err.Message}");
            }
        }

        /// <summary>
        /// Builds the variation SELECT as text. The dialect pieces come from the server type, and
        /// the price column name and company list are written straight into the SQL, while product,
        /// listing and company codes stay parameters. ObterDadosVariacaoNovo reads the result by
        /// column name, so renaming an alias here breaks the mapping.
        /// </summary>
        private string MontarComandoSqlVariacoes()
        {
            StringBuilder sql = new();

            // Chooses which numbered price column to read: ConfigProduto.PrecoVenda 3 gives
            // PrecoVenda3, and 0 falls back to PrecoVenda2. The name is used for both the
            // product's own price and the similar-group maximum.
            string ajustePrecoVenda = $"PrecoVenda{(ConfiguracaoGeral.ConfigProduto.PrecoVenda == 0 ? 2 : ConfiguracaoGeral.ConfigProduto.PrecoVenda)}";
            // Firebird and SQL Server spell the current date, null-coalescing and the no-lock hint
            // differently. For Firebird the hint is a single space, so the concatenated joins
            // still read correctly.
            string servCurrentDate = Banco.TipoServidor == TipoBanco.Firebird ? "current_date" : "GetDate()";
            string servIsNull = Banco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";
            string nolock = Banco.TipoServidor == TipoBanco.SqlServer ? "with(nolock)" : " ";

            // Builds a comma-separated list of company codes for the total-stock subqueries from
            // entries whose text before the first '-' is a positive integer. For example,
            // ["5-Matriz", "x-Filial", "12-Loja"] gives "5, 12". With no configured list, the
            // single current company code is used instead.
            string empresas = string.Empty;
            if (ConfiguracaoGeral.ConfigProduto.Empresas is not null && ConfiguracaoGeral.ConfigProduto.Empresas.Count > 0)
            {
                foreach (var empSel in ConfiguracaoGeral.ConfigProduto.Empresas)
                {
                    string[] array = empSel.Split('-');
                    // TryParse leaves iEmpresa at 0 on failure, so the check below skips
                    // unparsable and non-positive entries.
                    int.TryParse(array[0], out int iEmpresa);

                    if (iEmpresa > 0)
                    {
                        if (string.IsNullOrEmpty(empresas))
                            empresas = iEmpresa.ToString();
                        else
                            empresas += string.Format(", {0}", iEmpresa);
                    }
                }
            }
            else
                empresas = ConfiguracaoGeral.Empresa.Codigo.ToString();

            sql.AppendLine("Select Grade.CodProdutoPrinc, Grade.CodAnuncio, Grade.CodGrade, Grade.IdGradeSite,");
            sql.AppendLine("     Grade.Caracteristicas, Grade.CodProdutoMov, Grade.AjustePreco, Grade.CodLote,");
            sql.AppendLine("         Prod.PesoBruto, Prod.Volume, Prod.Altura, Prod.Comprimento, Prod.Largura,");
            sql.AppendLine("     Estoque.EstoqueMinimo, ListaCusto.ValorCustoFor, ListaCusto.ValorCustoMedio, ");
            sql.AppendLine("                   ListaCusto.ValorUltimaCompra, ListaCusto.ValorUltimaCompraReal,");
            // Available stock is on-hand minus reserved, in the stock company of @Empresa only,
            // not in the company list.
            sql.AppendLine("                  (Estoque.QuantEstoque - Estoque.QuantReservada) as QuantEstoque,");
            sql.AppendLine("     Anuncio.RefProdutoSite as IdProdutoSite, Prod.EmbVenda, ");

            // EhLote is the main product's code when that product has any lot in the stock
            // company, and 0 otherwise. The mapping only tests it for being greater than 0.
            sql.AppendLine("     Coalesce((Select Max(Lote.CodProduto)");
            sql.AppendLine("                 from Lotes Lote " + nolock + " ");
            sql.AppendLine("               where Lote.CodProduto = Grade.CodProdutoPrinc");
            sql.AppendLine("                 and Lote.EmpresaEstoque = Emp.EmpresaEstoque");
            sql.AppendLine("                Group by Lote.CodProduto), 0) as EhLote,");

            // Available quantity of this grid row's own lot of the moving product, or 0 when that
            // lot has no rows.
            sql.AppendLine("\t Coalesce((Select (Sum(Lote.QuantEstoque) - Sum(Lote.QuantReservada))");
            sql.AppendLine("\t             from Lotes Lote " + nolock + " ");
            sql.AppendLine("\t\t\t   where Lote.CodProduto = Grade.CodProdutoMov");
            sql.AppendLine("\t\t\t     and Lote.CodLote    = Grade.CodLote");
            sql.AppendLine("\t\t\t\t and Lote.EmpresaEstoque = Emp.EmpresaEstoque");
            sql.AppendLine("\t\t\t   Group by Lote.CodProduto, Lote.CodLote, Lote.EmpresaEstoque), 0) as QuantEstoqueLote,");

            sql.AppendLine("    Coalesce(ListaPreco." + ajustePrecoVenda + ", 0) as PrecoVenda,");
            // Highest value of the same numbered price column across the product's similarity
            // group, taken from the main price list of the price-list company.
            sql.AppendLine("    Coalesce((Select Max(LPMax." + ajustePrecoVenda + ") ");
            sql.AppendLine("                   from ProdutosSimilares SimAux1 " + nolock);
            sql.AppendLine("                 left join ViewItemListaPreco LPMax " + nolock + " on LPMax.Codigo = SimAux1.CodProduto");
            sql.AppendLine("                                                             and LPMax.Empresa = Emp.EmpresaListaPreco");
            sql.AppendLine("                                                             and LPMax.FlagPrincipal = 1");
            sql.AppendLine("                  where SimAux1.CodSimilaridade = Prod.CodSimilaridade), 0) as PrecoMaximo,");
            sql.AppendLine("    Coalesce((Select (Sum(EPAux.QuantEstoque) - Sum(EPAux.QuantReservada))");
            sql.AppendLine("                   from ProdutosSimilares SimAux " + nolock + " ");
            sql.AppendLine("                 left join EstoqueProduto EPAux " + nolock + " on EPAux.CodProduto = SimAux.CodProduto");
            sql.AppendLine("                                               and EPAux.Empresa = Emp.EmpresaEstoque");
            sql.AppendLine("                 where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as QuantEstoqueSimilar,");
            // Takes one main barcode, using First 1 on Firebird and Top 1 on SQL Server, and an
            // empty string when there is none.
            sql.AppendLine("    " + servIsNull + "((Select " + (Banco.TipoServidor == TipoBanco.Firebird ? "First 1" : "Top 1") + " CodigoBarra from CodigoBarraProdutos " + nolock + " ");
            sql.AppendLine("             where CodProduto = Prod.Codigo and FlagPrincipal = 1), '') as CodigoBarras, ");
            // QuantEstoqueTotal and QuantTotalSimVar sum available stock over every company in the
            // built list. The columns above use only the stock company of @Empresa.
            sql.AppendLine("    Coalesce((Select (Sum(TotEstVar.QuantEstoque) - Sum(TotEstVar.QuantReservada))");
            sql.AppendLine("                from EstoqueProduto TotEstVar " + nolock + " ");
            sql.AppendLine("              where TotEstVar.CodProduto = Prod.Codigo");
            sql.AppendLine("                and TotEstVar.Empresa in (" + empresas + ")), 0) as QuantEstoqueTotal,");
            sql.AppendLine("\tCoalesce((Select (Sum(TotEstSim.QuantEstoque) - Sum(TotEstSim.QuantReservada))");
            sql.AppendLine("\t            from ProdutosSimilares SimAuxVar " + nolock + " ");
            sql.AppendLine("\t\t\t  left join EstoqueProduto TotEstSim " + nolock + " on TotEstSim.CodProduto = SimAuxVar.CodProduto");
            sql.AppendLine("\t\t\t                                             and TotEstSim.Empresa in (" + empresas + ")");
            sql.AppendLine("\t\t\t  where SimAuxVar.CodSimilaridade = Prod.CodSimilaridade), 0) as QuantTotalSimVar, ");
            sql.AppendLine("  " + servCurrentDate + " as DataCriacao, Prod.FlagMostrarEstoqueComposicao as EhKit ");

            // If any of the four blocking flags is set, the value is 1, which maps to
            // VendaBloqueada true.
            sql.AppendLine(", Case When Prod.FlagBloqVenda = 1 or Prod.FlagBloqListaPreco = 1 or ");
            sql.AppendLine("       Prod.FlagBloqVendaForaEstado = 1 or Prod.FlagBloqCotacao = 1 then 1 else 0 end as VendaBloqueada ");

            sql.AppendLine("from ProdutosAnuncioGrade Grade " + nolock + "");
            sql.AppendLine("left join ProdutosAnuncio Anuncio " + nolock + " on Anuncio.CodProduto = Grade.CodProdutoPrinc");
            sql.AppendLine("                                           and Anuncio.CodAnuncio = Grade.CodAnuncio ");
            sql.AppendLine("left join Produtos Prod " + nolock + " on Prod.Codigo = Grade.CodProdutoMov");
            // Every grid row joins the same single Empresas row picked by @Empresa. That row
            // supplies EmpresaEstoque and EmpresaListaPreco for the stock, lot, price and cost
            // joins.
            sql.AppendLine("left join Empresas Emp " + nolock + " on Emp.Codigo = @Empresa");
            sql.AppendLine("left join EstoqueProduto Estoque " + nolock + " on Estoque.CodProduto = Prod.Codigo");
            sql.AppendLine("                                          and Estoque.Empresa = Emp.EmpresaEstoque");
            sql.AppendLine("left join ViewItemListaPreco ListaPreco " + nolock + " on ListaPreco.Codigo = Prod.Codigo");
            sql.AppendLine("                                                 and ListaPreco.Empresa = Emp.EmpresaListaPreco");
            sql.AppendLine("                                                 and ListaPreco.FlagPrincipal = 1");
            sql.AppendLine("left join ViewCustosProduto ListaCusto " + nolock + " on ListaCusto.Codigo = Prod.Codigo");
            sql.AppendLine("                                                and ListaCusto.Empresa = Emp.EmpresaListaPreco");
            sql.AppendLine("left join Marcas Mar " + nolock + " on Mar.Codigo = Prod.CodMarca");
            sql.AppendLine("left join Grupos Gru " + nolock + " on Gru.Codigo = Prod.CodGrupo");
            sql.AppendLine("where Grade.CodProdutoPrinc = @CodProduto");
            sql.AppendLine("  and Grade.CodAnuncio = @CodAnuncio");

            return sql.ToString();
        }

        /// <summary>
        /// Stores the site-side grid id on the ProdutosAnuncioGrade row keyed by product, listing
        /// and grid code. It returns true only when at least one row changed, so false means no row
        /// matched. Failures are rethrown as ApplicationException with the message only.
        /// </summary>
        public bool AtualizarGrade(Variacao variacao)
        {
            StringBuilder sql = new();
            Dictionary<string, object> parans = new();

            try
            {
                sql.AppendLine("Update ProdutosAnuncioGrade Set IdGradeSite = @IdGrade ");
                sql.AppendLine("where CodProdutoPrinc = @CodProdutoPrinc ");
                sql.AppendLine("  and CodAnuncio = @CodAnuncio ");
                sql.AppendLine("  and CodGrade = @CodGrade");

                parans.Add("@CodProdutoPrinc", variacao.CodProdutoPrinc);
                parans.Add("@CodAnuncio", variacao.CodAnuncio);
                parans.Add("@CodGrade", variacao.CodGrade);
                parans.Add("@IdGrade", variacao.IdGradeSite);
                
                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parans) > 0;
            }
            catch (Exception err) 
            {
                throw new ApplicationException("Erro ao atualizar Variações (ProdutosAnuncioGrade): " + err.Message);
            }
        }

        /// <summary>
        /// Maps one query row to a Variacao and turns each DBNull into 0, an empty string or false.
        /// It then picks the stock and price to publish from the own, similar-group and lot values
        /// before applying the percentage adjustment.
        /// </summary>
        private Variacao ObterDadosVariacaoNovo(DataRow row)
        {
            int quantEstProduto = row["QuantEstoque"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoque"]) : 0;
            int quantEstSimilar = row["QuantEstoqueSimilar"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueSimilar"]) : 0;
            int quantEstLote = row["QuantEstoqueLote"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueLote"]) : 0;
            int ehLote = row["EhLote"] != DBNull.Value ? Convert.ToInt32(row["EhLote"]) : 0;
            decimal precoVenda = row["PrecoVenda"] != DBNull.Value ? Convert.ToDecimal(row["PrecoVenda"]) : 0;
            decimal precoMaximo = row["PrecoMaximo"] != DBNull.Value ? Convert.ToDecimal(row["PrecoMaximo"]) : 0;
            decimal ajustePreco = row["AjustePreco"] != DBNull.Value ? Convert.ToDecimal(row["AjustePreco"]) : 0;
            // The adjustment percent is the integration setting plus the grid row's own
            // AjustePreco, applied after the similar-group maximum is chosen. For example, a price
            // of 100 with setting 5 and row 10 becomes 100 + 100 × 15 / 100 = 115. A negative sum
            // lowers the price.
            decimal ajustePrecoProd = ConfiguracaoGeral.ConfigProduto.AjustePreco + ajustePreco;
            decimal pesoBruto = row["PesoBruto"] != DBNull.Value ? Convert.ToDecimal(row["PesoBruto"]) : 0;

            // A zero or missing gross weight is sent as 1.
            if (pesoBruto == 0)
                pesoBruto = 1;

            // When not limited to the main product, price and stock can come from the similarity
            // group. The lot check runs last, whatever SomenteProdutoPrincipal says, so for a lot
            // product the lot quantity replaces both own and similar stock.
            if(!ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
            {
                if (precoMaximo > precoVenda)
                    precoVenda = precoMaximo;

                if (quantEstSimilar > quantEstProduto)
                    quantEstProduto = quantEstSimilar;
            }

            // Lot stock replaces even a larger own stock, so a lot product with no rows for its
            // lot publishes 0.
            if (ehLote > 0)
                quantEstProduto = quantEstLote;

            //Calcula o valor com o ajuste de preço configurado na integração e/ou cadastro de produto
            if (ajustePrecoProd != 0)
                precoVenda += (precoVenda * (ajustePrecoProd / 100));

            // CodAnuncio and CodGrade are converted to Int16, so values outside the short range
            // throw and the whole read fails. The promotion fields start empty and Atualizada
            // starts false. DataCriacao is the server's current date, with the local clock only as
            // a fallback, and EmbVenda defaults to 1.
            Variacao _v = new()
            {
                CodProdutoPrinc = row["CodProdutoPrinc"] != DBNull.Value ? Convert.ToInt32(row["CodProdutoPrinc"]) : 0,
                CodAnuncio = row["CodAnuncio"] != DBNull.Value ? Convert.ToInt16(row["CodAnuncio"]) : (short)0,
                CodGrade = row["CodGrade"] != DBNull.Value ? Convert.ToInt16(row["CodGrade"]) : (short)0,
                IdGradeSite = row["IdGradeSite"] != DBNull.Value ? row["IdGradeSite"].ToString() : string.Empty,
                IdProdutoSite = row["IdProdutoSite"] != DBNull.Value ? row["IdProdutoSite"].ToString() : string.Empty,
                Caracteristicas = row["Caracteristicas"] != DBNull.Value ? row["Caracteristicas"].ToString() : string.Empty,
                CodProdutoMov = row["CodProdutoMov"] != DBNull.Value ? Convert.ToInt32(row["CodProdutoMov"]) : 0,
                CodLote = row["CodLote"] != DBNull.Value ? row["CodLote"].ToString() : string.Empty,
                PesoBruto = pesoBruto,
                Volume = row["Volume"] != DBNull.Value ? Convert.ToDecimal(row["Volume"]) : 0,
                Altura = row["Altura"] != DBNull.Value ? Convert.ToDecimal(row["Altura"]) : 0,
                Comprimento = row["Comprimento"] != DBNull.Value ? Convert.ToDecimal(row["Comprimento"]) : 0,
                Largura = row["Largura"] != DBNull.Value ? Convert.ToDecimal(row["Largura"]) : 0,
                ValorCustoFor = row["ValorCustoFor"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoFor"]) : 0,
                ValorCustoMedio = row["ValorCustoMedio"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoMedio"]) : 0,
                ValorUltimaCompra = row["ValorUltimaCompra"] != DBNull.Value ? Convert.ToDecimal(row["ValorUltimaCompra"]) : 0,
                ValorUltimaCompraReal = row["ValorUltimaCompraReal"] != DBNull.Value ? Convert.ToDecimal(row["ValorUltimaCompraReal"]) : 0,
                EstoqueMinimo = row["EstoqueMinimo"] != DBNull.Value ? Convert.ToInt32(row["EstoqueMinimo"]) : 0,
                QuantEstoque = quantEstProduto,
                PrecoVenda = precoVenda,
                QuantEstoqueTotal = row["QuantEstoqueTotal"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueTotal"]) : 0,
                QuantTotalSimilar = row["QuantTotalSimVar"] != DBNull.Value ? Convert.ToInt32(row["QuantTotalSimVar"]) : 0,
                CodigoBarras = row["CodigoBarras"] != DBNull.Value ? row["CodigoBarras"].ToString() : string.Empty,
                Atualizada = false,
                DataCriacao = row["DataCriacao"] != DBNull.Value ? Convert.ToDateTime(row["DataCriacao"]) : DateTime.Now,
                EhKit = row["EhKit"] != DBNull.Value ? Convert.ToBoolean(row["EhKit"]) : false,
                VendaBloqueada = row["VendaBloqueada"] != DBNull.Value ? Convert.ToBoolean(row["VendaBloqueada"]) : false,
                PrecoPromocao = 0,
                DataValidadePromocao = null,
                EmbVenda = row["EmbVenda"] != DBNull.Value ? Convert.ToDecimal(row["EmbVenda"]) : 1
            };

            // Images are loaded with a separate query for each variation, so every grid row adds
            // one query. Imagens is null when the grid row has no image rows.
            _v.Imagens = ObterImagemVariacao(_v);

            return _v;
        }

        /// <summary>
        /// Lists the images linked to one listing grid row, taking the file path from ImagemProduto
        /// by product and sequence. It returns null, not an empty list, when there are no rows.
        /// Exceptions are not caught here; they surface through the caller's wrapper.
        /// </summary>
        private List<Imagem> ObterImagemVariacao(Variacao variacao)
        {
            StringBuilder sql = new();
            Dictionary<string, object> parans = new();

            sql.AppendLine("Select ImagemAnuncio.CodProduto, ImagemAnuncio.SequenciaImagem as Sequencia,");
            sql.AppendLine("       Imagem.Caminho, ImagemAnuncio.StatusTransacao, ImagemAnuncio.TransacaoEmpresas");
            sql.AppendLine("from ProdutoAnuncioImagem ImagemAnuncio");
            // The left join keeps an image link whose ImagemProduto row is missing, and its
            // Caminho then maps to an empty string.
            sql.AppendLine("left join ImagemProduto Imagem on Imagem.CodProduto = ImagemAnuncio.CodProduto");
            sql.AppendLine("                              and Imagem.Sequencia = ImagemAnuncio.SequenciaImagem");
            sql.AppendLine("where ImagemAnuncio.CodProduto = @CodProduto");
            sql.AppendLine("  and ImagemAnuncio.CodAnuncio = @CodAnuncio");
            sql.AppendLine("  and ImagemAnuncio.CodGrade = @CodGrade");

            // The grid's main product code is matched against ImagemAnuncio.CodProduto.
            parans.Add("@CodProduto", variacao.CodProdutoPrinc);
            parans.Add("@CodAnuncio", variacao.CodAnuncio);
            parans.Add("@CodGrade", variacao.CodGrade);

            DataTable table = ExecutorSql.GetDataTable(sql.ToString(), parans);
            if(table is not null && table.Rows.Count > 0)
            {
                List<Imagem> lstImagem = new();

                foreach (DataRow row in table.Rows)
                {
                    Imagem imagem = new()
                    {
                        CodProduto = row["CodProduto"] != DBNull.Value ? Convert.ToInt32(row["CodProduto"]) : 0,
                        Sequencia = row["Sequencia"] != DBNull.Value ? Convert.ToInt32(row["Sequencia"]) : 0,
                        Caminho = row["Caminho"] != DBNull.Value ? row["Caminho"].ToString() : string.Empty,
                        StatusTransacao = row["StatusTransacao"] != DBNull.Value ? Convert.ToInt32(row["StatusTransacao"]) : 0,
                        TransacaoEmpresas = row["TransacaoEmpresas"] != DBNull.Value ? row["TransacaoEmpresas"].ToString() : string.Empty
                    };
                    lstImagem.Add(imagem);
                }
                return lstImagem;
            }
            else
                return null;
        }
    }
}
