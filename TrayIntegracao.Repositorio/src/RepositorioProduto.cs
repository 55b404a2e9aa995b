using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TrayIntegracao.Modelo;
using DTO = TrayIntegracao.Modelo.DTO;

namespace TrayIntegracao.Repositorio
{
    /// <summary>
    /// Repository for products, anuncios, stock, prices, brands, groups and sync flags. Each query
    /// is built as text for the engine in Banco.TipoServidor and run through ExecutorSql. Most
    /// reads return null when nothing matches, and most failures are rethrown as
    /// ApplicationException with the database message appended.
    /// </summary>
    public class RepositorioProduto : RepositorioBase
    {
        /// <summary>
        /// Progress notifications raised while lists load. Handlers are optional, since every call
        /// uses the null-conditional invoke.
        /// </summary>
        public event Acao OnAcao;
        #region Construtor
        /// <summary>
        /// The SQL executor is built from the same Banco settings, so engine checks on
        /// Banco.TipoServidor and the executor always refer to the same database.
        /// </summary>
        public RepositorioProduto(Banco config, ConfiguracaoGeral configuracaoGeral) : base(config, configuracaoGeral, Repositorio.ExecutorSql.FabricaDataBaseManager.NovoDataBaseManager(config)) { }
        #endregion

        #region Métodos Públicos

        public Produto ObterProduto(string codigo, EnumTipoSelectProduto tipoSelect, bool importaProduto)
        {
            try
            {
                StringBuilder sql = new StringBuilder();

                // Every column read from the row further down is selected here, and the mapper
                // reads them by these exact names, including the EhKit alias for the
                // composition-stock flag. A column added to the mapper must also be added to this
                // list.
                sql.AppendLine("Select Codigo, Descricao, PesoBruto, Altura, Largura, Comprimento,");
                sql.AppendLine(" FlagMostrarEstoqueComposicao as EhKit, CodGrupo, CodMarca, NumFabricante ");

                // with(nolock) is a SQL Server table hint that Firebird rejects. On SQL Server it
                // reads without waiting on locks and may see uncommitted rows.
                if (Banco.TipoServidor == TipoBanco.Firebird)
                    sql.AppendLine("From Produtos ");
                else
                    sql.AppendLine("From Produtos with(nolock) ");

                // Estoque shares the Codigo filter but binds the code as text rather than as an
                // integer, because the TryParse below runs only for Codigo. The engine then
                // compares text with the integer column.
                switch (tipoSelect)
                {
                    case EnumTipoSelectProduto.Estoque:
                    case EnumTipoSelectProduto.Codigo:
                        sql.AppendLine("Where Codigo = @Codigo");
                        break;

                    // Reference lookups compare text against the stored manufacturer number with
                    // its dots removed. The argument is bound unchanged, so any dots it carries
                    // stay in place and the match fails.
                    case EnumTipoSelectProduto.NumFabricante:
                        // Dots are stripped only from the stored reference, so the caller must
                        // pass the code without dots: stored "12.345.6" matches "123456".
                        sql.AppendLine("Where Replace(NumFabricante, '.', '') = @Codigo");
                        break;

                    // The original-part number gets the same dot-free text comparison as
                    // NumFabricante.
                    case EnumTipoSelectProduto.NumOriginal:
                        sql.AppendLine("Where Replace(NumOriginal, '.', '') = @Codigo");
                        break;

                    // These modes leave the query unfiltered. Because only row 0 is mapped, the
                    // result is whichever product the engine lists first, and the bound @Codigo
                    // goes unused.
                    case EnumTipoSelectProduto.Normal:
                    case EnumTipoSelectProduto.ListaPreco:
                    case EnumTipoSelectProduto.OutroPadrao:
                    case EnumTipoSelectProduto.Todos:
                        break;

                    // The site id is bound as the raw string, so it has to equal the stored
                    // IdProdutoSite exactly, with no trimming or parsing.
                    case EnumTipoSelectProduto.IdProdutoSite:
                        sql.AppendLine("Where IdProdutoSite = @Codigo");
                        break;
                }

                // A single parameter, @Codigo, serves every mode. Modes without a WHERE clause
                // still bind it, and it is simply never referenced.
                Dictionary<string, Object> parans = new Dictionary<string, object>();
                DataTable dt;

                // For Codigo the code is bound as an integer; text that does not parse
                // becomes 0 and matches nothing. The other modes bind the raw string.
                if (tipoSelect == EnumTipoSelectProduto.Codigo)
                {
                    int cod;
                    int.TryParse(codigo, out cod);
                    parans.Add("@Codigo", cod);
                }
                else
                    parans.Add("@Codigo", codigo);

                // GetDataTable can return null. The check below treats a null table the same way
                // as an empty result and returns null.
                dt = ExecutorSql.GetDataTable(sql.ToString(), parans);

                // Only the first row is mapped. A NumFabricante or NumOriginal lookup that matches
                // several products returns the one the engine happens to list first.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    // The group and brand codes are held in locals rather than on Produto because
                    // they only decide whether the two extra lookups below run and what they look
                    // up.
                    int codGrupo = row["CodGrupo"] != DBNull.Value ? Convert.ToInt32(row["CodGrupo"]) : 0;
                    string codMarca = row["CodMarca"] != DBNull.Value ? row["CodMarca"].ToString() : string.Empty;

                    // DataCriacao here is the client clock at read time, not a stored value.
                    Produto produto = new Produto()
                    {
                        Codigo = row["Codigo"] != DBNull.Value ? Convert.ToInt32(row["Codigo"]) : 0,
                        Descricao = row["Descricao"] != DBNull.Value ? row["Descricao"].ToString() : string.Empty,
                        PesoBruto = row["PesoBruto"] != DBNull.Value ? Convert.ToDecimal(row["PesoBruto"]) : 0,
                        Altura = row["Altura"] != DBNull.Value ? Convert.ToDecimal(row["Altura"]) : 0,
                        Largura = row["Largura"] != DBNull.Value ? Convert.ToDecimal(row["Largura"]) : 0,
                        Comprimento = row["Comprimento"] != DBNull.Value ? Convert.ToDecimal(row["Comprimento"]) : 0,
                        EhKit = row["EhKit"] != DBNull.Value ? Convert.ToBoolean(row["EhKit"]) : false,
                        DataCriacao = DateTime.Now,
                        NumFabricante = row["NumFabricante"] != DBNull.Value ? row["NumFabricante"].ToString() : string.Empty
                    };

                    // Group 0 and an empty brand mean "not set" and skip the extra lookups.
                    if (codGrupo > 0)
                        produto.Grupo = ObterGrupo(codGrupo);

                    // An empty brand code skips ObterMarca and leaves Marca unset. A brand code
                    // that matches no row leaves Marca null, because ObterMarca returns null in
                    // that case.
                    if (!string.IsNullOrEmpty(codMarca))
                        produto.Marca = ObterMarca(codMarca);

                    return produto;
                }
                else
                    return null;
            }
            catch (Exception er)
            {
                // Failures leave this method as they were raised, without the ApplicationException
                // wrapping that most other methods here use, so callers see the original exception
                // type.
                throw er;
            }
        }

        /// <summary>
        /// Computes the virtual stock of a kit. It returns QtdEstoque 0 when the product has no
        /// rows in ComposicaoProduto, because the final SELECT then yields nothing. Any failure is
        /// rethrown as ApplicationException.
        /// </summary>
        public ResultObterEstoque ObterEstoqueVirtualNovo(int _codProduto, bool vendaBloqueada)
        {

            // The declaration, the insert and the final select are sent as one batch. On SQL
            // Server the table variable therefore lives only for that single command and needs no
            // cleanup.
            try
            {
                StringBuilder strSql = new StringBuilder();

                // @SoPrincipal switches off similar-product stock in both halves of
                // @TempComposicao.
                Dictionary<string, object> parans = new Dictionary<string, object>()
                {
                    {"@Produto",_codProduto }
                    ,{"@SoPrincipal", ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal }
                };

                // Both fields start at 0 and keep that value when the final select returns no row,
                // which happens for a product with no composition rows.
                ResultObterEstoque resultado = new ResultObterEstoque();

                // The single space keeps the concatenated SQL tokens apart on Firebird.
                string lock1 = Banco.TipoServidor == TipoBanco.SqlServer ? "with(nolock)" : " ";
                // Comma-separated company codes, pasted into every IN list below.
                string empresasSomarEstoque = ObterEmpresasSomarEstoque();

                #region Estoque Composição

                // Work table holding one FlagComposicao 0 row for the kit itself and one
                // FlagComposicao 1 row per component. Each row carries summed stock and, for
                // components, the quantity one kit consumes.
                strSql.AppendLine("Declare @TempComposicao Table (CodProduto int, FlagComposicao bit, ");
                // decimal(18,2) keeps two decimal places, so summed stock and per-kit quantities
                // are rounded to hundredths before the kit ratio is computed from them.
                strSql.AppendLine("         QuantEstoque decimal(18,2), QuantComposicao decimal(18,2))");

                strSql.AppendLine("");
                // A single insert receives both halves of the UNION ALL: the product's own row
                // first, then one row per component.
                strSql.AppendLine("Insert into @TempComposicao(CodProduto, FlagComposicao, QuantEstoque, QuantComposicao) ");
                // The kit's own stock over the selected companies, plus the stock of its similars
                // other than itself when @SoPrincipal is 0. The left join keeps the row, with 0,
                // when there is no stock record.
                strSql.AppendLine("    Select Pr.Codigo, 0 as FlagComposicao, isnull(Sum(EstPro.QuantEstoque),0) + ");
                // @SoPrincipal is bound from SomenteProdutoPrincipal. A true value reaches SQL as
                // 1, the test against 0 fails, and the similar-stock term becomes 0.
                strSql.AppendLine("           Case when @SoPrincipal = 0 then ");
                strSql.AppendLine("               isnull((Select Sum(EstSim.QuantEstoque) from EstoqueProduto EstSim ");
                // RetornaProdutosSimilares is called with the kit code. The next condition removes
                // the kit itself, so the kit's own stock is not counted a second time in the
                // similar term.
                strSql.AppendLine("                        Where EstSim.CodProduto in (select CodProdutoSimilar");
                strSql.AppendLine("                                                      from dbo.RetornaProdutosSimilares(Pr.Codigo))");
                strSql.AppendLine("                                                       and EstSim.CodProduto <> Pr.Codigo");
                strSql.AppendLine("                                                      and EstSim.Empresa in (" + empresasSomarEstoque + ")),0) ");
                strSql.AppendLine("          else 0 end, 0 as QuantComposicao ");
                // This row comes from Produtos rather than from stock, so it exists whenever the
                // product exists, even with no stock record, and then carries 0 from the isnull.
                strSql.AppendLine("    from Produtos Pr " + lock1 + " ");
                strSql.AppendLine("    left join EstoqueProduto EstPro " + lock1 + " on EstPro.CodProduto = Pr.Codigo");
                // The company filter sits in the ON clause of the left join, so records of
                // companies outside the list drop out of the sum while the product row itself
                // remains.
                strSql.AppendLine("                                            and EstPro.Empresa in (" + empresasSomarEstoque + ")");
                strSql.AppendLine("where Pr.Codigo = @Produto ");
                // Grouping by the product code collapses all of its stock records into one summed
                // row with FlagComposicao 0.
                strSql.AppendLine("group by Pr.Codigo");

                strSql.AppendLine("");
                // UNION ALL appends the component rows after the product row and removes no
                // duplicates. FlagComposicao is what tells the two kinds of row apart later on.
                strSql.AppendLine("UNION ALL ");
                // Per-component stock plus similar stock, built the same way. Min(C.Quantidade)
                // keeps a single quantity if a component is listed more than once.
                strSql.AppendLine("Select C.CodProdutoComp , 1 as FlagComposicao, isnull(Sum(EstPro.QuantEstoque),0) + ");
                strSql.AppendLine("    Case When @SoPrincipal = 0 then ");
                strSql.AppendLine("              isnull((Select Sum(EstSim.QuantEstoque) ");
                strSql.AppendLine("                       from EstoqueProduto EstSim " + lock1 + " ");
                strSql.AppendLine("                       Where EstSim.CodProduto in (select CodProdutoSimilar");
                strSql.AppendLine("                                                     from dbo.RetornaProdutosSimilares(C.CodProdutoComp)");
                // In this half the component is excluded inside the similars subquery itself
                // rather than by a separate condition on the stock record. The effect is the same:
                // only other members of its group are added.
                strSql.AppendLine("                                                     where codprodutoSImilar <> C.CodProdutoComp )");
                strSql.AppendLine("                                                    and EstSim.Empresa in (" + empresasSomarEstoque + ")) ,0)");
                strSql.AppendLine("       else 0 end  as QuantEstoque, Min(C.Quantidade) as QuantComposicao ");
                // Components are the ComposicaoProduto rows in which this product is
                // CodProdutoPrin. Each distinct CodProdutoComp becomes one row.
                strSql.AppendLine("From Composicaoproduto C " + lock1 + " ");
                strSql.AppendLine("Left Join EstoqueProduto EstPro " + lock1 + " on EstPro.CodProduto = C.CodProdutoComp");
                strSql.AppendLine("                                        and EstPro.Empresa in (" + empresasSomarEstoque + ")");
                // Rows with this fixed component code are left out of the work table, so such a
                // component never limits the kit's stock.
                strSql.AppendLine("where C.CodProdutocomp <> 8888888");
                strSql.AppendLine("  and C.CodProdutoprin = @Produto");
                // Zero quantities are left out so that the QuantEstoque / QuantComposicao division
                // below never divides by zero.
                strSql.AppendLine("  and C.Quantidade <> 0 ");
                // Grouping by component sums each component's stock records over the selected
                // companies into a single row for that component.
                strSql.AppendLine("group by C.CodProdutoComp ");
                #endregion


                strSql.AppendLine("");
                // The final select returns at most one row, for the product in @Produto, and only
                // when the exists test below finds composition rows.
                strSql.AppendLine("Select ");
                // There are three cases. Kits with TipoLote other than 0 take their total from
                // ViewEstoqueComposicao. Kits with TipoLote 0 can be built only as many times as
                // the scarcest component allows. Products not flagged as kits use their own row.
                // Example: 2 x A with stock 10 and 3 x B with stock 7 gives min(5, 2.33) = 2.33,
                // floored to 2.
                strSql.AppendLine("  Floor(Case when Pr.FlagMostrarEstoqueComposicao = 1 and Pr.TipoLote <> 0");
                // The view is summed over the same company list as the work table. When the view
                // has no rows for the kit the sum is null, and the C# mapping turns it into 0.
                strSql.AppendLine("                  then (select Sum(ViewEC.QuantEstoque)");
                strSql.AppendLine("                          from ViewEstoqueComposicao ViewEC " + lock1 + " ");
                strSql.AppendLine("                         where ViewEC.CodProduto = Pr.Codigo");
                strSql.AppendLine("                           and ViewEC.EmpresaEstoque in (" + empresasSomarEstoque + "))");
                // Kits with TipoLote 0 use the FlagComposicao 1 rows of @TempComposicao. If no
                // component survives the filters, Min is null and the value ends as 0 after
                // mapping.
                strSql.AppendLine("            when Pr.FlagMostrarEstoqueComposicao = 1 and Pr.TipoLote = 0");
                // A negative ratio, caused by a component with negative stock, gives 0 instead of
                // a negative kit stock.
                strSql.AppendLine("                 Then (Select Case When Min(T.QuantEstoque / T.QuantComposicao) < 0");
                strSql.AppendLine("                                   Then 0");
                // Floor runs both inside the Case and around it, so this branch always yields a
                // whole number of complete kits.
                strSql.AppendLine("                                   Else Floor(Min(T.QuantEstoque / T.QuantComposicao)) End");
                strSql.AppendLine("                        From @TempComposicao T ");
                strSql.AppendLine("                       Where T.FlagComposicao = 1)");
                // A product not flagged as a kit, even with composition rows, takes its own
                // FlagComposicao 0 row, which already includes similar stock when similars count.
                strSql.AppendLine("            Else (Select T.QuantEstoque from @TempComposicao T ");
                strSql.AppendLine("                   Where T.CodProduto = Pr.Codigo ");
                strSql.AppendLine("                     and FlagComposicao = 0)");
                strSql.AppendLine("            End ");
                strSql.AppendLine("       ) as QuantEstoque ");

                strSql.AppendLine("from Produtos Pr " + lock1 + " ");
                strSql.AppendLine("Where Pr.Codigo = @Produto");
                // Only products with at least one composition row return a row.
                strSql.AppendLine("  and exists(Select * from ComposicaoProduto Comp " + lock1 + " ");
                // The exists test looks up composition rows by CodProdutoPrin, the same key the
                // component half of the work table uses.
                strSql.AppendLine("              Where Comp.CodProdutoPrin = @Produto)");

                // Both parameters are bound once for the whole batch: @Produto for every product
                // filter and @SoPrincipal for both similar terms.
                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                // Calcula Estoque Virtual
                resultado.QtdEstoque = dt != null && dt.Rows.Count > 0 ? dt.Rows[0]["QuantEstoque"] != DBNull.Value ? Convert.ToInt32(dt.Rows[0]["QuantEstoque"]) : 0 : 0;
                // QtdEstoque and QtdEstoqueReal read the same floored column, so both hold the
                // same whole number.
                resultado.QtdEstoqueReal = dt != null && dt.Rows.Count > 0 ? dt.Rows[0]["QuantEstoque"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["QuantEstoque"]) : 0 : 0;

                // ZerarEstoqueVendaBloqueada is read with .Value, so it must be set or the call
                // ends in ApplicationException. A blocked sale with that option, or a negative
                // value, sends 0.
                if ((vendaBloqueada && ConfiguracaoGeral.ConfigPedido.ConfigAdicionais.ZerarEstoqueVendaBloqueada.Value) ||
                    resultado.QtdEstoque < 0)
                {
                    // Both fields are zeroed together, so the whole number and the decimal figure
                    // never disagree about a blocked or negative result.
                    resultado.QtdEstoque = 0;
                    resultado.QtdEstoqueReal = 0;
                }

                return resultado;
            }
            catch (Exception er)
            {
                // Only the inner message is kept. The error's type and stack trace are replaced by
                // the new ApplicationException.
                throw new ApplicationException("Erro ao obter estoque do Kit: " + er.Message);
            }
        }

        /// <summary>
        /// Computes a product's available stock for the configured company. Each returned row is
        /// one EstoqueProduto record of that company's stock company, and the loop below chooses
        /// which total to publish from configuration. With variacao true the grade columns are all
        /// 0 and PossuiGrade is 0.
        /// </summary>
        public ResultObterEstoque ObterEstoqueProduto(int _codProduto, int _codAnuncio, bool variacao, bool vendaBloqueada)
        {
            try
            {
                // This list fills every IN clause of the total columns below. Without SomarEstoque
                // it holds only the configured company's code.
                string empresasSomarEstoque = ObterEmpresasSomarEstoque();

                // lock1 is appended after each table name. On Firebird the single space keeps the
                // table name and its alias apart.
                string lock1 = Banco.TipoServidor == TipoBanco.SqlServer ? "with(nolock)" : " ";

                StringBuilder strSql = new StringBuilder();

                // The parameters @Codigo, @CodAnuncio, @Empresa and @NaoAbaterPendencia are added
                // only after the whole text is built.
                Dictionary<string, object> parans = new Dictionary<string, object>();

                // Obtem Estoque Real

                strSql.AppendLine("Select (Estoque.QuantEstoque - Estoque.QuantReservada) as QuantEstoque, ");
                // Stock of the whole similarity group in the row's own company, net of
                // reservations and, unless @NaoAbaterPendencia is set, net of pending quantities.
                strSql.AppendLine("       Coalesce((Select Sum(EPAux.QuantEstoque) - Sum(EPAux.QuantReservada) - ");
                // Pending quantities are subtracted inside this SQL sum only while
                // @NaoAbaterPendencia is 0, that is, while the option is off or unset.
                strSql.AppendLine("                 Case when @NaoAbaterPendencia = 0 then Sum(EPAux.QuantPendente) else 0 end ");
                strSql.AppendLine("                   from ProdutosSimilares SimAux " + lock1 + " ");
                strSql.AppendLine("                 left join EstoqueProduto EPAux " + lock1 + " on EPAux.CodProduto = SimAux.CodProduto");
                // The company condition is part of the join, so each group member contributes only
                // its record in the same company as the outer row.
                strSql.AppendLine("                                                         and EPAux.Empresa = Estoque.Empresa");
                strSql.AppendLine("                 where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as QuantEstoqueSimilar,");
                strSql.AppendLine("       Coalesce((Select Sum(EPAux.QuantReservadaEnt) ");
                strSql.AppendLine("                  from ProdutosSimilares SimAux " + lock1 + " ");
                strSql.AppendLine("                left join EstoqueProduto EPAux " + lock1 + " on EPAux.CodProduto = SimAux.CodProduto");
                strSql.AppendLine("                                                        and EPAux.Empresa = Estoque.Empresa");
                // This sums the incoming reservations of the whole similarity group, the product
                // included, in the row's company. The C# code adds it only with
                // ConsiderarReservaEntrada.
                strSql.AppendLine("                 where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as QuantReservadaEntSimilar,");
                // When @NaoAbaterPendencia is set this column is 0, so the later C# subtraction of
                // quantPendente removes nothing.
                strSql.AppendLine("       Case when @NaoAbaterPendencia = 0 then Estoque.QuantPendente else 0 end QuantPendente, ");
                // These are the incoming reservations of the outer record itself. They are added
                // in the non-SomarEstoque branch only when ConsiderarReservaEntrada is on.
                strSql.AppendLine("       Estoque.QuantReservadaEnt, ");
                // Totals over all companies returned by ObterEmpresasSomarEstoque: the product
                // alone, its similars other than itself, and the incoming reservations of each.
                // Only the SomarEstoque branch uses these.
                strSql.AppendLine("       Coalesce((Select Sum(EPProd.QuantEstoque) - Sum(EPProd.QuantReservada)");
                strSql.AppendLine("            from EstoqueProduto EPProd " + lock1 + " ");
                strSql.AppendLine("           where EPProd.CodProduto = Prod.Codigo");
                strSql.AppendLine("             and EPProd.Empresa in (" + empresasSomarEstoque + ") ");
                // The grouped scalar subquery yields no row when the product has no records in the
                // listed companies, and Coalesce turns that into 0.
                strSql.AppendLine("		   group by EPProd.CodProduto), 0) as TotalEstoqueProduto,");
                strSql.AppendLine("       Coalesce((Select Sum(EPAux.QuantEstoque) - Sum(EPAux.QuantReservada) - ");
                strSql.AppendLine("       Case when @NaoAbaterPendencia = 0 then Sum(EPAux.QuantPendente) else 0 end ");
                strSql.AppendLine("                   from ProdutosSimilares SimAux " + lock1 + " ");
                strSql.AppendLine("                 left join EstoqueProduto EPAux " + lock1 + " on EPAux.CodProduto = SimAux.CodProduto");
                // The exclusion sits in the left join's ON clause. The product's own similarity
                // row therefore remains but joins no stock and adds nothing, so only the other
                // members' stock is summed.
                strSql.AppendLine("                                                         and EPAux.CodProduto <> Prod.Codigo");
                strSql.AppendLine("                                                        and EPAux.Empresa in (" + empresasSomarEstoque + ")");
                strSql.AppendLine("                 Where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as TotalEstoqueSimilar,");
                strSql.AppendLine("       Coalesce((Select Sum(EPProd.QuantReservadaEnt) ");
                strSql.AppendLine("            from EstoqueProduto EPProd " + lock1 + " ");
                strSql.AppendLine("           where EPProd.CodProduto = Prod.Codigo");
                strSql.AppendLine("             and EPProd.Empresa in (" + empresasSomarEstoque + ") ");
                strSql.AppendLine("		   group by EPProd.CodProduto), 0) as TotalQuantReservadaEntProduto,");
                strSql.AppendLine("       Coalesce((Select Sum(EPAux.QuantReservadaEnt)");
                strSql.AppendLine("                   from ProdutosSimilares SimAux " + lock1 + " ");
                strSql.AppendLine("                 left join EstoqueProduto EPAux " + lock1 + " on EPAux.CodProduto = SimAux.CodProduto");
                strSql.AppendLine("                                                         and EPAux.CodProduto <> Prod.Codigo");
                strSql.AppendLine("                                                        and EPAux.Empresa in (" + empresasSomarEstoque + ")");
                strSql.AppendLine("                 Where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as TotalQuantReservadaEntSimilar,");

                // With variacao true, the four grade columns and PossuiGrade are emitted as
                // constant 0, so none of the grade subqueries run.
                if (!variacao)
                {
                    // Grade variations of this anuncio. QuantEstoqueAux is stock in the row's
                    // company and TotalEstoqueAuxiliar is stock across the selected companies,
                    // each with its matching incoming reservations.
                    strSql.AppendLine("       Coalesce((Select Sum(EPAux1.QuantEstoque) - Sum(EPAux1.QuantReservada) -");
                    strSql.AppendLine("   Case When @NaoAbaterPendencia = 0 then Sum(EPAux1.QuantPendente) else 0 end ");
                    strSql.AppendLine("	               from ProdutosAnuncioGrade Grades " + lock1 + " ");
                    // Grade rows link the parent product and its anuncio to each variation product
                    // through CodProdutoMov. Stock is read from those variation products, not from
                    // the parent.
                    strSql.AppendLine("			     left join EstoqueProduto EPAux1 " + lock1 + " on EPAux1.CodProduto = Grades.CodProdutoMov");
                    strSql.AppendLine("			                                                 and EPAux1.Empresa = Estoque.Empresa");
                    strSql.AppendLine("			   where Grades.CodProdutoPrinc = Prod.Codigo");
                    strSql.AppendLine("			     and Grades.CodAnuncio = @CodAnuncio");
                    // Grouping by parent and anuncio gives one total for that anuncio, or no row
                    // when it has no grade, which Coalesce turns into 0.
                    strSql.AppendLine("			   Group By Grades.CodProdutoPrinc, Grades.CodAnuncio), 0) as QuantEstoqueAux,");

                    strSql.AppendLine("       Coalesce((Select Sum(EPAux1.QuantEstoque) - Sum(EPAux1.QuantReservada) -");
                    strSql.AppendLine("        Case when @NaoAbaterPendencia = 0 then Sum(EPAux1.QuantPendente) else 0 end ");
                    strSql.AppendLine("	               from ProdutosAnuncioGrade Grades1 " + lock1 + " ");
                    strSql.AppendLine("			     left join EstoqueProduto EPAux1 " + lock1 + " on EPAux1.CodProduto = Grades1.CodProdutoMov");
                    // This is the same grade sum taken across every selected company instead of
                    // only the outer row's company.
                    strSql.AppendLine("			                                             and EPAux1.Empresa in (" + empresasSomarEstoque + ")");
                    strSql.AppendLine("			   where Grades1.CodProdutoPrinc = Prod.Codigo");
                    strSql.AppendLine("			     and Grades1.CodAnuncio = @CodAnuncio");
                    strSql.AppendLine("			   Group By Grades1.CodProdutoPrinc, Grades1.CodAnuncio), 0) as TotalEstoqueAuxiliar, ");

                    strSql.AppendLine("       Coalesce((Select Sum(EPAux1.QuantReservadaEnt) ");
                    strSql.AppendLine("	               from ProdutosAnuncioGrade Grades " + lock1 + " ");
                    strSql.AppendLine("			     left join EstoqueProduto EPAux1 " + lock1 + " on EPAux1.CodProduto = Grades.CodProdutoMov");
                    strSql.AppendLine("			                                                 and EPAux1.Empresa = Estoque.Empresa");
                    strSql.AppendLine("			   where Grades.CodProdutoPrinc = Prod.Codigo");
                    strSql.AppendLine("			     and Grades.CodAnuncio = @CodAnuncio");
                    strSql.AppendLine("			   Group By Grades.CodProdutoPrinc, Grades.CodAnuncio), 0) as QuantReservadaEntAux,");

                    strSql.AppendLine("       Coalesce((Select Sum(EPAux1.QuantReservadaEnt)");
                    strSql.AppendLine("	               from ProdutosAnuncioGrade Grades1 " + lock1 + " ");
                    strSql.AppendLine("			     left join EstoqueProduto EPAux1 " + lock1 + " on EPAux1.CodProduto = Grades1.CodProdutoMov");
                    strSql.AppendLine("			                                             and EPAux1.Empresa in (" + empresasSomarEstoque + ")");
                    strSql.AppendLine("			   where Grades1.CodProdutoPrinc = Prod.Codigo");
                    strSql.AppendLine("			     and Grades1.CodAnuncio = @CodAnuncio");
                    strSql.AppendLine("			   Group By Grades1.CodProdutoPrinc, Grades1.CodAnuncio), 0) as TotalQuantReservadaEntAux, ");

                }
                else
                    strSql.AppendLine(" 0 as QuantEstoqueAux, 0 as TotalEstoqueAuxiliar, 0 as QuantReservadaEntAux, 0 as TotalQuantReservadaEntAux, ");

                // PossuiGrade is 1 when this anuncio has at least one grade row. The loop uses it
                // for the rule that applies when only the main product counts.
                if (!variacao)
                {
                    strSql.AppendLine("       Case When Exists(Select CodProdutoPrinc from ProdutosAnuncioGrade " + lock1 + " ");
                    strSql.AppendLine("                        where CodProdutoPrinc = Prod.Codigo");
                    strSql.AppendLine("                          and CodAnuncio = @CodAnuncio) then 1 else 0 end PossuiGrade ");
                }
                else
                    strSql.AppendLine(" 0 as PossuiGrade ");

                // Rows come from EstoqueProduto. A product with no stock record in the stock
                // company therefore yields no rows, the loop never runs, and the result is 0.
                strSql.AppendLine("from EstoqueProduto Estoque " + lock1 + " ");
                // Emp is joined on the configured company only to find its EmpresaEstoque; the
                // WHERE then keeps that stock company's record.
                strSql.AppendLine("left join Empresas Emp " + lock1 + " on Emp.Codigo = @Empresa");
                // Prod is joined only for its code and its CodSimilaridade, which the similar and
                // total subqueries above rely on.
                strSql.AppendLine("left join Produtos Prod " + lock1 + " on Prod.Codigo = Estoque.CodProduto");
                strSql.AppendLine("where Estoque.CodProduto = @Codigo");
                // If the configured company has no Empresas row, EmpresaEstoque is null, this
                // comparison is never true, and no rows come back.
                strSql.AppendLine("  and Estoque.Empresa = Emp.EmpresaEstoque");

                parans.Add("@Codigo", _codProduto);
                parans.Add("@CodAnuncio", _codAnuncio);
                // @Empresa is the configured company, not the stock company. The Emp join maps one
                // to the other before the WHERE filters on it.
                parans.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                // GetValueOrDefault(false) means an unset option keeps pending quantities
                // subtracted.
                parans.Add("@NaoAbaterPendencia", ConfiguracaoGeral.ConfigProduto.NaoAbaterPendenciaDoEstoque.GetValueOrDefault(false));

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                // A null table gives zero. An empty table also ends with zero, because the loop
                // never runs.
                if (dt == null)
                    return new ResultObterEstoque { QtdEstoque = 0, QtdEstoqueReal = 0 };

                // Estoque Disponível em Memória
                Int32 estoqueDisponivel = 0;
                // The decimal accumulator follows the int one step for step. Only the int value is
                // tested in the final negative check, and both are zeroed together.
                Decimal estoqueDisponivelReal = 0;

                // Each row is one EstoqueProduto record. The WHERE usually admits a single record
                // per product and stock company, so the loop typically runs once.
                foreach (DataRow row in dt.Rows)
                {
                    // Convert.ToInt32 on a decimal rounds to the nearest whole number, ties to
                    // even (2.5 gives 2, 3.5 gives 4). The *Real variables keep the fraction.
                    // Every int/decimal pair below follows this rule.
                    int estoqueProd = row["QuantEstoque"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoque"]) : 0;
                    decimal estoqueProdReal = row["QuantEstoque"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoque"]) : 0;
                    int estoqueSimilar = row["QuantEstoqueSimilar"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueSimilar"]) : 0;
                    decimal estoqueSimilarReal = row["QuantEstoqueSimilar"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoqueSimilar"]) : 0;
                    int estoqueAux = row["QuantEstoqueAux"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueAux"]) : 0;
                    decimal estoqueAuxReal = row["QuantEstoqueAux"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoqueAux"]) : 0;
                    int quantPendente = row["QuantPendente"] != DBNull.Value ? Convert.ToInt32(row["QuantPendente"]) : 0;
                    decimal quantPendenteReal = row["QuantPendente"] != DBNull.Value ? Convert.ToDecimal(row["QuantPendente"]) : 0;
                    int quantReservadaEnt = row["QuantReservadaEnt"] != DBNull.Value ? Convert.ToInt32(row["QuantReservadaEnt"]) : 0;
                    decimal quantReservadaEntReal = row["QuantReservadaEnt"] != DBNull.Value ? Convert.ToDecimal(row["QuantReservadaEnt"]) : 0;
                    int quantReservadaEntSimilar = row["QuantReservadaEntSimilar"] != DBNull.Value ? Convert.ToInt32(row["QuantReservadaEntSimilar"]) : 0;
                    decimal quantReservadaEntSimilarReal = row["QuantReservadaEntSimilar"] != DBNull.Value ? Convert.ToDecimal(row["QuantReservadaEntSimilar"]) : 0;
                    int quantReservadaEntAux = row["QuantReservadaEntAux"] != DBNull.Value ? Convert.ToInt32(row["QuantReservadaEntAux"]) : 0;
                    decimal quantReservadaEntAuxReal = row["QuantReservadaEntAux"] != DBNull.Value ? Convert.ToDecimal(row["QuantReservadaEntAux"]) : 0;
                    int quantTotalEstoque = row["TotalEstoqueProduto"] != DBNull.Value ? Convert.ToInt32(row["TotalEstoqueProduto"]) : 0;
                    decimal quantTotalEstoqueReal = row["TotalEstoqueProduto"] != DBNull.Value ? Convert.ToDecimal(row["TotalEstoqueProduto"]) : 0;
                    int quantTotalSimilar = row["TotalEstoqueSimilar"] != DBNull.Value ? Convert.ToInt32(row["TotalEstoqueSimilar"]) : 0;
                    decimal quantTotalSimilarReal = row["TotalEstoqueSimilar"] != DBNull.Value ? Convert.ToDecimal(row["TotalEstoqueSimilar"]) : 0;
                    int quantTotalAux = row["TotalEstoqueAuxiliar"] != DBNull.Value ? Convert.ToInt32(row["TotalEstoqueAuxiliar"]) : 0;
                    decimal quantTotalAuxReal = row["TotalEstoqueAuxiliar"] != DBNull.Value ? Convert.ToDecimal(row["TotalEstoqueAuxiliar"]) : 0;
                    int quantReservadaEntProduto = row["TotalQuantReservadaEntProduto"] != DBNull.Value ? Convert.ToInt32(row["TotalQuantReservadaEntProduto"]) : 0;
                    decimal quantReservadaEntProdutoReal = row["TotalQuantReservadaEntProduto"] != DBNull.Value ? Convert.ToDecimal(row["TotalQuantReservadaEntProduto"]) : 0;
                    int quantReservadaEntTotalSimilar = row["TotalQuantReservadaEntSimilar"] != DBNull.Value ? Convert.ToInt32(row["TotalQuantReservadaEntSimilar"]) : 0;
                    decimal quantReservadaEntSimilarTotalReal = row["TotalQuantReservadaEntSimilar"] != DBNull.Value ? Convert.ToDecimal(row["TotalQuantReservadaEntSimilar"]) : 0;
                    int quantReservadaEntTotalAux = row["TotalQuantReservadaEntAux"] != DBNull.Value ? Convert.ToInt32(row["TotalQuantReservadaEntAux"]) : 0;
                    decimal quantReservadaEntAuxTotalReal = row["TotalQuantReservadaEntAux"] != DBNull.Value ? Convert.ToDecimal(row["TotalQuantReservadaEntAux"]) : 0;
                    // A null PossuiGrade reads as false, so no grade rule applies for that row.
                    bool possuiGrade = row["PossuiGrade"] != DBNull.Value && Convert.ToBoolean(row["PossuiGrade"]);

                    // NaoConsiderarQtdPendente is read with .Value, so it must be set or the call
                    // ends in ApplicationException. It removes the pending quantity from the C#
                    // subtraction, while @NaoAbaterPendencia removes it inside the SQL sums.
                    if (ConfiguracaoGeral.ConfigPedido.ConfigAdicionais.NaoConsiderarQtdPendente.Value)
                    {
                        quantPendente = 0;
                        quantPendenteReal = 0;
                    }

                    // Later steps override earlier ones. Similar-group stock replaces the
                    // product's own stock when it is positive, unless only the main product
                    // counts. Grade stock then replaces both when it is positive.
                    if (!ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
                    {
                        // A group total of 0 or less leaves the product's own stock in place.
                        // Example: own stock 4 with a group total of 10 gives 10, because the
                        // group figure replaces own stock rather than adding to it.
                        if (estoqueSimilar > 0)
                        {
                            estoqueProd = estoqueSimilar;
                            estoqueProdReal = estoqueSimilarReal;
                            // Incoming reservations are added only together with the override they
                            // belong to. An unset ConsiderarReservaEntrada counts as off.
                            if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                            {
                                estoqueProd += quantReservadaEntSimilar;
                                estoqueProdReal += quantReservadaEntSimilarReal;
                            }
                        }
                    }

                    // The grade override applies whatever SomenteProdutoPrincipal says.
                    if (estoqueAux > 0)
                    {
                        // Grade stock in the row's company replaces whatever came before it.
                        // Example: own stock 4, group 10 and grade 9 give 9.
                        estoqueProd = estoqueAux;
                        estoqueProdReal = estoqueAuxReal;
                        if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                        {
                            estoqueProd += quantReservadaEntAux;
                            estoqueProdReal += quantReservadaEntAuxReal;
                        }
                    }

                    // With SomarEstoque the value is assigned, not accumulated, so when several
                    // rows come back the last row decides. The product's own total gets the similar
                    // total added when it is positive and similars count; else a positive grade
                    // total replaces it. Example: total 20, pending 4,
                    // incoming 5 with ConsiderarReservaEntrada gives 20 - 4 + 5 = 21.
                    if (ConfiguracaoGeral.ConfigProduto.SomarEstoque)
                    {
                        // The total is already net of reservations in SQL, and pending is
                        // subtracted here. When NaoConsiderarQtdPendente is on, quantPendente was
                        // set to 0 above and nothing is removed.
                        estoqueDisponivel = (quantTotalEstoque - quantPendente);
                        estoqueDisponivelReal = (quantTotalEstoqueReal - quantPendenteReal);

                        if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                        {
                            estoqueDisponivel += quantReservadaEntProduto;
                            estoqueDisponivelReal += quantReservadaEntProdutoReal;
                        }

                        // When only the main product counts, this branch skips both the similar
                        // total and the grade total. The grade rule further down may still apply.
                        if (!ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
                        {

                            // A positive total of the other similars is added, not substituted.
                            // Example: own total 20, similars 6 and pending 4 give 20 - 4 + 6 =
                            // 22.
                            if (quantTotalSimilar > 0)
                            {
                                estoqueDisponivel += quantTotalSimilar;
                                estoqueDisponivelReal += quantTotalSimilarReal;

                                if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                                {
                                    estoqueDisponivel += quantReservadaEntTotalSimilar;
                                    estoqueDisponivelReal += quantReservadaEntSimilarTotalReal;
                                }
                            }
                            else
                            {
                                // The grade total is consulted only when the similar total is not
                                // positive. It then replaces the product total, and pending is
                                // subtracted from it.
                                if (quantTotalAux > 0)
                                {
                                    // Example: grade total 12 with pending 2 gives 10, plus the
                                    // grade's incoming reservations when ConsiderarReservaEntrada
                                    // is on.
                                    estoqueDisponivel = quantTotalAux - quantPendente;
                                    estoqueDisponivelReal = quantTotalAuxReal - quantPendenteReal;

                                    if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                                    {
                                        estoqueDisponivel += quantReservadaEntTotalAux;
                                        estoqueDisponivelReal += quantReservadaEntAuxTotalReal;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Soma o estoque de cada Produto
                        estoqueDisponivel += (estoqueProd - quantPendente);
                        // Without SomarEstoque each row adds its own net stock. Example:
                        // estoqueProd 10, pending 2, incoming 3 with ConsiderarReservaEntrada
                        // gives 10 - 2 + 3 = 11.
                        estoqueDisponivelReal += (estoqueProdReal - quantPendenteReal);

                        // Row-level incoming reservations apply only in this branch. The
                        // SomarEstoque branch uses the all-company reservation totals instead.
                        if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                        {
                            estoqueDisponivel += quantReservadaEnt;
                            estoqueDisponivelReal += quantReservadaEntReal;
                        }
                    }

                    // Se for Apenas o principal puxa o estoque dele mesmo e somar o estoque do anuncio auxiliar
                    if (ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal & possuiGrade)
                    {
                        // When only the main product counts and the anuncio has a grade, a
                        // positive grade total over all selected companies replaces everything
                        // above.
                        if (quantTotalAux > 0)
                        {
                            // Example: grade total 15 with pending 3 gives 12, whatever
                            // SomarEstoque produced before this step.
                            estoqueDisponivel = quantTotalAux - quantPendente;
                            estoqueDisponivelReal = quantTotalAuxReal - quantPendenteReal;

                            if (ConfiguracaoGeral.ConfigProduto.ConsiderarReservaEntrada.GetValueOrDefault(false))
                            {
                                estoqueDisponivel += quantReservadaEntTotalAux;
                                estoqueDisponivelReal += quantReservadaEntAuxTotalReal;
                            }
                        }
                    }
                }

                // Same final rule as the kit path. A blocked sale (when the option is on) or a
                // negative total sends 0 for both values.
                if ((vendaBloqueada && ConfiguracaoGeral.ConfigPedido.ConfigAdicionais.ZerarEstoqueVendaBloqueada.Value) ||
                    estoqueDisponivel < 0)
                {
                    estoqueDisponivel = 0;
                    estoqueDisponivelReal = 0;
                }

                // QtdEstoque is built from rounded int parts and QtdEstoqueReal from the exact
                // decimals, so the two can differ by the rounding of each part.
                return new ResultObterEstoque { QtdEstoque = estoqueDisponivel, QtdEstoqueReal = estoqueDisponivelReal };
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter estoque do produto: " + er.Message);
            }
        }

        /// <summary>
        /// Builds the company list for IN clauses. Each entry is read up to its first '-', and
        /// entries whose leading part is not a positive integer are skipped. Without SomarEstoque,
        /// or with no list, only the configured company is used. Example: {"1-A", "x", "4-B"} gives
        /// "1, 4".
        /// </summary>
        private string ObterEmpresasSomarEstoque()
        {
            // The method starts from an empty string and builds a comma-separated list with no
            // trailing comma.
            string empresasSomarEstoque = string.Empty;

            // All three conditions must hold for the configured list to be used. If any one fails,
            // the else branch returns the configured company alone.
            if (ConfiguracaoGeral.ConfigProduto.Empresas != null && ConfiguracaoGeral.ConfigProduto.Empresas.Count > 0 && ConfiguracaoGeral.ConfigProduto.SomarEstoque)
            {
                foreach (string emp in ConfiguracaoGeral.ConfigProduto.Empresas)
                {
                    // Split on '-' keeps the text before the first dash, and an entry with no dash
                    // is taken whole. Example: "3 - Filial" gives "3 ", which int.TryParse reads
                    // as 3 because surrounding spaces are allowed.
                    string[] split = emp.Split('-');
                    int empresa;
                    // A failed parse leaves 0 in empresa, and the positive check below discards
                    // it.
                    int.TryParse(split[0], out empresa);
                    if (empresa > 0)
                    {
                        // The first company is written bare and each later one with a leading
                        // comma and space. Example: 1 then 4 gives "1, 4".
                        if (string.IsNullOrEmpty(empresasSomarEstoque))
                            empresasSomarEstoque = empresa.ToString();
                        else
                            empresasSomarEstoque += ", " + empresa.ToString();
                    }
                }
            }
            else
                empresasSomarEstoque = ConfiguracaoGeral.Empresa.Codigo.ToString();
            // The returned text is placed as-is inside IN (...) lists by both stock methods.
            return empresasSomarEstoque;
        }

        /// <summary>
        /// Looks up a brand by code; a null code is searched as an empty string. Returns null when
        /// nothing is found.
        /// </summary>
        public Marca ObterMarca(string codigo)
        {
            StringBuilder strSql = new StringBuilder();
            // Passing an empty string instead of null keeps the parameter a bound text value.
            Dictionary<string, Object> parans = new Dictionary<string, object>
            {
                { "@Codigo", codigo ?? string.Empty }
            };

            // TransacaoEmpresas is selected so the shared row mapper can fill it. That mapper also
            // accepts rows without the column.
            strSql.AppendLine("Select Codigo, Observacao, TransacaoEmpresas, ");
            // NomeMarca prefers DescricaoSite. A null or empty DescricaoSite falls back to Nome,
            // since null <> '' is not true.
            strSql.Append("   (Case When DescricaoSite <> '' Then ");
            // NomeMarca is the alias the row mapper reads for the brand's name.
            strSql.AppendLine("    DescricaoSite Else Nome End) as NomeMarca ");

            // When the column is absent a constant is selected, so ObterMarca(DataRow) can always
            // read RefMarcaECommerce.
            if (Geral.ExisteCampoRefMarcaECommerce)
                strSql.AppendLine(", IsNull(RefMarcaECommerce, '') as RefMarcaECommerce ");
            else
                strSql.AppendLine(", '' as RefMarcaECommerce ");

            if (Banco.TipoServidor == TipoBanco.Firebird)
                strSql.AppendLine("From Marcas ");
            else
                strSql.AppendLine("From Marcas with(nolock) ");

            // Brand codes are text, so the match is a string comparison against the bound
            // parameter.
            strSql.AppendLine(" Where Codigo = @Codigo");

            try
            {
                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                // Only the first matching row is mapped into a Marca.
                if (dt != null && dt.Rows.Count > 0)
                {
                    return ObterMarca(dt.Rows[0]);
                }
                else
                    return null;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter marca do produto. " + er.Message);
            }
        }

        /// <summary>
        /// Groups already linked to the site (IdSite &gt; 0), filtered by the base class's
        /// updated-transaction condition.
        /// </summary>
        public List<Grupo> ObterGruposSincronizados()
        {
            StringBuilder strSql = new StringBuilder();

            // IdSite is cast to varchar so the mapper always receives text, whatever the column's
            // stored type.
            strSql.AppendLine(" Select Codigo, Nome, Cast(IdSite as varchar(50)) as IdSite, TransacaoEmpresas");

            if (Banco.TipoServidor == TipoBanco.Firebird)
                strSql.AppendLine("     From Grupos");
            else
                strSql.AppendLine("     From Grupos with(nolock) ");

            // Groups with IdSite 0 or null are excluded here, because null > 0 is never true.
            strSql.AppendLine(" Where IdSite > 0");
            // The condition text comes from the base class and follows the IdSite condition
            // directly in the statement.
            strSql.AppendLine(ComandoCondicaoTransacaoAtualizada(string.Empty, true));

            try
            {
                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString());
                // ObterGrupos turns a null table into an empty list, so this method never returns
                // null.
                List<Grupo> grupos = ObterGrupos(dt);

                return grupos;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter as grupos sincronizados. " + er.Message);
            }
        }

        /// <summary>
        /// Same selection, using the pending-status condition from the base class instead.
        /// </summary>
        public List<Grupo> ObterGruposPendentesSincronizacao()
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine(" Select Codigo, Nome, Cast(IdSite as varchar(50)) as IdSite, TransacaoEmpresas");

            if (Banco.TipoServidor == TipoBanco.Firebird)
                strSql.AppendLine("     From Grupos");
            else
                strSql.AppendLine("     From Grupos with(nolock) ");

            strSql.AppendLine(" Where IdSite > 0");
            // Only this appended base-class condition differs from ObterGruposSincronizados. The
            // columns and the mapping are the same.
            strSql.AppendLine(ComandoCondicaoStatusTransacao(string.Empty, true));

            try
            {
                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString());
                List<Grupo> grupos = ObterGrupos(dt);

                return grupos;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter as grupos pendentes de sincronização. " + er.Message);
            }
        }

        /// <summary>
        /// Returns null when the code is not found, including code 0.
        /// </summary>
        public Grupo ObterGrupo(int codigo)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("Select Codigo, Nome, Cast(IdSite as varchar(50)) as IdSite, TransacaoEmpresas");

            if (Banco.TipoServidor == TipoBanco.Firebird)
                strSql.AppendLine(" From Grupos");
            else
                strSql.AppendLine(" From Grupos with(nolock)");

            // The integer is formatted straight into the text, so only digits and an optional
            // minus sign can reach the SQL.
            strSql.AppendLine(string.Format(" Where Codigo = {0}", codigo));

            try
            {
                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString());
                // A code with no match gives null. ObterDadosProduto stores that null in Grupo and
                // also checks it before reading the group's IdSite.
                if (dt != null && dt.Rows.Count > 0)
                {
                    return ObterGrupo(dt.Rows[0]);
                }
                else
                    return null;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter grupo do produto. " + er.Message);
            }
        }

        /// <summary>
        /// Writes the site id back and sets the transaction status; a null IdSite is stored as an
        /// empty string. Returns false when no row had that code.
        /// </summary>
        public bool AtualizarProduto(Produto produto)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>
            {
                { "@IdSite", produto.IdSite ?? string.Empty }
            };

            strSql.AppendLine("Update Produtos");
            // The base class builds the Set clause from TransacaoEmpresas, and the next line
            // extends it with a leading comma.
            strSql.AppendLine(ComandoSetarStatusTransacao(produto.TransacaoEmpresas));
            strSql.AppendLine(", IdProdutoSite = @IdSite");
            // Codigo is an int and is formatted straight into the WHERE clause.
            strSql.AppendLine(string.Format(" Where Codigo = {0}", produto.Codigo));

            try
            {
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                // Any positive affected count, including more than one row, returns true.
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar produto no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// Copies the gross weight and the three dimensions from the object into the Produtos row
        /// with the same code, and returns true when a row changed. Transaction status is not
        /// touched. The values are written exactly as they are held on the object.
        /// </summary>
        public bool AtualizarDadosProdutoImportadoSite(Produto produto)
        {
            StringBuilder strSql = new StringBuilder();

            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                strSql.AppendLine("Update Produtos ");
                strSql.AppendLine(" Set PesoBruto = @Peso, Altura = @Altura, ");
                strSql.AppendLine(" Largura = @Largura, Comprimento = @Comprimento ");
                strSql.AppendLine("Where Codigo = @Codigo");

                parans.Add("@Peso", produto.PesoBruto);
                parans.Add("@Altura", produto.Altura);
                parans.Add("@Largura", produto.Largura);
                parans.Add("@Comprimento", produto.Comprimento);
                parans.Add("@Codigo", produto.Codigo);

                // ExecuteNonQuery's affected count decides the result, and 0 means no product had
                // that code.
                return ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans) > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar produto no IXVINIA2003. " + er.Message);
            }
        }

        /// <summary>
        /// Changes only the transaction status.
        /// </summary>
        public bool AtualizarProdutoTransacao(Produto produto)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("Update Produtos");
            // The overload with no argument builds a Set clause that changes only the status, with
            // no site id.
            strSql.AppendLine(ComandoSetarStatusTransacao());
            strSql.AppendLine(string.Format(" Where Codigo = {0}", produto.Codigo));

            try
            {
                // No parameters are bound, because the code is already formatted into the text.
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString());
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar produto no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// Writes a group's site id and transaction status. Unlike AtualizarProduto, IdSite is
        /// bound exactly as given, with no empty-string replacement. Returns false when no group
        /// had that code.
        /// </summary>
        public bool AtualizarGrupo(Grupo grupo)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>
            {
                { "@IdSite", grupo.IdSite }
            };

            strSql.AppendLine("Update Grupos");
            strSql.AppendLine(ComandoSetarStatusTransacao(grupo.TransacaoEmpresas));
            strSql.AppendLine(", IdSite = @IdSite");
            // The integer code is formatted inside quotes, so the engine compares it as text
            // against the group's code column.
            strSql.AppendLine(string.Format(" Where Codigo = '{0}'", grupo.Codigo));

            try
            {
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar grupo no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// Status-only counterpart of AtualizarGrupo. It uses the no-argument Set clause and the
        /// same quoted code match.
        /// </summary>
        public bool AtualizarGrupoTransacao(Grupo grupo)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("Update Grupos");
            strSql.AppendLine(ComandoSetarStatusTransacao());
            strSql.AppendLine(string.Format(" Where Codigo = '{0}'", grupo.Codigo));

            try
            {
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString());
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar grupo no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// The site id goes into RefMarcaECommerce when that column exists, otherwise into
        /// Observacao. ObterMarca(DataRow) reads both and prefers RefMarcaECommerce.
        /// </summary>
        public bool AtualizarMarca(Marca marca)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            strSql.AppendLine(" Update Marcas");
            strSql.AppendLine(ComandoSetarStatusTransacao(marca.TransacaoEmpresas));

            // The same column flag decides both where the id is written here and what ObterMarca
            // selects, so writes and reads stay in step.
            if (Geral.ExisteCampoRefMarcaECommerce)
                strSql.AppendLine(", RefMarcaECommerce = @IdSite");
            else
                strSql.AppendLine(", Observacao = @IdSite");

            strSql.AppendLine(" Where Codigo = @Codigo");

            // Both IdSite and Codigo are bound as given, with no null replacement, unlike
            // AtualizarMarcaTransacao.
            parans.Add("@IdSite", marca.IdSite);
            parans.Add("@Codigo", marca.Codigo);
            try
            {
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar marca no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// Changes only the transaction status of one brand, binding the code as text. A null code
        /// is sent as an empty string.
        /// </summary>
        public bool AtualizarMarcaTransacao(Marca marca)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>
            {
                { "@Codigo", marca.Codigo ?? string.Empty }
            };

            strSql.AppendLine(" Update Marcas");
            strSql.AppendLine(ComandoSetarStatusTransacao());
            strSql.AppendLine(" Where Codigo = @Codigo");

            try
            {
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar marca no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// Marks stock records for sending in the configured company's stock company: the product
        /// alone, or for a kit the kit plus all its components. The return value says whether this
        /// first update touched a row.
        /// </summary>
        public Boolean AtualizarTransacaoEstoqueProduto(Produto produto, Int32 empresa)
        {
            Dictionary<string, Object> parans = new Dictionary<string, object>();
            StringBuilder strSql = new StringBuilder();

            #region Atualiza Sinc do próprio Produto
            strSql.AppendLine(" Update EstoqueProduto");
            // Every matched stock record receives the status built from the product's
            // TransacaoEmpresas.
            strSql.AppendLine(ComandoSetarStatusTransacao(produto.TransacaoEmpresas));
            // The subquery maps the given company to its stock company, so records of all other
            // companies are left untouched.
            strSql.AppendLine(" Where Empresa = (Select EmpresaEstoque From Empresas");
            strSql.AppendLine("                   Where Codigo = @Empresa)");

            if (!produto.EhKit)
            {
                strSql.AppendLine(" and CodProduto = @Produto");
            }
            else
            {
                // For a kit, the kit's own record and each component's record in that company are
                // marked by this single statement.
                strSql.AppendLine(" and (CodProduto = @Produto or ");
                strSql.AppendLine("      CodProduto in (Select Comp.CodProdutoComp from Composicaoproduto Comp");
                strSql.AppendLine("                     Where Comp.CodProdutoPrin = @Produto)");
                strSql.AppendLine("     )");
            }

            // @Empresa is also used again by the similar update further down.
            parans.Add("@Empresa", empresa);
            parans.Add("@Produto", produto.Codigo);

            try
            {
                // result counts the records marked by this first statement, with kit components
                // included.
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);

                #endregion

                #region Atualiza Sinc do Similar caso tenha

                // Similars are re-marked only when the product has a similarity group and similars
                // count. Any failure here is swallowed, and the return value reflects only the
                // first update.
                if (produto.CodSimilaridade > 0 && !ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
                {
                    // The builder and the dictionary are reused. Clearing the text and swapping
                    // @Produto for @Similar prepares the second statement.
                    strSql.Clear();
                    parans.Remove("@Produto");
                    parans.Add("@Similar", produto.CodSimilaridade);

                    strSql.AppendLine(" Update EstoqueProduto");
                    // On SQL Server, SET expressions read pre-update values, so
                    // MontaTransacaoEmpresas receives the old StatusTransacao, not 3. Firebird
                    // calls it as a selectable procedure; SQL Server calls it as a scalar
                    // function.
                    strSql.AppendLine("   Set StatusTransacao = 3, ");

                    // PosicaoTransacao is concatenated into the call as a literal rather than
                    // bound as a parameter.
                    if (Banco.TipoServidor == TipoBanco.Firebird)
                    {
                        strSql.Append(" TransacaoEmpresas = (select novatransacaoempresa");
                        strSql.Append(" from MontaTransacaoEmpresas(EstoqueProduto.StatusTransacao, ");
                        strSql.AppendLine(" EstoqueProduto.TransacaoEmpresas, " + ConfiguracaoGeral.PosicaoTransacao + ")) ");
                    }
                    else
                    {
                        strSql.Append(" TransacaoEmpresas = dbo.MontaTransacaoEmpresas(EstoqueProduto.StatusTransacao, ");
                        strSql.AppendLine("EstoqueProduto.TransacaoEmpresas, " + ConfiguracaoGeral.PosicaoTransacao + ") ");
                    }

                    // The stock-company restriction is the same as in the first update.
                    strSql.AppendLine(" Where EstoqueProduto.Empresa = (Select EmpresaEstoque From Empresas");
                    strSql.AppendLine("                   Where Empresas.Codigo = @Empresa)");
                    // Every product listed in the similarity group is marked, the product itself
                    // included when it is listed.
                    strSql.AppendLine("   and Exists(Select CodProduto from ProdutosSimilares");
                    strSql.AppendLine("               where CodSimilaridade = @Similar");
                    strSql.AppendLine("                 and CodProduto = EstoqueProduto.CodProduto)");

                    try
                    {
                        ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar o campo transação da tabela estoque produto no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// Marks only the kit's components, not the kit itself.
        /// </summary>
        public Boolean AtualizarTransacaoEstoqueKit(Produto produto, int empresa)
        {
            // Row-limit keyword for each engine: top on SQL Server, first on Firebird.
            string top = Banco.TipoServidor == TipoBanco.SqlServer ? "top" : "first";
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>
            {
                {"@Empresa", empresa },
                {"@Codigo", produto.Codigo }
            };

            try
            {
                strSql.AppendLine("Update EstoqueProduto ");
                // The status comes from the kit's TransacaoEmpresas and is applied to each
                // component's record.
                strSql.AppendLine(ComandoSetarStatusTransacao(produto.TransacaoEmpresas));
                // The row-limit keyword makes the subquery return a single EmpresaEstoque value.
                strSql.AppendLine(" Where Empresa = (select " + top + " 1 EmpresaEstoque ");
                strSql.AppendLine("                     from Empresas where Codigo = @Empresa)");
                // The kit's own record is not in this list, unlike the kit branch of
                // AtualizarTransacaoEstoqueProduto, which marks both.
                strSql.AppendLine("    and CodProduto in(Select CodProdutoComp ");
                strSql.AppendLine("                        from ComposicaoProduto");
                strSql.AppendLine("                       where CodProdutoPrin = @Codigo)");

                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);

                // Returns true when at least one component record was marked.
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar statustransacao da Tabela Estoque do Kit no IXVINIA2003: " + er.Message);
            }
        }

        /// <summary>
        /// Marks the product's item in list CodListaPreco of the company's price-list company.
        /// Returns false when that item does not exist.
        /// </summary>
        public Boolean AtualizarTransacaoListaPreco(Produto produto, int empresa)
        {
            string top = Banco.TipoServidor == TipoBanco.SqlServer ? "top" : "first";

            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("Update ItemListaPreco");
            strSql.AppendLine(ComandoSetarStatusTransacao(produto.TransacaoEmpresas));
            strSql.AppendLine(" Where Empresa = ");
            // The given company is mapped to its price-list company, and the row limit keeps a
            // single value.
            strSql.AppendLine("           (select " + top + " 1 EmpresaListaPreco From Empresas");
            strSql.AppendLine("             Where Codigo = @Empresa) ");
            strSql.AppendLine(" and CodProduto = @Produto");
            // CodListaPreco must already be set on the product. ObterDadosProduto fills it from
            // the price list joined in the main query.
            strSql.AppendLine(" and CodLista = @Lista");

            Dictionary<string, Object> parans = new Dictionary<string, object>()
            {
                {"@Empresa", empresa }
                ,{"@Produto", produto.Codigo }
                ,{"@Lista", produto.CodListaPreco }
            };

            try
            {
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                return result > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar o campo transação da lista de preço no Ixvinia2003. " + er.Message);
            }
        }

        /// <summary>
        /// The name is saved as "Nome|IdSite" with the name trimmed; for example "Natal " with
        /// IdSite 57 gives "Natal|57". promocao.Nome must not be null.
        /// </summary>
        public Boolean AtualizarListaPromocao(Promocao promocao, Int32 empresa)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            strSql.AppendLine("Update ListaPreco ");
            strSql.AppendLine(ComandoSetarStatusTransacao(promocao.TransacaoEmpresas));
            strSql.AppendLine(", Nome = @Nome ");
            // Both the list code and the company have to match. The company is used as given, not
            // mapped to a price-list company.
            strSql.AppendLine("Where Codigo = @CodLista and Empresa = @Empresa");

            parans.Add("@CodLista", promocao.Codigo);
            parans.Add("@Empresa", empresa);
            parans.Add("@Nome", string.Format("{0}|{1}", promocao.Nome.Trim(), promocao.IdSite));

            try
            {
                bool ret = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans) > 0;
                return ret;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao atualizar Lista Promocão - IXVINIA: " + er.Message);
            }
        }

        /// <summary>
        /// Returns the product's principal price item in the given company. The left join returns
        /// the product row even without a list item, in which case every list field maps to 0. The
        /// product must exist: with no row, Rows[0] throws and the call ends in
        /// ApplicationException.
        /// </summary>
        public ListaPreco ObterPrecosProduto(int codProduto, int empresa)
        {
            StringBuilder strSql = new StringBuilder();
            // P.Codigo is aliased CodProduto because that is the name ObterDadosPreco reads.
            strSql.AppendLine("Select P.Codigo as CodProduto, P.Descricao, IL.CodLista, ");
            strSql.AppendLine("       IL.Empresa, IL.FlagPrincipal, ");
            strSql.AppendLine("       IL.ValorCustoLiquido, IL.MargemLucro1, ");
            strSql.AppendLine("       IL.MargemLucro2, IL.MargemLucro3, ");
            strSql.AppendLine("       IL.MargemLucro4, IL.MargemLucro5 ");
            strSql.AppendLine("from Produtos P ");
            strSql.AppendLine("left join ItemListaPreco IL on IL.CodProduto = P.Codigo ");

            // These conditions sit in the join, so only the principal item of that company is
            // joined, and the product row stays when no such item exists.
            strSql.AppendLine("       and IL.FlagPrincipal = 1 ");
            // empresa is formatted in as a literal and compared with IL.Empresa directly, with no
            // mapping through Empresas.
            strSql.AppendLine(string.Format("       and IL.Empresa = {0}", empresa));
            strSql.AppendLine(string.Format("where P.Codigo = {0}", codProduto));

            try
            {
                // The query binds no parameters, because both values are formatted into the text.
                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString());
                if (dt != null)
                    return ObterDadosPreco(dt.Rows[0]);
                else
                    return null;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter Preços: " + er.Message);
            }
        }

        /// <summary>
        /// Any error counts as the column being absent.
        /// </summary>
        public bool ChecarColunaExisteTabela(string tabela, string coluna)
        {
            try
            {
                return ExecutorSql.ChecarColunaExiste(tabela, coluna);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// A null table gives an empty list.
        /// </summary>
        private List<Grupo> ObterGrupos(DataTable dt)
        {
            List<Grupo> grupos = new List<Grupo>();

            if (dt != null)
            {
                // Rows are mapped in table order, one Grupo per row.
                foreach (DataRow dr in dt.Rows)
                {
                    Grupo grupo = ObterGrupo(dr);
                    grupos.Add(grupo);
                }
            }
            return grupos;
        }

        /// <summary>
        /// Maps a row carrying the four columns the group queries select. Null values become 0 or
        /// an empty string, so no field of the Grupo is left null.
        /// </summary>
        private Grupo ObterGrupo(DataRow dr)
        {
            Grupo grupo = new Grupo
            {
                Codigo = dr["Codigo"] != DBNull.Value ? Convert.ToInt32(dr["Codigo"]) : 0,
                Nome = dr["Nome"] != DBNull.Value ? dr["Nome"].ToString() : string.Empty,
                IdSite = dr["IdSite"] != DBNull.Value ? dr["IdSite"].ToString() : "",
                TransacaoEmpresas = dr["TransacaoEmpresas"] != DBNull.Value ? dr["TransacaoEmpresas"].ToString() : string.Empty
            };

            return grupo;
        }

        /// <summary>
        /// The site id comes from Observacao and is replaced by RefMarcaECommerce when that parses
        /// to a positive integer. Non-numeric values or 0 give an empty IdSite. Example: Observacao
        /// "15" and RefMarcaECommerce "42" give "42"; both empty give "".
        /// </summary>
        private Marca ObterMarca(DataRow dr)
        {
            // Both site-id sources are read as text first, with null turned into an empty string
            // before parsing.
            string observacao = dr["Observacao"] != DBNull.Value ? dr["Observacao"].ToString() : string.Empty;
            string refMarcaECommerce = dr["RefMarcaECommerce"] != DBNull.Value ? dr["RefMarcaECommerce"].ToString() : string.Empty;
            int idSite;
            // TryParse leaves 0 for empty or non-numeric text, and 0 later means the brand has no
            // site id.
            int.TryParse(observacao, out idSite);
            int idOficialSite;
            int.TryParse(refMarcaECommerce, out idOficialSite);

            // TransacaoEmpresas is read only if the query selected it, so rows from queries
            // without that column still map.
            string transacaoEmpresas = dr.Table.Columns.Contains("TransacaoEmpresas") ? dr["TransacaoEmpresas"] != DBNull.Value ? dr["TransacaoEmpresas"].ToString() : string.Empty : string.Empty;

            // RefMarcaECommerce wins only when it parses to a positive number. Otherwise the value
            // from Observacao stands.
            if (idOficialSite > 0)
                idSite = idOficialSite;

            Marca marca = new Marca
            {
                Codigo = dr["Codigo"] != DBNull.Value ? dr["Codigo"].ToString() : string.Empty,
                Nome = dr["NomeMarca"] != DBNull.Value ? dr["NomeMarca"].ToString() : string.Empty,
                IdSite = idSite == 0 ? string.Empty : idSite.ToString(),
                TransacaoEmpresas = transacaoEmpresas,
            };

            return marca;
        }

        /// <summary>
        /// Maps one price row and derives five selling prices, one per margin factor. Null list
        /// columns, as for a product without a principal item, map to 0, so every derived price is
        /// 0 as well.
        /// </summary>
        private ListaPreco ObterDadosPreco(DataRow _row)
        {
            ListaPreco lista = new ListaPreco
            {
                CodProduto = _row["CodProduto"] != DBNull.Value ? Convert.ToInt32(_row["CodProduto"]) : 0,
                CodLista = _row["CodLista"] != DBNull.Value ? Convert.ToInt32(_row["CodLista"]) : 0,
                Empresa = _row["Empresa"] != DBNull.Value ? Convert.ToInt32(_row["Empresa"]) : 0,
                FlagPrincipal = _row["FlagPrincipal"] != DBNull.Value ? Convert.ToBoolean(_row["FlagPrincipal"]) : false,
                ValorCustoLiquido = _row["ValorCustoLiquido"] != DBNull.Value ? Convert.ToDecimal(_row["ValorCustoLiquido"]) : 0,
                MargemLucro1 = _row["MargemLucro1"] != DBNull.Value ? Convert.ToDecimal(_row["MargemLucro1"]) : 0,
                MargemLucro2 = _row["MargemLucro2"] != DBNull.Value ? Convert.ToDecimal(_row["MargemLucro2"]) : 0,
                MargemLucro3 = _row["MargemLucro3"] != DBNull.Value ? Convert.ToDecimal(_row["MargemLucro3"]) : 0,
                MargemLucro4 = _row["MargemLucro4"] != DBNull.Value ? Convert.ToDecimal(_row["MargemLucro4"]) : 0,
                MargemLucro5 = _row["MargemLucro5"] != DBNull.Value ? Convert.ToDecimal(_row["MargemLucro5"]) : 0
            };
            // Selling price is net cost divided by the margin factor; a factor of 0 or less gives
            // price 0. Example: cost 80 with MargemLucro1 0.8 gives 100.
            lista.PrecoVenda1 = lista.MargemLucro1 > 0 ? lista.ValorCustoLiquido / lista.MargemLucro1 : 0;
            // Each remaining price follows the same divide-by-factor rule with its own margin.
            // Example: cost 80 with MargemLucro2 0.5 gives 160.
            lista.PrecoVenda2 = lista.MargemLucro2 > 0 ? lista.ValorCustoLiquido / lista.MargemLucro2 : 0;
            lista.PrecoVenda3 = lista.MargemLucro3 > 0 ? lista.ValorCustoLiquido / lista.MargemLucro3 : 0;
            lista.PrecoVenda4 = lista.MargemLucro4 > 0 ? lista.ValorCustoLiquido / lista.MargemLucro4 : 0;
            lista.PrecoVenda5 = lista.MargemLucro5 > 0 ? lista.ValorCustoLiquido / lista.MargemLucro5 : 0;

            return lista;
        }

        /// <summary>
        /// Logging failures are swallowed, so a logging problem never hides the original outcome or
        /// error.
        /// </summary>
        private void RegistrarLog(LogIntegracao log)
        {
            try
            {
                // A separate log repository is created for each entry, using the same Banco and
                // configuration as this one.
                Repositorios.RepositorioLogIntegracao repLog = new Repositorios.RepositorioLogIntegracao(Banco, ConfiguracaoGeral);
                // The platform and the timestamp are filled here, overwriting whatever the caller
                // had set on the log.
                log.CodPlataforma = (short)DTO.Configuracoes.CodPlataforma;
                log.DataLog = DateTime.Now;
                repLog.Incluir(log);
            }
            catch { }
        }

        /// <summary>
        /// Returns the active anuncios pending product sync (Normal mode). Returns null, not an
        /// empty list, when nothing is pending. Errors are logged and then rethrown.
        /// </summary>
        public List<Produto> ObterAnunciosPendentesAtualizacao()
        {
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                // A null code means no specific product. The pending flag, the debug list or
                // ForcarAtualizacao then decides which products are collected.
                string sql = MontarSelectProdutoNovo(EnumTipoSelectProduto.Normal, null);

                DateTime dataInicioPromocao = ConfiguracaoGeral.ConfigProduto.DataValInicial;
                DateTime dataFimPromocao = ConfiguracaoGeral.ConfigProduto.DataValFinal;

                // Without a promotion list, both dates are pushed to 9999-12-31. Otherwise unset
                // dates are widened into an open range.
                if (!ConfiguracaoGeral.ConfigProduto.ListaPromocao)
                {
                    dataInicioPromocao = Convert.ToDateTime("9999-12-31");
                    dataFimPromocao = Convert.ToDateTime("9999-12-31");
                }
                else
                {
                    if (dataInicioPromocao == DateTime.MinValue)
                        dataInicioPromocao = Convert.ToDateTime("2000-01-01");

                    if (dataFimPromocao == DateTime.MaxValue || dataFimPromocao == DateTime.MinValue)
                        dataFimPromocao = Convert.ToDateTime("9999-12-31");
                }

                // Every placeholder the built batch refers to is bound here. The same set is used
                // by the other two callers of the builder.
                parans.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                parans.Add("@ListaPromocao", ConfiguracaoGeral.ConfigProduto.CodLista);
                parans.Add("@IgnoraCodListaPromocao", ConfiguracaoGeral.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false));
                parans.Add("@PromoIni", dataInicioPromocao);
                parans.Add("@PromoFim", dataFimPromocao);
                parans.Add("@ListaPrecoPreferencial", ConfiguracaoGeral.ConfigProduto.ListaPrecoPreferencial);

                // Reports step 1 of 2 before the query runs. ObterListaProduto then reports each
                // row as it is mapped.
                OnAcao?.Invoke("Selecionando produtos pendentes de sincronização...", 1, 2);
                DataTable dt;

                // In debug mode the built SQL is written to a file before it runs.
                if (DTO.Configuracoes.Fl_Debug)
                {
                    var arquivo = "SelectProdutosPendentes";
                    GravadorLista.GravarArquivo(sql.ToString(), arquivo);
                }

                dt = ExecutorSql.GetDataTable(sql, parans);
                // List type 0 gives the "Pendente de Sincronização." progress text for each row.
                return dt != null && dt.Rows.Count > 0 ? ObterListaProduto(dt, 0) : null;
            }
            catch (Exception ex)
            {
                string msg = "Erro ao obter registros pendentes de atualização: " + ex.Message;

                // The failure is logged before the rethrow. RegistrarLog swallows its own errors,
                // so the ApplicationException always follows.
                LogIntegracao log = new LogIntegracao() { Operacao = EnumTipoOperacao.Consulta, Observacoes = msg, Tabela = "Produtos" };
                RegistrarLog(log);
                throw new ApplicationException("Erro ao obter registros pendentes de atualização: " + ex.Message);
            }
        }

        /// <summary>
        /// Same as above, with stock sync rows as the source (Estoque mode). Returns null when
        /// nothing is pending.
        /// </summary>
        public List<Produto> ObterAnunciosComEstoquePendenteAtualizacao()
        {
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                // Estoque mode collects codes from four origins into @TabTemp before the shared
                // final select runs.
                string sql = MontarSelectProdutoNovo(EnumTipoSelectProduto.Estoque, null);

                DateTime dataInicioPromocao = ConfiguracaoGeral.ConfigProduto.DataValInicial;
                DateTime dataFimPromocao = ConfiguracaoGeral.ConfigProduto.DataValFinal;

                if (!ConfiguracaoGeral.ConfigProduto.ListaPromocao)
                {
                    // Here the no-list start date is 2000-01-01, while
                    // ObterAnunciosPendentesAtualizacao uses 9999-12-31 for both dates.
                    dataInicioPromocao = Convert.ToDateTime("2000-01-01");
                    dataFimPromocao = Convert.ToDateTime("9999-12-31");
                }
                else
                {
                    if (dataInicioPromocao == DateTime.MinValue)
                        dataInicioPromocao = Convert.ToDateTime("2000-01-01");

                    if (dataFimPromocao == DateTime.MaxValue || dataFimPromocao == DateTime.MinValue)
                        dataFimPromocao = Convert.ToDateTime("9999-12-31");
                }

                parans.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                parans.Add("@ListaPromocao", ConfiguracaoGeral.ConfigProduto.CodLista);
                parans.Add("@IgnoraCodListaPromocao", ConfiguracaoGeral.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false));
                parans.Add("@PromoIni", dataInicioPromocao);
                parans.Add("@PromoFim", dataFimPromocao);
                parans.Add("@ListaPrecoPreferencial", ConfiguracaoGeral.ConfigProduto.ListaPrecoPreferencial);

                // Progress reports 1 of 3 here, against 1 of 2 in
                // ObterAnunciosPendentesAtualizacao.
                OnAcao?.Invoke("Selecionando produtos com estoque pendentes de sincronização...", 1, 3);
                DataTable dt = ExecutorSql.GetDataTable(sql, parans);
                return dt != null && dt.Rows.Count > 0 ? ObterListaProduto(dt, 0) : null;
            }
            catch (Exception ex)
            {
                // Unlike ObterAnunciosPendentesAtualizacao, this failure is not logged before it
                // is rethrown.
                throw new ApplicationException("Erro ao obter registros pendentes de atualização: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads one product by code. A non-numeric code becomes 0, which matches nothing in
        /// Codigo mode and returns null. The product must have an active anuncio on the
        /// platform, or no row comes back.
        /// </summary>
        public Produto ObterProdutoNovo(string codigo, EnumTipoSelectProduto tipoSelect = EnumTipoSelectProduto.Codigo)
        {
            Dictionary<string, Object> parans = new Dictionary<string, object>();
            int cod;
            // The parse happens before the try. Its result, 0 when the text is invalid, is what
            // the SQL builder receives.
            int.TryParse(codigo, out cod);
            try
            {
                DateTime dataInicioPromocao = ConfiguracaoGeral.ConfigProduto.DataValInicial;
                DateTime dataFimPromocao = ConfiguracaoGeral.ConfigProduto.DataValFinal;

                if (!ConfiguracaoGeral.ConfigProduto.ListaPromocao)
                {
                    dataInicioPromocao = Convert.ToDateTime("9999-12-31");
                    dataFimPromocao = Convert.ToDateTime("9999-12-31");
                }
                else
                {
                    // Here an unset start date becomes 9999-12-31, not 2000-01-01 as in the two
                    // list methods.
                    if (dataInicioPromocao == DateTime.MinValue)
                        dataInicioPromocao = Convert.ToDateTime("9999-12-31");

                    if (dataFimPromocao == DateTime.MaxValue || dataFimPromocao == DateTime.MinValue)
                        dataFimPromocao = Convert.ToDateTime("9999-12-31");
                }

                // With the default Codigo mode, the code is inserted directly into @TabTemp. In
                // Normal and Estoque modes, 0 counts as no specific code.
                string sql = MontarSelectProdutoNovo(tipoSelect, cod);

                parans.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                parans.Add("@PrecoVenda", ConfiguracaoGeral.ConfigProduto.PrecoVenda);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                parans.Add("@ListaPromocao", ConfiguracaoGeral.ConfigProduto.CodLista);
                parans.Add("@IgnoraCodListaPromocao", ConfiguracaoGeral.ConfigProduto.IgnorarCodListaPromocao.GetValueOrDefault(false));
                parans.Add("@PromoIni", dataInicioPromocao);
                parans.Add("@PromoFim", dataFimPromocao);
                parans.Add("@ListaPrecoPreferencial", ConfiguracaoGeral.ConfigProduto.ListaPrecoPreferencial);

                DataTable dt = ExecutorSql.GetDataTable(sql, parans);

                // Only the first row is mapped. For a product with several active anuncios on the
                // platform, the one the engine lists first is returned.
                if (dt != null && dt.Rows.Count > 0)
                    return ObterDadosProduto(dt.Rows[0]);
                else
                    return null;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter dados do Produto: " + er.Message);
            }
        }

        /// <summary>
        /// Uses the given platform; the other anuncio lookups use DTO.Configuracoes.CodPlataforma.
        /// </summary>
        public ProdutoAnuncio ObterAnuncio(int codProduto, int codAnuncio, short codPlataforma)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                // Select * hands ObterDadosAnuncio every column, and it reads the optional ones
                // only when their flags are set.
                if (Banco.TipoServidor == TipoBanco.Firebird)
                    strSql.AppendLine("Select * from ProdutosAnuncio ");
                else
                    strSql.AppendLine("Select * from ProdutosAnuncio with(nolock) ");

                strSql.AppendLine("where CodProduto = @CodProduto");
                strSql.AppendLine("  and CodAnuncio = @CodAnuncio");
                strSql.AppendLine("  and CodPlataforma = @CodPlataforma");

                parans.Add("@CodProduto", codProduto);
                parans.Add("@CodAnuncio", codAnuncio);
                // codPlataforma is a short and is bound as one.
                parans.Add("@CodPlataforma", codPlataforma);

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                if (dt != null && dt.Rows.Count > 0)
                    return ObterDadosAnuncio(dt.Rows[0]);
                else
                    return null;
            }
            catch (Exception er)
            {
                // The failure is wrapped in a plain Exception, with product, anuncio and platform
                // named in its message.
                throw new Exception(string.Format("Erro ao obter dados do Anúncio {0} do Produto {1} da Plataforma {2}: {3}",
                    codAnuncio, codProduto, codPlataforma, er.Message));
            }
        }

        /// <summary>
        /// RefProdutoSite is trimmed before the comparison and must not be null.
        /// </summary>
        public ProdutoAnuncio ObterAnuncioDoProduto(int codProduto, string RefProdutoSite)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                if (Banco.TipoServidor == TipoBanco.Firebird)
                    strSql.AppendLine("Select * from ProdutosAnuncio ");
                else
                    strSql.AppendLine("Select * from ProdutosAnuncio with(nolock) ");

                strSql.AppendLine(" where CodProduto = @CodProduto");
                strSql.AppendLine("   and CodPlataforma = @CodPlataforma");
                strSql.AppendLine("   and RefProdutoSite = @IdSite");

                parans.Add("@CodProduto", codProduto);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                // Only the argument is trimmed. The stored RefProdutoSite is compared exactly as
                // it is.
                parans.Add("@IdSite", RefProdutoSite.Trim());

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                if (dt != null && dt.Rows.Count > 0)
                {
                    return ObterDadosAnuncio(dt.Rows[0]);
                }
                else
                    return null;
            }
            catch (Exception er)
            {
                // The error is kept as InnerException, so its details and stack trace survive the
                // wrapping.
                throw new ApplicationException(string.Format("Erro ao obter Anúncios do Produto: {0}", codProduto), er);
            }
        }

        /// <summary>
        /// Returns an empty list when the product has no anuncio on the platform.
        /// </summary>
        public List<ProdutoAnuncio> ListarAnunciosDoProduto(int codProduto)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();
            // The list is created before the query so that it can be returned empty when nothing
            // matches.
            List<ProdutoAnuncio> anuncios = new List<ProdutoAnuncio>();

            try
            {
                if (Banco.TipoServidor == TipoBanco.Firebird)
                    strSql.AppendLine("Select * from ProdutosAnuncio ");
                else
                    strSql.AppendLine("Select * from ProdutosAnuncio with(nolock) ");

                strSql.AppendLine("where CodProduto = @CodProduto");
                strSql.AppendLine("  and CodPlataforma = @CodPlataforma");

                parans.Add("@CodProduto", codProduto);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Each row becomes one ProdutoAnuncio, in table order.
                    foreach (DataRow row in dt.Rows)
                    {
                        anuncios.Add(ObterDadosAnuncio(row));
                    }
                }

                return anuncios;
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Finds the anuncio with the given site reference on the configured platform, whatever its
        /// product. Returns null when none matches and the first row when several do. The reference
        /// is trimmed first and must not be null.
        /// </summary>
        public ProdutoAnuncio ObterAnuncioPorId(string RefProdutoSite)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                if (Banco.TipoServidor == TipoBanco.Firebird)
                    strSql.AppendLine("Select * from ProdutosAnuncio ");
                else
                    strSql.AppendLine("Select * from ProdutosAnuncio with(nolock) ");

                strSql.AppendLine(" where RefProdutoSite = @IdSite");
                strSql.AppendLine("   and CodPlataforma = @CodPlataforma");

                parans.Add("@IdSite", RefProdutoSite.Trim());
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                if (dt != null && dt.Rows.Count > 0)
                    return ObterDadosAnuncio(dt.Rows[0]);
                else
                    return null;
            }
            catch (Exception er)
            {
                throw new ApplicationException("Erro ao obter Anúncio Id : " + RefProdutoSite, er);
            }
        }

        /// <summary>
        /// Puts the parent of every variation with unsent stock movement back into the stock queue,
        /// so the parent anuncio is sent again. Everything runs as one transaction.
        /// </summary>
        public void ProcessarMovtoVariacoes()
        {
            try
            {
                // Parameter names differ per engine, so each branch below adds its own.
                Dictionary<string, object> parans = new Dictionary<string, object>();
                StringBuilder strSql = new StringBuilder();

                #region Comandos de Movimentação

                // Both branches requeue the same parents, each written in its engine's own
                // procedural form.
                if (Banco.TipoServidor == TipoBanco.Firebird)
                {
                    // The Firebird path walks each parent with an active anuncio and either
                    // updates its sync row or inserts one.
                    strSql.AppendLine("EXECUTE BLOCK");
                    strSql.AppendLine("    (");
                    strSql.AppendLine("      parEmpresa INT = @CodEmpresa,");
                    strSql.AppendLine("      parPlataforma INT = @CodPlataforma");
                    strSql.AppendLine("    ) AS");
                    strSql.AppendLine("  DECLARE VARIABLE VAR_COD_PAI INT;");
                    strSql.AppendLine("  DECLARE VARIABLE VAR_EXISTE INT;");
                    strSql.AppendLine("  DECLARE VARIABLE VAR_EMP_ESTOQUE INT;");
                    strSql.AppendLine("BEGIN");
                    // The stock company is read once into a variable and then used for every
                    // parent in the loop.
                    strSql.AppendLine("   SELECT EMPRESAESTOQUE FROM EMPRESAS WHERE CODIGO = :parEmpresa");
                    strSql.AppendLine("     INTO :VAR_EMP_ESTOQUE;");
                    strSql.AppendLine("   FOR");
                    // DISTINCT makes each parent appear once, even when several of its variations
                    // are pending.
                    strSql.AppendLine("      SELECT DISTINCT GRADE.CODPRODUTOPRINC");
                    strSql.AppendLine("        FROM SINCESTOQUEPRODUTO SINC");
                    strSql.AppendLine("       INNER JOIN PRODUTOSANUNCIOGRADE GRADE ON SINC.CODPRODUTO = GRADE.CODPRODUTOMOV");
                    strSql.AppendLine("       LEFT JOIN EMPRESAS EMP ON EMP.CODIGO = :parEmpresa");
                    // Only unsent variation rows of the configured stock company and platform
                    // start a requeue.
                    strSql.AppendLine("      WHERE SINC.FLAGATUALIZADO = 0");
                    strSql.AppendLine("        AND SINC.EMPRESAESTOQUE = EMP.EmpresaEstoque");
                    strSql.AppendLine("        AND SINC.CODPLATAFORMA = :parPlataforma");
                    // The EXISTS test requires an active anuncio for the parent product and
                    // carries no platform condition.
                    strSql.AppendLine("        AND EXISTS (");
                    strSql.AppendLine("                    SELECT 1 FROM PRODUTOSANUNCIO ANUNCIO ");
                    strSql.AppendLine("                    WHERE ANUNCIO.CODPRODUTO = GRADE.CODPRODUTOPRINC");
                    strSql.AppendLine("                      AND ANUNCIO.STATUSATIVOSITE = 1");
                    strSql.AppendLine("                   )");
                    strSql.AppendLine("       INTO :VAR_COD_PAI");
                    strSql.AppendLine("   DO");
                    strSql.AppendLine("   BEGIN");
                    // The count decides between updating the parent's existing sync row and
                    // inserting a new one.
                    strSql.AppendLine("     SELECT COUNT(*) ");
                    strSql.AppendLine("       FROM SINCESTOQUEPRODUTO ");
                    strSql.AppendLine("     WHERE CODPRODUTO = :VAR_COD_PAI ");
                    strSql.AppendLine("       AND EMPRESAESTOQUE = :VAR_EMP_ESTOQUE");
                    strSql.AppendLine("       AND CODPLATAFORMA = :parPlataforma");
                    strSql.AppendLine("       INTO :VAR_EXISTE;");
                    strSql.AppendLine("");
                    strSql.AppendLine("     IF (VAR_EXISTE > 0) THEN");
                    strSql.AppendLine("        UPDATE SINCESTOQUEPRODUTO ");
                    // An existing parent row is reset to pending and its DataCriacao is moved to
                    // now, so a later clear bounded by an earlier read leaves it pending.
                    strSql.AppendLine("            SET FLAGATUALIZADO = 0,");
                    strSql.AppendLine("            DATACRIACAO = CURRENT_TIMESTAMP");
                    strSql.AppendLine("          WHERE CODPRODUTO = :VAR_COD_PAI");
                    strSql.AppendLine("            AND EMPRESAESTOQUE = :VAR_EMP_ESTOQUE");
                    strSql.AppendLine("            AND CODPLATAFORMA = :parPlataforma;");
                    strSql.AppendLine("     ELSE");
                    strSql.AppendLine("        INSERT INTO SINCESTOQUEPRODUTO (CODPRODUTO, EMPRESAESTOQUE, CODPLATAFORMA");
                    strSql.AppendLine("                                      , DATACRIACAO, FLAGATUALIZADO)");
                    strSql.AppendLine("            VALUES (:VAR_COD_PAI, :VAR_EMP_ESTOQUE, :parPlataforma, CURRENT_TIMESTAMP, 0);");
                    strSql.AppendLine("     END");
                    strSql.AppendLine("   END");

                    // FirebirdClient binds the block's @CodEmpresa and @CodPlataforma inputs to
                    // these keys, which carry no '@'.
                    parans.Add("CodEmpresa", ConfiguracaoGeral.Empresa.Codigo);
                    parans.Add("CodPlataforma", DTO.Configuracoes.CodPlataforma);
                }
                else
                {
                    // On SQL Server this collects parent, company and platform, deletes their
                    // existing sync rows, then inserts fresh rows with FlagAtualizado 0 and the
                    // current date. The new DataCriacao is later than any earlier read, so a clear
                    // based on that read leaves it pending.
                    strSql.AppendLine("declare @Itens table (CodProdutoPrinc int, EmpresaEstoque int, CodPlataforma int)");
                    strSql.AppendLine(" ");
                    strSql.AppendLine("Insert into @Itens");
                    // The Sinc conditions in the WHERE make the left join behave as a match on
                    // pending variation rows only.
                    strSql.AppendLine("   Select distinct Grade.CodProdutoPrinc, Sinc.EmpresaEstoque, Sinc.CodPlataforma");
                    strSql.AppendLine("     from ProdutosAnuncioGrade Grade");
                    strSql.AppendLine("   left join SincEstoqueProduto Sinc on Sinc.CodProduto = Grade.CodProdutoMov");
                    strSql.AppendLine("   left join Empresas Emp on Emp.Codigo = @CodEmpresa");
                    strSql.AppendLine("   where Sinc.EmpresaEstoque = Emp.EmpresaEstoque");
                    strSql.AppendLine("     and Sinc.CodPlataforma = @CodPlataforma");
                    strSql.AppendLine("     and Sinc.FlagAtualizado = 0");
                    strSql.AppendLine(" ");
                    // The parents' rows are deleted first, so the insert that follows never meets
                    // an existing row with the same key.
                    strSql.AppendLine("Delete SincPri ");
                    strSql.AppendLine("From SincEstoqueProduto SincPri");
                    strSql.AppendLine("  join @Itens Itens on sincPri.CodProduto = Itens.CodProdutoPrinc");
                    strSql.AppendLine("  and sincPri.EmpresaEstoque = Itens.EmpresaEstoque");
                    strSql.AppendLine("  and sincPri.CodPlataforma = Itens.CodPlataforma");
                    strSql.AppendLine(" ");
                    strSql.AppendLine("Insert into SincEstoqueProduto");
                    strSql.AppendLine("  (Codproduto, EmpresaEstoque, CodPlataforma, DataCriacao, FlagAtualizado) ");
                    // Select * relies on the column order of @Itens matching the insert list:
                    // parent, stock company and platform, followed by the date and the flag.
                    strSql.AppendLine("Select *, getdate(), 0 ");
                    strSql.AppendLine("from @Itens");

                    parans.Add("@CodEmpresa", ConfiguracaoGeral.Empresa.Codigo);
                    parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                }

                #endregion

                ExecutorSql.ExecuteTransaction(strSql.ToString(), parans);
            }
            catch (Exception er) { throw new Exception("Falha ao verificar movimentação de estoque de Variações. " + er.Message, er); }
        }

        /// <summary>
        /// Lists lots with positive available quantity that are not blocked for sale, grouped by
        /// that quantity. Each row is one quantity and the number of lots holding it, in ascending
        /// order. Example: lots with 5, 5 and 8 give (5, 2) and (8, 1).
        /// </summary>
        public DataTable ObterLotes(int codProduto)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                Dictionary<string, Object> parans = new Dictionary<string, object>
                {
                    { "@Produto", codProduto }
                };

                // Available quantity is stock minus reservations for each lot, and the same
                // expression is the grouping key.
                sql.AppendLine("Select (L.QuantEstoque - L.QuantReservada) as QuantEstoque, ");
                // Max picks the single unit description, because every lot belongs to the one
                // product whose sale unit is joined.
                sql.AppendLine(" Count(L.CodLote) as QtdLote, Max(U.Descricao) as DescUnidade ");
                sql.AppendLine("from Lotes L ");
                sql.AppendLine("left join Produtos P on P.Codigo = L.CodProduto ");
                sql.AppendLine("left join Unidades U on U.Codigo = P.UnidVenda ");
                sql.AppendLine("where L.CodProduto = @Produto");
                // Lots with nothing available are removed before grouping, so every returned
                // quantity is positive.
                sql.AppendLine("  and (L.QuantEstoque - L.QuantReservada) > 0 ");
                sql.AppendLine("  and L.FlagBloqVenda = 0 ");
                sql.AppendLine("group by (L.QuantEstoque - L.QuantReservada) ");
                // order by 1 sorts on the first column, the available quantity, in ascending
                // order.
                sql.AppendLine("order by 1");

                // The raw table is returned, possibly null, with no mapping into objects.
                DataTable dt = ExecutorSql.GetDataTable(sql.ToString(), parans);
                return dt;
            }
            catch (Exception er)
            {
                // The inner message is added when present, so the caller sees both levels of the
                // error in one text.
                if (er.InnerException != null)
                    throw new Exception(string.Format("Erro ao obter lotes do produto {0}: {1} - {2}",
                        codProduto, er.Message, er.InnerException.Message));
                else
                    throw new Exception(string.Format("Erro ao obter Lotes do Produto {0}: {1}",
                        codProduto, er.Message));
            }
        }

        /// <summary>
        /// CodAnuncio is the product's highest existing code plus 1, so the first anuncio gets 1.
        /// String fields are trimmed and must not be null.
        /// </summary>
        public bool IncluirProdutoAnuncio(ProdutoAnuncio anuncio)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, object> parans = new Dictionary<string, object>();

            try
            {
                // Computing the code and inserting run in one batch, so the new code is calculated
                // and used within the same command.
                strSql.AppendLine("declare @CodAnuncio int");
                strSql.AppendLine("");
                // The maximum is taken over every platform of the product, so anuncio codes are
                // numbered per product rather than per platform.
                strSql.AppendLine("Select @CodAnuncio = Coalesce(Max(CodAnuncio), 0) + 1");

                if (Banco.TipoServidor == TipoBanco.Firebird)
                    strSql.AppendLine("  from ProdutosAnuncio ");
                else
                    strSql.AppendLine("  from ProdutosAnuncio with(nolock) ");

                strSql.AppendLine("where CodProduto = @CodProduto");
                strSql.AppendLine("");

                strSql.AppendLine("Insert into ProdutosAnuncio(CodProduto, CodAnuncio, CodPlataforma,");
                strSql.AppendLine("           StatusAtivoSite, RefProdutoSite, Descricao, RefTecnica,");
                strSql.AppendLine("        RefComercial, NumFabricante, IdCategoriaSite, AjustePreco,");
                strSql.AppendLine("        Embalagem, TipoAtivacao");

                // Optional columns and their values are appended in the same order in both lists;
                // keep them paired or values land in the wrong columns.
                if (Geral.ExisteCampoUnidade)
                    strSql.Append("        ,Unidade");

                if (Geral.ExisteCampoTipoConversao)
                    strSql.Append("        ,TipoConversao");

                // AppendLine here only adds a line break before the closing parenthesis; the
                // column list itself is unaffected.
                if (Geral.ExisteCampoFatorConversao)
                    strSql.AppendLine("    ,FatorConversao");

                strSql.Append(") ");

                strSql.AppendLine("                  values(@CodProduto, @CodAnuncio, @CodPlataforma,");
                strSql.AppendLine("                         @StatusAtivo, @IdProduto, @Nome, @RefTec,");
                strSql.AppendLine("@RefCom, @NumFab, @IdCategoria, @Ajuste, @Embalagem, @TipoAtivacao");

                if (Geral.ExisteCampoUnidade)
                    strSql.Append(", @Unidade");

                if (Geral.ExisteCampoTipoConversao)
                    strSql.Append(", @TipoConversao");

                if (Geral.ExisteCampoFatorConversao)
                    strSql.AppendLine(", @FatorConversao");

                strSql.AppendLine(")");

                // @CodAnuncio has no dictionary entry, because it is the variable declared inside
                // the batch.
                parans.Add("@CodProduto", anuncio.CodProduto);
                parans.Add("@CodPlataforma", anuncio.CodPlataforma);
                parans.Add("@StatusAtivo", anuncio.StatusAtivoSite);
                // RefProdutoSite is stored through @IdProduto after trimming.
                parans.Add("@IdProduto", anuncio.RefProdutoSite.Trim());
                parans.Add("@Nome", anuncio.Descricao.Trim());
                parans.Add("@RefTec", anuncio.RefTecnica.Trim());
                parans.Add("@RefCom", anuncio.RefComercial.Trim());
                parans.Add("@NumFab", anuncio.NumFabricante.Trim());
                parans.Add("@IdCategoria", anuncio.IdCategoriaSite.Trim());
                parans.Add("@Ajuste", anuncio.AjustePreco);
                parans.Add("@Embalagem", anuncio.Embalagem.Trim());
                parans.Add("@TipoAtivacao", anuncio.TipoAtivacao);

                if (Geral.ExisteCampoUnidade)
                    parans.Add("@Unidade", anuncio.Unidade.Trim());

                // The enum is stored as its integer value.
                if (Geral.ExisteCampoTipoConversao)
                    parans.Add("@TipoConversao", (int)anuncio.TipoConversao);

                if (Geral.ExisteCampoFatorConversao)
                    parans.Add("@FatorConversao", anuncio.FatorConversao);

                // Any affected count above 0 counts as success.
                return ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans) > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException(string.Format("Erro ao incluir Anúncio do Produto {0}: {1}",
                anuncio.CodProduto, er.Message));
            }
        }

        /// <summary>
        /// Updates by product and anuncio code, using the same optional-column flags as
        /// IncluirProdutoAnuncio. String fields must not be null.
        /// </summary>
        public bool AlterarProdutoAnuncio(ProdutoAnuncio anuncio)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, object> parans = new Dictionary<string, object>();

            try
            {
                // Every listed column is overwritten, so the object must carry the anuncio's full
                // current state, not only the changed fields.
                strSql.AppendLine("Update ProdutosAnuncio Set StatusAtivoSite= @StatusAtivo,");
                strSql.AppendLine("          RefProdutoSite = @IdProduto, Descricao = @Nome,");
                strSql.AppendLine("            RefTecnica = @RefTec, RefComercial = @RefCom,");
                strSql.AppendLine("       NumFabricante = @NumFab, IdCategoriaSite = @IdCat,");
                strSql.AppendLine("  AjustePreco = @Ajuste, Embalagem = @Embalagem, ");
                strSql.AppendLine("  TipoAtivacao = @TipoAtivacao ");

                if (Geral.ExisteCampoUnidade)
                    strSql.Append("  , Unidade = @Unidade");

                if (Geral.ExisteCampoTipoConversao)
                    strSql.Append("  , TipoConversao = @TipoConversao");

                if (Geral.ExisteCampoFatorConversao)
                    strSql.Append("  , FatorConversao = @FatorConversao ");

                // The row is found by product and anuncio code only.
                strSql.AppendLine("Where CodProduto = @CodProduto ");
                strSql.AppendLine("  and CodAnuncio = @CodAnuncio");

                parans.Add("@CodProduto", anuncio.CodProduto);
                parans.Add("@CodAnuncio", anuncio.CodAnuncio);
                parans.Add("@CodPlataforma", anuncio.CodPlataforma);
                parans.Add("@StatusAtivo", anuncio.StatusAtivoSite);
                parans.Add("@IdProduto", anuncio.RefProdutoSite.Trim());
                parans.Add("@Nome", anuncio.Descricao.Trim());
                parans.Add("@RefTec", anuncio.RefTecnica.Trim());
                parans.Add("@RefCom", anuncio.RefComercial.Trim());
                parans.Add("@NumFab", anuncio.NumFabricante.Trim());
                parans.Add("@IdCat", anuncio.IdCategoriaSite.Trim());
                parans.Add("@Ajuste", anuncio.AjustePreco);
                parans.Add("@Embalagem", anuncio.Embalagem.Trim());
                parans.Add("@TipoAtivacao", anuncio.TipoAtivacao);

                if (Geral.ExisteCampoUnidade)
                    parans.Add("@Unidade", anuncio.Unidade.Trim());

                if (Geral.ExisteCampoTipoConversao)
                    parans.Add("@TipoConversao", (int)anuncio.TipoConversao);

                if (Geral.ExisteCampoFatorConversao)
                    parans.Add("@FatorConversao", anuncio.FatorConversao);

                // False means no anuncio with that product and code exists.
                return ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans) > 0;
            }
            catch (Exception er)
            {
                throw new ApplicationException(string.Format("Erro ao alterar Anúncio do Produto {0}: {1}",
                anuncio.CodProduto, er.Message));
            }
        }

        private string MontarSelectProdutoNovo(EnumTipoSelectProduto tipoSelect, int? codigoEspecifico)
        {
            // Dialect tokens differ per engine so one builder can serve both SQL Server and
            // Firebird.
            string coalesce = Banco.TipoServidor == TipoBanco.Firebird ? "Coalesce" : "IsNull";
            // The row-limit keyword is used in the barcode subquery.
            string top = Banco.TipoServidor == TipoBanco.Firebird ? "First" : "Top";
            // The string concatenation operator, used to build the warranty and availability
            // texts.
            string concat = Banco.TipoServidor == TipoBanco.Firebird ? "||" : "+";
            // Used both as the DataCriacao column and in the promotion validity test.
            string curDate = Banco.TipoServidor == TipoBanco.Firebird ? "current_date" : "GetDate()";
            string lock1 = Banco.TipoServidor == TipoBanco.SqlServer ? "with(nolock)" : " ";

            // TipoDeGarantia 2 multiplies PrazoGarantia by 30 so it can be shown in days; type 1
            // keeps the number and shows months. Example: PrazoGarantia 3 shows "90 dias ..." with
            // type 2 and "3 mes(es) ..." with type 1. Other types show the stored number with
            // "dias".
            int multiGarantia =
    ConfiguracaoGeral.ConfigProduto.TipoDeGarantia == 2 ? 30 : 1;

            string tipoGarantia = string.Empty;
            // The comma-separated company list for the three TotalEstoque columns.
            string lFiltroEmpresa = string.Empty;

            // Unlike ObterEmpresasSomarEstoque, this list ignores SomarEstoque: the configured
            // companies are used whenever the list is not empty.
            if (ConfiguracaoGeral.ConfigProduto.Empresas != null)
            {
                if (ConfiguracaoGeral.ConfigProduto.Empresas.Count > 0)
                {
                    foreach (string emp in ConfiguracaoGeral.ConfigProduto.Empresas)
                    {
                        // Parsing is the same as in ObterEmpresasSomarEstoque: the text before the
                        // first dash, kept only when it parses to a positive number.
                        string[] split = emp.Split('-');
                        int empresa;
                        int.TryParse(split[0], out empresa);
                        if (empresa > 0)
                        {
                            if (string.IsNullOrEmpty(lFiltroEmpresa))
                                lFiltroEmpresa = empresa.ToString();
                            else
                                lFiltroEmpresa += string.Format(", {0}", empresa);
                        }
                    }
                }
                else
                {
                    // An empty list falls back to the configured company, and a null list does the
                    // same below.
                    int empresa = ConfiguracaoGeral.Empresa.Codigo;
                    lFiltroEmpresa = empresa.ToString();
                }
            }
            else
            {
                int empresa = ConfiguracaoGeral.Empresa.Codigo;
                lFiltroEmpresa = empresa.ToString();
            }

            // Type 1 shows months, and any other type shows days.
            if (ConfiguracaoGeral.ConfigProduto.TipoDeGarantia == 1)
                tipoGarantia = "mes(es)";
            else
                tipoGarantia = "dias";

            // Selects the price column by its configured number, with 0 falling back to
            // PrecoVenda2. Example: PrecoVenda 4 gives "PrecoVenda4".
            string precoConfigurado = string.Format("PrecoVenda{0}", ConfiguracaoGeral.ConfigProduto.PrecoVenda == 0 ? 2 : ConfiguracaoGeral.ConfigProduto.PrecoVenda);
            StringBuilder strSql = new StringBuilder();

            // Origem and DataCriacao are stored for each collected code, but the final select
            // reads only CodProduto.
            strSql.AppendLine("Declare @TabTemp Table(CodProduto int, Origem varchar(10), DataCriacao DateTime); ");
            strSql.AppendLine("");

            // Codigo requires codigoEspecifico to be set; .Value on a null throws
            // InvalidOperationException.
            if (tipoSelect == EnumTipoSelectProduto.Codigo)
            {
                strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao) ");
                // The code is formatted into the text as an integer. Codigo mode checks neither
                // pending flags nor sync rows at this stage.
                strSql.AppendLine(string.Format("   Values ({0}, 'Codigo', null) ", codigoEspecifico.Value));
            }

            // Normal mode collects products whose SincProduto row is pending and whose anuncio on
            // the platform is active. A specific code or the debug list replaces the pending
            // filter, and ForcarAtualizacao drops it.
            if (tipoSelect == EnumTipoSelectProduto.Normal)
            {
                strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao) ");
                strSql.AppendLine(" Select Anuncio.CodProduto, 'Produto', S.DataCriacao ");
                // Product sync rows are the source, and the join finds the anuncio on the same
                // platform.
                strSql.AppendLine("  from SincProduto S " + lock1 + " ");
                strSql.AppendLine(" left join ProdutosAnuncio Anuncio " + lock1 + " on Anuncio.CodProduto = S.CodProduto");
                strSql.AppendLine("                                             and Anuncio.CodPlataforma = S.CodPlataforma ");
                strSql.AppendLine("  Where S.CodPlataforma = @CodPlataforma ");
                // Coalesce treats a missing anuncio as inactive, so products without an anuncio on
                // the platform are skipped.
                strSql.AppendLine("    and Coalesce(Anuncio.StatusAtivoSite, 0) = 1");

                // A specific code limits the set to that product, keeps the active-anuncio rule
                // and ignores the pending flag.
                if (codigoEspecifico.HasValue && codigoEspecifico.Value > 0)
                    strSql.AppendLine(string.Format("  and S.CodProduto = {0}", codigoEspecifico.Value));
                else
                {
                    // The debug list is pasted as written into the IN clause. In the pending
                    // filter, Coalesce(S.FlagAtualizado, 1) treats a null flag as already sent.
                    if (DTO.ConfigDebug.Fl_ProdutosSelecionados && !string.IsNullOrEmpty(DTO.ConfigDebug.ProdutosSelecionados))
                        strSql.AppendLine("  and S.CodProduto in (" + DTO.ConfigDebug.ProdutosSelecionados + ")");
                    else
                        if (!ConfiguracaoGeral.ConfigProduto.ForcarAtualizacao)
                        strSql.AppendLine("    and Coalesce(S.FlagAtualizado, 1) = 0");
                }

                strSql.AppendLine("");

                // Also queues every active anuncio in the same similarity group as a pending
                // product. Each is queued once per product with the earliest DataCriacao, and
                // products already in @TabTemp are skipped.
                if (!ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
                {
                    // This insert runs after the first one, so its NOT EXISTS test sees the codes
                    // that insert added.
                    strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao) ");
                    // min(DataCriacao) together with the group by gives one row per similar
                    // product's anuncio code.
                    strSql.AppendLine(" Select AnuncioSim.CodProduto, 'Produto', min(S.DataCriacao)");
                    strSql.AppendLine("   from SincProduto S with(nolock)");
                    // From the pending product, the joins reach its similarity group and then
                    // every member's anuncio on the same platform.
                    strSql.AppendLine("  left join Produtos Prod with(nolock) on Prod.Codigo = S.CodProduto");
                    strSql.AppendLine("  left join ProdutosSimilares PS with(nolock) on PS.CodSimilaridade = Prod.CodSimilaridade");
                    strSql.AppendLine("  left join ProdutosAnuncio AnuncioSim with(nolock) on AnuncioSim.CodProduto = PS.CodProduto");
                    strSql.AppendLine("                                                   and AnuncioSim.CodPlataforma = S.CodPlataforma");
                    strSql.AppendLine("  Where S.CodPlataforma = @CodPlataforma");

                    if (codigoEspecifico.HasValue && codigoEspecifico > 0)
                        strSql.AppendLine(string.Format("  and S.CodProduto = {0}", codigoEspecifico.Value));
                    else
                    {
                        // ForcarAtualizacao is not consulted here, so without a specific code or
                        // the debug list, only pending products pull in their similars.
                        if (DTO.ConfigDebug.Fl_ProdutosSelecionados && !string.IsNullOrEmpty(DTO.ConfigDebug.ProdutosSelecionados))
                            strSql.AppendLine("  and S.CodProduto in (" + DTO.ConfigDebug.ProdutosSelecionados + ")");
                        else
                            strSql.AppendLine("    and Coalesce(S.FlagAtualizado, 1) = 0");
                    }

                    strSql.AppendLine("    and  Coalesce(AnuncioSim.StatusAtivoSite, 0) = 1");
                    strSql.AppendLine("    and not exists(Select * from @TabTemp T Where T.CodProduto = AnuncioSim.CodProduto)");
                    strSql.AppendLine("  group by AnuncioSim.CodProduto");

                    strSql.AppendLine("");
                }
            }

            // Estoque mode has four origins, each limited to active anuncios: the product's own
            // stock sync row, a similar's row, a kit component's row (kits only) and a grade
            // variation's row. The left joins plus Coalesce(S.FlagAtualizado, 1) = 0 exclude
            // anuncios with no pending row. With ForcarAtualizacao every active anuncio is listed.
            // A product can appear under several origins; the final select groups by code.
            if (tipoSelect == EnumTipoSelectProduto.Estoque)
            {
                // Origin 1: the anuncio product's own stock sync row.
                strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao) ");
                strSql.AppendLine("  Select Anuncio.CodProduto, 'Estoque', S.DataCriacao ");
                strSql.AppendLine("   from ProdutosAnuncio Anuncio " + lock1 + " ");
                strSql.AppendLine("  left join Produtos P " + lock1 + " on P.Codigo = Anuncio.CodProduto ");
                // The platform test is part of the join, so anuncios without a sync row remain in
                // the result with S null.
                strSql.AppendLine("  left join SincEstoqueProduto S " + lock1 + " on S.CodProduto = Anuncio.CodProduto");
                strSql.AppendLine("                                          and S.CodPlataforma = @CodPlataforma");
                strSql.AppendLine("  Where Anuncio.CodPlataforma = @CodPlataforma ");
                // Only active anuncios on the platform are candidates, in every origin.
                strSql.AppendLine("    and Anuncio.StatusAtivoSite = 1");

                // For a specific code this origin filters on the sync row's code, so a product
                // with no stock sync row of its own is not added by this block.
                if (codigoEspecifico.HasValue && codigoEspecifico > 0)
                    strSql.AppendLine(string.Format("  and S.CodProduto = {0}", codigoEspecifico.Value));
                else
                {
                    if (DTO.ConfigDebug.Fl_ProdutosSelecionados && !string.IsNullOrEmpty(DTO.ConfigDebug.ProdutosSelecionados))
                        strSql.AppendLine("  and Anuncio.CodProduto in (" + DTO.ConfigDebug.ProdutosSelecionados + ")");
                    else
                    {
                        if (!ConfiguracaoGeral.ConfigProduto.ForcarAtualizacao)
                            strSql.AppendLine("    and Coalesce(S.FlagAtualizado, 1) = 0");
                    }
                }

                strSql.AppendLine("");

                // Origin 2: sync rows of any product in the anuncio product's similarity group.
                strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao) ");
                strSql.AppendLine(" Select Anuncio.CodProduto, 'Similar', S.DataCriacao ");
                strSql.AppendLine("   from ProdutosAnuncio Anuncio " + lock1 + " ");
                strSql.AppendLine("  left join Produtos P " + lock1 + " on P.Codigo = Anuncio.CodProduto ");
                strSql.AppendLine("  left join ProdutosSimilares Sim " + lock1 + " on Sim.CodSimilaridade = P.CodSimilaridade");
                strSql.AppendLine("  left join SincEstoqueProduto S " + lock1 + " on S.CodPlataforma = @CodPlataforma");
                // A product without a similarity group joins no similars, so S stays null for it.
                strSql.AppendLine("                                             and S.CodProduto = Sim.CodProduto");
                strSql.AppendLine("  Where Anuncio.CodPlataforma = @CodPlataforma ");
                strSql.AppendLine("    and Anuncio.StatusAtivoSite = 1");

                // In this origin and the next two, a specific code filters on the anuncio's
                // product. Their left joins always give at least one row for an active anuncio, so
                // the product is collected even without sync rows.
                if (codigoEspecifico.HasValue && codigoEspecifico > 0)
                    strSql.AppendLine(string.Format("  and Anuncio.CodProduto = {0}", codigoEspecifico.Value));
                else
                {
                    if (DTO.ConfigDebug.Fl_ProdutosSelecionados && !string.IsNullOrEmpty(DTO.ConfigDebug.ProdutosSelecionados))
                        strSql.AppendLine("  and Anuncio.CodProduto in (" + DTO.ConfigDebug.ProdutosSelecionados + ")");
                    else
                    {
                        if (!ConfiguracaoGeral.ConfigProduto.ForcarAtualizacao)
                            strSql.AppendLine("    and Coalesce(S.FlagAtualizado, 1) = 0 ");
                    }
                }

                strSql.AppendLine("");
                strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao) ");
                // Origin 3: sync rows of the kit's components.
                strSql.AppendLine(" Select Anuncio.CodProduto, 'Componente', S.DataCriacao ");
                strSql.AppendLine("   from ProdutosAnuncio Anuncio " + lock1 + " ");
                strSql.AppendLine(" left join Produtos P " + lock1 + " on P.Codigo = Anuncio.CodProduto ");
                strSql.AppendLine(" left join ComposicaoProduto Comp " + lock1 + " on Comp.CodProdutoPrin = P.Codigo");
                strSql.AppendLine(" left join SincEstoqueProduto S " + lock1 + " on S.CodPlataforma = @CodPlataforma");
                strSql.AppendLine("                                            and S.CodProduto = Comp.CodProdutoComp");
                strSql.AppendLine("Where Anuncio.CodPlataforma = @CodPlataforma ");
                strSql.AppendLine("  and Anuncio.StatusAtivoSite = 1");
                // Only products flagged as kits take part in this origin.
                strSql.AppendLine("  and P.FlagMostrarEstoqueComposicao = 1");

                if (codigoEspecifico.HasValue && codigoEspecifico > 0)
                    strSql.AppendLine(string.Format("  and Anuncio.CodProduto = {0}", codigoEspecifico.Value));
                else
                {
                    if (DTO.ConfigDebug.Fl_ProdutosSelecionados && !string.IsNullOrEmpty(DTO.ConfigDebug.ProdutosSelecionados))
                        strSql.AppendLine("  and Anuncio.CodProduto in (" + DTO.ConfigDebug.ProdutosSelecionados + ")");
                    else
                    {
                        if (!ConfiguracaoGeral.ConfigProduto.ForcarAtualizacao)
                            strSql.AppendLine("  and Coalesce(S.FlagAtualizado, 1) = 0");
                    }
                }

                strSql.AppendLine("");

                strSql.AppendLine("Insert into @TabTemp(CodProduto, Origem, DataCriacao)");
                // Origin 4: sync rows of the variation products linked through the anuncio grade.
                strSql.AppendLine(" Select Anuncio.CodProduto, 'Grade', S.DataCriacao");
                strSql.AppendLine("   from ProdutosAnuncio Anuncio " + lock1 + " ");
                // Grade rows are joined on the parent product only, so variations belonging to any
                // anuncio of that product count here.
                strSql.AppendLine(" left join ProdutosAnuncioGrade Grade " + lock1 + " on Grade.CodProdutoPrinc = Anuncio.CodProduto ");
                strSql.AppendLine(" left join SincEstoqueProduto S " + lock1 + " on S.CodPlataforma = @CodPlataforma");
                strSql.AppendLine("                                         and S.CodProduto = Grade.CodProdutoMov ");
                strSql.AppendLine("Where Anuncio.CodPlataforma = @CodPlataforma");
                strSql.AppendLine("  and Anuncio.StatusAtivoSite = 1");

                if (codigoEspecifico.HasValue && codigoEspecifico > 0)
                    strSql.AppendLine(string.Format("  and Anuncio.CodProduto = {0}", codigoEspecifico.Value));
                else
                {
                    if (DTO.ConfigDebug.Fl_ProdutosSelecionados && !string.IsNullOrEmpty(DTO.ConfigDebug.ProdutosSelecionados))
                        strSql.AppendLine("  and Anuncio.CodProduto in (" + DTO.ConfigDebug.ProdutosSelecionados + ")");
                    else
                    {
                        if (!ConfiguracaoGeral.ConfigProduto.ForcarAtualizacao)
                            strSql.AppendLine("  and Coalesce(S.FlagAtualizado, 1) = 0");
                    }
                }

                strSql.AppendLine("");
            }

            // The final select gives one row per active anuncio of each distinct collected
            // product, joined to product, stock, price, cost and promotion data.
            strSql.AppendLine("Select Anuncio.CodProduto as Codigo, Prod.Altura, Prod.Comprimento, ");
            // An empty anuncio description falls back to the product's description.
            strSql.AppendLine("  Case when Anuncio.Descricao = '' then Prod.Descricao else Anuncio.Descricao end as Descricao, ");
            strSql.AppendLine("       Anuncio.CodAnuncio, Prod.Largura, Prod.Volume, Prod.PesoBruto, Prod.CodSimilaridade, ");
            // RefProdutoSite is aliased IdProdutoSite, and ObterDadosProduto parses it into
            // IdSite.
            strSql.AppendLine("       Anuncio.RefTecnica, Anuncio.RefProdutoSite as IdProdutoSite, Anuncio.RefComercial, ");
            strSql.AppendLine("       Prod.CodMarca, Prod.CodGrupo, Anuncio.StatusAtivoSite, Marca.Observacao, ");
            strSql.AppendLine("       Prod.PrazoGarantia, Prod.DataCadastro, Prod.TransacaoEmpresas, Prod.NumOriginal, ");
            strSql.AppendLine("       Prod.FlagMostrarEstoqueComposicao as EhKit, Anuncio.NumFabricante, ");
            strSql.AppendLine("       Prod.CodTributacaoSai, Prod.UnidVenda, Prod.CodClassFiscal, Anuncio.AjustePreco,");
            // QuantComposicao, PrecoComposicao and AliqIPI are constant 0 here, so the fields
            // mapped from them are always 0 from this query.
            strSql.AppendLine("       0 as QuantComposicao, 0 as PrecoComposicao, Anuncio.IdCategoriaSite, ");
            strSql.AppendLine("       0 as AliqIPI,");
            // Estoque and ListaPreco come from left joins at the end, so their columns are null
            // when no record exists.
            strSql.AppendLine("       Estoque.EstoqueMinimo, ListaPreco.CodLista, Prod.EmbVenda, ");
            // Stock net of reservations in the company's stock company only.
            strSql.AppendLine("       (Estoque.QuantEstoque - Estoque.QuantReservada) as QuantEstoque, ");
            // The cost figures come from ViewCustosProduto for the price-list company.
            strSql.AppendLine("       ListaCustos.ValorCustoFor, ListaCustos.ValorCustoMedio, ListaCustos.ValorUltimaCompra,");
            strSql.AppendLine("       ListaCustos.ValorUltimaCompraReal, ListaPreco.ValorCustoLiquido, ");

            // multiGarantia is pasted in as a number. Example: PrazoGarantia 6 with type 2 gives
            // 180 in the text.
            strSql.AppendLine(string.Format("      (Case When Prod.PrazoGarantia > 0 then Cast((Prod.PrazoGarantia * {0})", multiGarantia));
            // tipoGarantia is pasted as literal text inside the quoted phrase.
            strSql.AppendLine("               as Varchar(5)) " + concat + " ' " + tipoGarantia + " após o recebimento do produto'");
            // A PrazoGarantia of 0 or null gives the fixed fallback text.
            strSql.AppendLine("            else 'Garantia contra defeito de fabricação' end) as strPrazoGarantia, ");
            // "Imediata" when there is stock; "Disponível em N dia útil/dias úteis" when there is
            // no stock but delivery days exist; "Outro" when there are neither.
            strSql.AppendLine("       Case when Estoque.QuantEstoque > 0 Then 'Imediata'");
            // When the stock record is absent, QuantEstoque is null, no branch matches and
            // Disponivel is null, which the mapper turns into an empty string.
            strSql.AppendLine("            when Estoque.QuantEstoque <= 0 and Estoque.DiasEntregaCompra > 0");
            strSql.AppendLine("                then 'Disponível em ' " + concat + " (Cast(Estoque.DiasEntregaCompra as varchar(5))) " + concat + " ");
            // Example: DiasEntregaCompra 1 gives "Disponível em 1 dia útil", and 3 gives
            // "Disponível em 3 dias úteis".
            strSql.AppendLine("\t\t    Case when Estoque.DiasEntregaCompra = 1 then ' dia útil'");
            strSql.AppendLine("\t\t\t        when Estoque.DiasEntregaCompra > 1 then ' dias úteis' end");
            strSql.AppendLine("\t        when Estoque.QuantEstoque <= 0 and Estoque.DiasEntregaCompra = 0 then ");
            strSql.AppendLine("                                'Outro' end as Disponivel,");

            // Coalesce returns '' when no barcode matches.
            strSql.AppendLine(" " + coalesce + "((Select " + top + " 1 CodigoBarra from CodigoBarraProdutos");
            strSql.AppendLine("             where CodProduto = Prod.Codigo ");

            // With IgnorarCodigoBarrasPrincipal, the first barcode longer than 12 characters with
            // quantity 1 is used; otherwise the principal one. No barcode gives ''.
            if (ConfiguracaoGeral.ConfigProduto.IgnorarCodigoBarrasPrincipal)
                strSql.AppendLine("       and Len(CodigoBarra) > 12 and Quantidade = 1), '') as CodigoBarras, ");
            else
                strSql.AppendLine("\t   and FlagPrincipal = 1), '') as CodigoBarras,");

            // IPI is added to the price only when the item is flagged for it and the company does
            // not deduct taxes from the unit value. Example: 100.00 at 10% gives 110.00; Round
            // keeps two decimals.
            strSql.AppendLine("   Coalesce(ListaPreco." + precoConfigurado + ",0) ");
            // The IPI term depends on the item's flag and on the deduction type of the configured
            // company, Emp.
            strSql.AppendLine("             + Case When ListaPreco.FlagIPIVenda = 1 and Emp.TipoDeduzirImpostoValorUnit = 0");
            strSql.AppendLine("                    Then Round(ListaPreco." + precoConfigurado + " * ListaPreco.AliqIPI / 100,2)");
            strSql.AppendLine("               Else 0 End");
            strSql.AppendLine("            as PrecoVenda, ");

            // PrecoMaximo is the highest price within the similarity group.
            // @ListaPrecoPreferencial 0 uses the principal list; a positive value uses that
            // specific list.
            strSql.AppendLine("    Coalesce((Select Max(LP." + precoConfigurado + ")");
            // Flag, price and rate are each maximized separately over the group, so they need not
            // come from the same member.
            strSql.AppendLine("             + Case When Max(Lp.FlagIPIVenda) = 1 and Emp.TipoDeduzirImpostoValorUnit = 0");
            strSql.AppendLine("                    Then Round(Max(LP." + precoConfigurado + ") * Max(LP.AliqIPI) / 100,2)");
            strSql.AppendLine("                    Else 0 End");
            strSql.AppendLine("                From ProdutosSimilares SimAux1 " + lock1);
            strSql.AppendLine("                left join ViewItemListaPreco LP " + lock1 + " on LP.Codigo = SimAux1.CodProduto");
            strSql.AppendLine("\t\t\t\t\t\t\t\t\t\t\t            and LP.Empresa = Emp.EmpresaListaPreco");
            // The list choice matches the main price join: the principal list when
            // @ListaPrecoPreferencial is 0, otherwise that exact list code.
            strSql.AppendLine("                      and ((@ListaPrecoPreferencial = 0 and LP.FlagPrincipal = 1) or");
            strSql.AppendLine("                           (@ListaPrecoPreferencial > 0 and LP.CodLista = @ListaPrecoPreferencial))");
            strSql.AppendLine("               Where SimAux1.CodSimilaridade = Prod.CodSimilaridade),0) as PrecoMaximo,");

            // PrecoMinimo is taken from this anuncio's grade variations and aggregated with Max,
            // the same way as PrecoMaximo.
            strSql.AppendLine("    Coalesce((Select Max(LP2." + precoConfigurado + ")");
            strSql.AppendLine("             + Case When Max(Lp2.FlagIPIVenda) = 1 and Emp.TipoDeduzirImpostoValorUnit = 0");
            strSql.AppendLine("                    Then Round(Max(LP2." + precoConfigurado + ") * Max(LP2.AliqIPI) / 100,2) ");
            strSql.AppendLine("                    Else 0 End");
            strSql.AppendLine("                from ProdutosAnuncioGrade Grades " + lock1);
            strSql.AppendLine("\t\t        left join ViewItemListaPreco LP2 " + lock1 + " on LP2.Codigo = Grades.CodProdutoMov");
            strSql.AppendLine("                                                         and LP2.Empresa = Emp.EmpresaListaPreco");
            strSql.AppendLine("                      and ((@ListaPrecoPreferencial = 0 and LP2.FlagPrincipal = 1) or");
            strSql.AppendLine("                           (@ListaPrecoPreferencial > 0 and LP2.CodLista = @ListaPrecoPreferencial))");
            strSql.AppendLine("                where Grades.CodProdutoPrinc = Prod.Codigo");
            strSql.AppendLine("\t\t\t\t  and Grades.CodAnuncio = Anuncio.CodAnuncio ");
            // Grouping by parent gives one value, or none when the anuncio has no grade, which
            // Coalesce turns into 0.
            strSql.AppendLine("\t\t\t\tGroup By Grades.CodProdutoPrinc), 0) as PrecoMinimo,");

            // Group stock in the stock company, with the product itself included, net of
            // reservations but not of pending quantities.
            strSql.AppendLine("    Coalesce((Select (Sum(EPAux.QuantEstoque) - Sum(EPAux.QuantReservada))");
            strSql.AppendLine("\t            from ProdutosSimilares SimAux " + lock1);
            strSql.AppendLine("\t\t\t  left join EstoqueProduto EPAux " + lock1 + " on EPAux.CodProduto = SimAux.CodProduto");
            strSql.AppendLine("\t\t\t                                         and EPAux.Empresa = Emp.EmpresaEstoque");
            strSql.AppendLine("               Where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as QuantEstoqueSimilar,");

            // Variation stock for this anuncio's grade in the stock company, net of reservations.
            strSql.AppendLine("\tCoalesce((Select (Sum(EPAux1.QuantEstoque) - Sum(EPAux1.QuantReservada))");
            strSql.AppendLine("\t            from ProdutosAnuncioGrade Grades1 " + lock1);
            strSql.AppendLine("\t\t\t  left join EstoqueProduto EPAux1 " + lock1 + " on EPAux1.CodProduto = Grades1.CodProdutoMov");
            strSql.AppendLine("\t\t\t                                          and EPAux1.Empresa = Emp.EmpresaEstoque");
            strSql.AppendLine("\t\t\t   where Grades1.CodProdutoPrinc = Prod.Codigo");
            strSql.AppendLine("\t\t\t     and Grades1.CodAnuncio = Anuncio.CodAnuncio");
            strSql.AppendLine("\t\t\t   Group By Grades1.CodProdutoPrinc), 0) as QuantEstoqueAux,");

            // Code of a kit this product belongs to, or 0 when none. ObterDadosProduto reads it as
            // a boolean, so any nonzero value means the product is a component.
            strSql.AppendLine("    Coalesce((Select Top 1 CodProdutoPrin from ComposicaoProduto " + lock1 + " ");
            // Estoque.CodProduto is the product's code only when its stock record exists. Without
            // one the subquery finds nothing and gives 0.
            strSql.AppendLine("\t           where CodProdutoComp = Estoque.CodProduto), 0) as EhComponente,");

            // The TotalEstoque columns use the company list built above rather than the stock
            // company alone.
            strSql.AppendLine("    Coalesce((Select (Sum(EPProd.QuantEstoque) - Sum(EPProd.QuantReservada))");
            strSql.AppendLine("\t            from EstoqueProduto EPProd " + lock1);
            strSql.AppendLine("\t\t\t   where EPProd.CodProduto = Prod.Codigo");
            strSql.AppendLine("\t\t\t     and EPProd.Empresa in (" + lFiltroEmpresa + ")");
            strSql.AppendLine("\t\t\t   group by EPProd.CodProduto), 0) as TotalEstoqueProduto,");

            strSql.AppendLine("    Coalesce((Select (Sum(EPAux.QuantEstoque) - Sum(EPAux.QuantReservada))");
            strSql.AppendLine("\t            from ProdutosSimilares SimAux " + lock1);
            strSql.AppendLine("              left join EstoqueProduto EPAux " + lock1 + " on EPAux.CodProduto = SimAux.CodProduto");
            // Other members only. The exclusion sits in the left join's ON clause, so the
            // product's own row joins no stock.
            strSql.AppendLine("\t                                                  and EPAux.CodProduto <> Prod.Codigo");
            strSql.AppendLine("                                                     and EPAux.Empresa in (" + lFiltroEmpresa + ") ");
            strSql.AppendLine("               Where SimAux.CodSimilaridade = Prod.CodSimilaridade), 0) as TotalEstoqueSimilar,");

            strSql.AppendLine(" Coalesce((Select (Sum(EPGrades.QuantEstoque) - Sum(EPGrades.QuantReservada))");
            strSql.AppendLine("             from ProdutosAnuncioGrade Grades " + lock1);
            strSql.AppendLine("           left join EstoqueProduto EPGrades " + lock1 + " on EPGrades.CodProduto = Grades.CodProdutoMov");
            strSql.AppendLine("\t\t\t                                          and EPGrades.Empresa in (" + lFiltroEmpresa + ")");
            strSql.AppendLine("           where Grades.CodProdutoPrinc = Prod.Codigo");
            strSql.AppendLine("             and Grades.CodAnuncio = Anuncio.CodAnuncio");
            strSql.AppendLine("           group by Grades.CodProdutoPrinc), 0) as TotalEstoqueAuxiliar, ");

            // Promotion price, with IPI added by the same rule as the regular price.
            strSql.AppendLine("   Coalesce(ListaPromocao." + precoConfigurado + ",0) ");
            strSql.AppendLine("             + Case When ListaPromocao.FlagIPIVenda = 1 and Emp.TipoDeduzirImpostoValorUnit = 0");
            strSql.AppendLine("                    Then Round(ListaPromocao." + precoConfigurado + " * ListaPromocao.AliqIPI / 100,2)");
            strSql.AppendLine("               Else 0 End");
            strSql.AppendLine("            as PrecoPromocao, ");

            // The promotion's expiry date feeds DataValidadeProm, and it is null when no valid
            // promotion item was joined.
            strSql.AppendLine("   ListaPromocao.DataValidade, ");

            // PossuiGrade for this exact anuncio, used by the SomenteProdutoPrincipal rule in
            // ObterDadosProduto.
            strSql.AppendLine("   Case when exists(Select CodProdutoPrinc from ProdutosAnuncioGrade " + lock1);
            strSql.AppendLine("                     where CodProdutoPrinc = Anuncio.CodProduto ");
            strSql.AppendLine("                       and CodAnuncio = Anuncio.CodAnuncio) then 1 else 0 end PossuiGrade, ");

            // NCM prefers the classification number and falls back to the product's class code.
            // The mapper then strips dots from it.
            strSql.AppendLine("   Case when ClasFis.NumClassificacao is null then Prod.CodClassFiscal else ClasFis.NumClassificacao end as NCM, ");

            // DataCriacao is the database clock at read time. The sync updates compare against it
            // with DataCriacao <= @DataCriacao. On Firebird, current_date carries no time part.
            strSql.AppendLine(" " + curDate + " as DataCriacao ");

            // Any one of the four block flags marks the sale as blocked.
            strSql.AppendLine(", Case When FlagBloqVenda = 1 or FlagBloqListaPreco = 1 or ");
            // VendaBloqueada feeds the zeroing rule in ObterEstoqueVirtualNovo when the product is
            // a kit.
            strSql.AppendLine("       FlagBloqVendaForaEstado = 1 or FlagBloqCotacao = 1 then 1 else 0 end as VendaBloqueada ");

            // Absent optional columns are replaced by constants, so the reader always finds the
            // same column names.
            if (Geral.ExisteCampoTipoAtivacaoAnuncio)
                strSql.AppendLine(", Coalesce(Anuncio.TipoAtivacao, 0) as TipoAtivacao ");
            else
                strSql.AppendLine(", 0 as TipoAtivacao ");

            // Delivery days come from the stock record, the same value used in the Disponivel
            // text.
            strSql.AppendLine(", Estoque.DiasEntregaCompra ");

            // Each optional anuncio column follows the same pattern: Coalesce when it exists, a
            // constant of the same name when it does not.
            if (Geral.ExisteCampoUrlVideoAnuncio)
                strSql.AppendLine(", Coalesce(Anuncio.UrlVideoAnuncio, '') as UrlVideoAnuncio ");
            else
                strSql.AppendLine(", '' as UrlVideoAnuncio ");

            if (Geral.ExisteCampoUnidade)
                strSql.AppendLine(", Coalesce(Anuncio.Unidade, '') as Unidade ");
            else
                strSql.AppendLine(", '' as Unidade ");

            if (Geral.ExisteCampoTipoConversao)
                strSql.AppendLine(", Coalesce(Anuncio.TipoConversao, 0) as TipoConversao ");
            else
                strSql.AppendLine(", 0 as TipoConversao ");

            if (Geral.ExisteCampoFatorConversao)
                strSql.AppendLine(", Coalesce(Anuncio.FatorConversao, 0) as FatorConversao ");
            else
                strSql.AppendLine(", 0 as FatorConversao ");

            // TipoVariacao comes back as 0 when the column is absent.
            if (Geral.ExisteCampoTipoVariacao)
                strSql.AppendLine(", Coalesce(Anuncio.TipoVariacao, 0) as TipoVariacao ");
            else
                strSql.AppendLine(", 0 as TipoVariacao ");

            // Gives one row per collected code whatever its origins; the anuncio join still yields
            // one row per active anuncio on the platform.
            strSql.AppendLine("From (Select T.CodProduto from @TabTemp T Group by T.CodProduto) TempAux ");
            // The anuncio is joined on platform only, so a product with several anuncios gives
            // several rows.
            strSql.AppendLine("left join ProdutosAnuncio Anuncio " + lock1 + " on Anuncio.CodProduto = TempAux.CodProduto ");
            strSql.AppendLine("                                           and Anuncio.CodPlataforma = @CodPLataforma");
            strSql.AppendLine("left join Produtos Prod " + lock1 + " on Prod.Codigo = Anuncio.CodProduto ");
            strSql.AppendLine("left join ClassFiscais ClasFis " + lock1 + " on ClasFis.Codigo = Prod.CodClassFiscal ");
            strSql.AppendLine("left Join Empresas Emp " + lock1 + " on Emp.Codigo = @Empresa ");
            // The stock record of the configured company's stock company.
            strSql.AppendLine("left join EstoqueProduto Estoque " + lock1 + " on Estoque.CodProduto = Prod.Codigo");
            strSql.AppendLine("                                         and Estoque.Empresa = Emp.EmpresaEstoque ");
            // Main price: the item from the principal list, or from the preferred list when one is
            // set.
            strSql.AppendLine("left join ViewItemListaPreco ListaPreco " + lock1 + " on ListaPreco.Codigo = Prod.Codigo");
            strSql.AppendLine("                                                 and ListaPreco.Empresa = Emp.EmpresaListaPreco");
            strSql.AppendLine("                   and ((@ListaPrecoPreferencial = 0 and ListaPreco.FlagPrincipal = 1) or");
            strSql.AppendLine("                        (@ListaPrecoPreferencial > 0 and ListaPreco.CodLista = @ListaPrecoPreferencial))");
            strSql.AppendLine("left join ViewCustosProduto ListaCustos " + lock1 + " on ListaCustos.Codigo = Prod.Codigo");
            strSql.AppendLine("                                                 and ListaCustos.Empresa = Emp.EmpresaListaPreco ");
            // A promotion item counts when FlagPromocao is set, its quantity limit is 0
            // (unlimited) or not yet used up, it matches @ListaPromocao unless
            // @IgnoraCodListaPromocao is set, and its DataValidade is empty or not earlier than
            // today.
            strSql.AppendLine("left join ViewItemListaPreco ListaPromocao " + lock1 + " on ListaPromocao.Codigo = Prod.Codigo");
            // Promotion items come from the same view and price-list company as the main price.
            strSql.AppendLine("                                                    and ListaPromocao.Empresa = Emp.EmpresaListaPreco");
            strSql.AppendLine("\t\t\t\t\t\t\t\t\t                and ListaPromocao.FlagPromocao = 1");
            strSql.AppendLine("    and (ListaPromocao.QuantPromocao = 0 or ListaPromocao.QuantVendida < ListaPromocao.QuantPromocao)");
            // With @IgnoraCodListaPromocao set, any flagged list qualifies. Otherwise
            // @ListaPromocao must be positive and match the item's list.
            strSql.AppendLine("                                                   and (@IgnoraCodListaPromocao = 1 or ");
            strSql.AppendLine("(@IgnoraCodListaPromocao = 0 and @ListaPromocao > 0 and ListaPromocao.CodLista = @ListaPromocao))");
            strSql.AppendLine("                                                    and (ListaPromocao.DataValidade is null or");
            strSql.AppendLine("\t\t\t\t\t\t\t\t\t                    (ListaPromocao.DataValidade is not null");
            strSql.AppendLine("                                 and ListaPromocao.DataValidade >= " + curDate + ")");
            strSql.AppendLine("                               and (ListaPromocao.QuantPromocao = 0 ");
            strSql.AppendLine("                                    or ListaPromocao.QuantVendida < ListaPromocao.QuantPromocao)) ");

            // Marca supplies the Observacao column in the select.
            strSql.AppendLine("left join Marcas Marca " + lock1 + " on Marca.Codigo = Prod.CodMarca ");
            strSql.AppendLine("left join Grupos Grupo " + lock1 + " on Grupo.Codigo = Prod.CodGrupo ");

            // A collected code with no anuncio on the platform has a null CodProduto here and is
            // dropped.
            strSql.AppendLine("where Anuncio.CodProduto is not null");
            strSql.AppendLine("  and Anuncio.StatusAtivoSite = 1");

            return strSql.ToString();
        }

        /// <summary>
        /// Fills the site reference only when it is empty. An existing reference is never
        /// overwritten, and in that case the call returns false. Both success and failure are
        /// logged.
        /// </summary>
        public bool AtualizarRefProdutoSiteNoIxvinia(Produto produto)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                // The empty-or-null condition means the first stored reference is kept against
                // every later call.
                strSql.AppendLine("Update ProdutosAnuncio Set RefProdutoSite = @IdSite ");
                strSql.AppendLine("Where CodProduto = @CodProduto");
                strSql.AppendLine("  and CodAnuncio = @IdAnuncio");
                strSql.AppendLine("  and (RefProdutoSite = '' or RefProdutoSite is null)");

                parans.Add("@CodProduto", produto.Codigo);
                parans.Add("@IdSite", produto.IdSite);
                // CodAnuncio selects which of the product's anuncios is filled.
                parans.Add("@IdAnuncio", produto.CodAnuncio);

                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);

                // Only a successful fill is logged here. When nothing changed, the method returns
                // false without a log entry.
                if (result > 0)
                {
                    // The log text names the machine that made the change and the reference it
                    // stored.
                    string msg = string.Format("Anúncio {0} do Produto {1} registrado com sucesso no eCommerce ", produto.CodAnuncio, produto.Codigo) +
                        "pela máquina: " + Environment.MachineName + ". RefProdutoSite: " + produto.IdSite;

                    LogIntegracao log = new LogIntegracao()
                    {
                        Operacao = EnumTipoOperacao.SalvarOperacao,
                        Tabela = "ProdutosAnuncio",
                        Chave = produto.CodAnuncio.ToString(),
                        Observacoes = msg
                    };

                    RegistrarLog(log);
                }

                return result > 0;
            }
            catch (Exception er)
            {
                string msg = string.Format("Erro ao atualizar Anuncio do Produto. IdAnuncio = {0} ", produto.CodAnuncio) +
                    string.Format("- Produto: {0} - IdProdutoSite = {1}. Erro: {2}", produto.Codigo, produto.IdSite, er.Message);

                LogIntegracao log = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.SalvarOperacao,
                    Tabela = "ProdutosAnuncio",
                    Chave = produto.CodAnuncio.ToString(),
                    Observacoes = string.Format("Erro ao atualizar Anuncio do Produto. IdAnuncio = {0} ", produto.CodAnuncio) +
                        string.Format("- Produto: {0} - IdProdutoSite = {1}. Erro: {2}", produto.Codigo, produto.IdSite, er.Message)
                };

                RegistrarLog(log);
                // The same message is both logged and thrown.
                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Overwrites only RefComercial of one anuncio, matched by product, anuncio and platform,
        /// and returns true when a row changed. The text is stored as given, without trimming.
        /// </summary>
        public bool AtualizarRefComercialAnuncio(ProdutoAnuncio anuncio)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                strSql.AppendLine("Update ProdutosAnuncio Set RefComercial = @RefCom ");
                strSql.AppendLine("where CodProduto = @CodPro");
                strSql.AppendLine("  and CodAnuncio = @Anuncio");
                strSql.AppendLine("  and CodPlataforma = @Plataforma");

                parans.Add("@RefCom", anuncio.RefComercial);
                parans.Add("@CodPro", anuncio.CodProduto);
                parans.Add("@Anuncio", anuncio.CodAnuncio);
                parans.Add("@Plataforma", anuncio.CodPlataforma);

                return ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans) > 0;
            }
            catch (Exception er)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Erro ao atualizar Ref. Comercial do Anúncio: ");
                sb.Append(string.Format("Produto: {0} - Anúncio: {1} ", anuncio.CodProduto, anuncio.CodAnuncio));
                sb.Append("Erro: " + er.Message);

                throw new ApplicationException(sb.ToString());
            }
        }

        /// <summary>
        /// marcarPendencia true stores flag 0 (pending); false stores 1 (sent). An existing row is
        /// updated only if it was created no later than produto.DataCriacao, so a mark made after
        /// the product was read survives. A new row gets the current client time.
        /// </summary>
        public bool AtualizarSincProduto(Produto produto, bool marcarPendencia)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                parans.Add("@CodProduto", produto.Codigo);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                // produto.DataCriacao is the read time set by ObterDadosProduto, and it bounds
                // which rows may be changed.
                parans.Add("@DataCriacao", produto.DataCriacao);
                parans.Add("@Flag", marcarPendencia ? 0 : 1);

                // The existence check decides between update and insert, and both statements use
                // the same parameters.
                strSql.AppendLine("Select * from SincProduto ");
                strSql.AppendLine(" where CodProduto = @CodProduto");
                strSql.AppendLine("   and CodPlataforma = @CodPlataforma");

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                // The builder is cleared and reused for the write statement.
                strSql.Clear();

                if (dt != null && dt.Rows.Count > 0)
                {
                    strSql.AppendLine("Update SincProduto Set FlagAtualizado = @Flag ");
                    strSql.AppendLine("where CodProduto = @CodProduto");
                    strSql.AppendLine("  and CodPlataforma = @CodPlataforma");
                    // A row re-marked after the read has a later DataCriacao and is left alone.
                    // Example: read at 10:00, re-marked at 10:05 and cleared at 10:10, the row
                    // stays pending.
                    strSql.AppendLine("  and DataCriacao <= @DataCriacao");
                }
                else
                {
                    strSql.AppendLine("Insert into SincProduto(CodProduto, CodPlataforma, DataCriacao, FlagAtualizado)");
                    strSql.AppendLine("    values(@CodProduto, @CodPlataforma, @DataCriacao, @Flag)");

                    // A new row gets the current client time instead of the read time.
                    parans["@DataCriacao"] = DateTime.Now;
                }

                // result reflects only this statement, not the similar-group update below.
                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);

                // After clearing, the rows of every product in the same similarity group are
                // cleared under the same date rule. Without a similarity group the subquery yields
                // only null and matches nothing.
                if (!marcarPendencia)
                {
                    // The date parameter still holds what the first write used, so after an insert
                    // the client time becomes the bound for the group update.
                    strSql.Clear();
                    strSql.AppendLine("Update SincProduto Set FlagAtualizado = @Flag ");
                    strSql.AppendLine("Where CodPlataforma = @CodPlataforma");
                    strSql.AppendLine("  and DataCriacao <= @DataCriacao");
                    strSql.AppendLine("  and CodProduto in (Select PS.CodProduto");
                    strSql.AppendLine("                       from Produtos P");
                    strSql.AppendLine("                      left join ProdutosSimilares PS on PS.CodSimilaridade = P.CodSimilaridade");
                    // The subquery lists the members of the product's similarity group, with the
                    // product itself among them when it is listed.
                    strSql.AppendLine("                      where P.Codigo = @CodProduto)");

                    ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                }

                return result > 0;
            }
            catch (Exception er)
            {
                string msg = string.Format("Erro ao atualizar FlagAtualizado da Sincronização de Produto. IdAnuncio = {0} ", produto.CodAnuncio) +
                    string.Format("- Produto: {0} - IdProdutoSite = {1}. Erro: {2}", produto.Codigo, produto.IdSite, er.Message);
                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Clears stock sync for the product, its similars and, for kits, its components. Each row
        /// is cleared only if it was created no later than produto.DataCriacao. The return value
        /// reflects only the product's own row.
        /// </summary>
        public bool AtualizarSincEstoqueProduto(Produto produto)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                // Sets the flag to 1, meaning sent, on the product's own row under the date rule.
                strSql.AppendLine("Update SincEstoqueProduto Set FlagAtualizado = 1");
                strSql.AppendLine("Where CodProduto = @CodProduto");
                strSql.AppendLine("  and CodPlataforma = @CodPlataforma");
                strSql.AppendLine("  and DataCriacao <= @DataCriacao");

                parans.Add("@CodProduto", produto.Codigo);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                parans.Add("@DataCriacao", produto.DataCriacao);

                int result = ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);

                // Similar rows are cleared whenever the product has a group, whatever
                // SomenteProdutoPrincipal says.
                if (produto.CodSimilaridade > 0)
                {
                    strSql.Clear();
                    // The parameters are cleared and re-added so that each statement binds only
                    // its own.
                    parans.Clear();

                    strSql.AppendLine("Update SincEstoqueProduto Set FlagAtualizado = 1 ");
                    strSql.AppendLine(" Where Exists(Select CodProduto from ProdutosSimilares ");
                    strSql.AppendLine("               where CodSimilaridade = @CodSimilaridade");
                    strSql.AppendLine("                 and CodProduto = SincEstoqueProduto.CodProduto)");
                    strSql.AppendLine("   and CodPlataforma = @CodPlataforma");
                    strSql.AppendLine("   and DataCriacao <= @DataCriacao");

                    parans.Add("@CodSimilaridade", produto.CodSimilaridade);
                    parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                    parans.Add("@DataCriacao", produto.DataCriacao);

                    ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                }

                // For kits the components' rows are cleared too, matching the component origin of
                // the Estoque query.
                if (produto.EhKit)
                {
                    strSql.Clear();
                    parans.Clear();

                    strSql.AppendLine("Update SincEstoqueProduto Set FlagAtualizado = 1 ");
                    strSql.AppendLine(" Where Exists(Select CodProdutoComp from ComposicaoProduto ");
                    strSql.AppendLine("               where CodProdutoPrin = @ProdutoPrincipal");
                    strSql.AppendLine("                 and CodProdutoComp = SincEstoqueProduto.CodProduto)");
                    strSql.AppendLine("   and CodPlataforma = @CodPlataforma");
                    strSql.AppendLine("   and DataCriacao <= @DataCriacao");

                    parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                    parans.Add("@DataCriacao", produto.DataCriacao);
                    parans.Add("@ProdutoPrincipal", produto.Codigo);

                    ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
                }

                return result > 0;
            }
            catch (Exception er)
            {
                string msg = "Erro ao atualizar FlagAtualizado da Sincronização de Estoque " +
                    string.Format("do Produto: {0} - IdProdutoSite = {1}. Erro: {2}", produto.Codigo, produto.IdSite, er.Message);

                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Clears the variation's row under the same date rule, logs it, and returns true whenever
        /// no exception occurred, even if no row changed.
        /// </summary>
        public bool AtualizarSincEstoqueVariacao(Variacao variacao)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                strSql.AppendLine("Update SincEstoqueProduto Set FlagAtualizado = 1");
                strSql.AppendLine("Where CodProduto = @CodProduto");
                strSql.AppendLine("  and CodPlataforma = @CodPlataforma");
                strSql.AppendLine("  and DataCriacao <= @DataCriacao");

                // The variation product's code, CodProdutoMov, identifies the row to clear.
                parans.Add("@CodProduto", variacao.CodProdutoMov);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                // variacao.DataCriacao plays the same role here that produto.DataCriacao plays for
                // products.
                parans.Add("@DataCriacao", variacao.DataCriacao);

                ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);

                LogIntegracao log = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.SalvarOperacao,
                    Tabela = "SincEstoqueProduto",
                    Observacoes = "Atualização do FlagAtualizado da Sincronização de Estoque " +
                    string.Format("da Grade: {0} - IdGradeSite = {1}.", variacao.CodProdutoMov, variacao.IdGradeSite),
                    Chave = string.Format("{0}|{1}", variacao.CodProdutoMov, variacao.IdGradeSite)
                };

                RegistrarLog(log);

                return true;
            }
            catch (Exception er)
            {
                LogIntegracao log = new LogIntegracao()
                {
                    Operacao = EnumTipoOperacao.SalvarOperacao,
                    Tabela = "SincEstoqueProduto",
                    Observacoes = "Erro ao atualizar FlagAtualizado da Sincronização de Estoque " +
                    string.Format("da Grade: {0} - IdGradeSite = {1}. Erro: {2}", variacao.CodProdutoMov, variacao.IdGradeSite, er.Message)
                };

                RegistrarLog(log);
                // The exception carries the same text as the log entry.
                throw new ApplicationException(log.Observacoes);
            }
        }

        /// <summary>
        /// Records a snapshot of what was sent for stock; errors are swallowed.
        /// </summary>
        public void RegistrarLog(Produto produto)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                Dictionary<string, Object> parans = new Dictionary<string, object>();

                strSql.AppendLine("Insert into SincEstoqueProdutoLog(CodProduto, CodPlataforma, EmpresaEstoque,");
                strSql.AppendLine("                      EhKit, DataCriacao, QuantEstoque, FlagSiteAtualizado) ");
                strSql.AppendLine("                      values(@CodProduto, @CodPlataforma, @Empresa, @EhKit, ");
                // The database clock supplies the timestamp.
                strSql.AppendLine("                       GetDate(), @QuantEstoque, @FlagSiteAtualizado)");

                parans.Add("@CodProduto", produto.Codigo);
                parans.Add("@CodPlataforma", DTO.Configuracoes.CodPlataforma);
                // The configured company code is stored in the EmpresaEstoque column.
                parans.Add("@Empresa", ConfiguracaoGeral.Empresa.Codigo);
                parans.Add("@EhKit", produto.EhKit);
                parans.Add("@QuantEstoque", produto.QuantidadeEstoque);
                // Atualizado starts false in ObterDadosProduto, so it is stored as true only if it
                // was set after mapping.
                parans.Add("@FlagSiteAtualizado", produto.Atualizado);

                ExecutorSql.ExecuteNonQuery(strSql.ToString(), parans);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// _tipoLista only changes the progress text; 0 and unknown values read "Pendente de
        /// Sincronização.".
        /// </summary>
        private List<Produto> ObterListaProduto(DataTable dt, int _tipoLista)
        {
            List<Produto> produtos = new List<Produto>();

            // A null table gives an empty list. Both public callers check for rows first and
            // return null themselves when there are none.
            if (dt == null)
                return produtos;
            else
            {
                string msgRegistro = string.Empty;
                string msgTipoImportacao = string.Empty;

                switch (_tipoLista)
                {
                    //Normal
                    case 0:
                    default:
                        msgRegistro = "Pendente de Sincronização.";
                        msgTipoImportacao = "produto";
                        break;

                    case 1: //Normal Sincronizados
                        msgRegistro = "Sincronizado.";
                        msgTipoImportacao = "produto";
                        break;

                    case 2: //Estoque
                        msgRegistro = "com Estoque Pendente.";
                        msgTipoImportacao = "produto";
                        break;

                    case 3: //Preço
                        msgRegistro = "com Preço Pendente.";
                        msgTipoImportacao = "produto";
                        break;

                    case 4: //Codigo Específico
                        msgRegistro = "para atualização: Código: ";
                        msgTipoImportacao = "Kit";
                        break;
                }

                // i is the 1-based position reported to OnAcao.
                int i = 0;
                foreach (DataRow row in dt.Rows)
                {
                    i++;

                    // Each row triggers the extra lookups in ObterDadosProduto, so a long list
                    // runs many queries.
                    Produto prod = ObterDadosProduto(row);

                    // Example: "Obtendo produto 123, 4 de 10 Pendente de Sincronização."
                    string msg = string.Format("Obtendo {0} {1}, {2} de {3} {4}",
                        msgTipoImportacao, prod.Codigo, i, dt.Rows.Count, msgRegistro);

                    OnAcao?.Invoke(msg, i, dt.Rows.Count);

                    produtos.Add(prod);
                }
                return produtos;
            }
        }

        /// <summary>
        /// Maps one row from MontarSelectProdutoNovo. Each call runs further queries: group, brand,
        /// images and, for kits, virtual stock.
        /// </summary>
        private Produto ObterDadosProduto(DataRow row)
        {
            // Values are read into locals first, because several of them take part in the stock
            // and price rules below before the object is built.
            string idProduto = row["IdProdutoSite"] != DBNull.Value ? row["IdProdutoSite"].ToString() : string.Empty;
            string descricao = row["Descricao"] != DBNull.Value ? row["Descricao"].ToString() : string.Empty;
            string refTecnica = row["RefTecnica"] != DBNull.Value ? row["RefTecnica"].ToString() : string.Empty;
            decimal valorCustoFor = row["ValorCustoFor"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoFor"]) : 0;
            decimal valorCustoMedio = row["ValorCustoMedio"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoMedio"]) : 0;
            decimal valorUltimaCompra = row["ValorUltimaCompra"] != DBNull.Value ? Convert.ToDecimal(row["ValorUltimaCompra"]) : 0;
            decimal valorUltimaCompraReal = row["ValorUltimaCompraReal"] != DBNull.Value ? Convert.ToDecimal(row["ValorUltimaCompraReal"]) : 0;
            decimal valorCustoLiquido = row["ValorCustoLiquido"] != DBNull.Value ? Convert.ToDecimal(row["ValorCustoLiquido"]) : 0;
            // PrecoVenda already includes IPI whenever the SQL rule applied it.
            decimal precoVenda = row["PrecoVenda"] != DBNull.Value ? Convert.ToDecimal(row["PrecoVenda"]) : 0;
            decimal precoMax = row["PrecoMaximo"] != DBNull.Value ? Convert.ToDecimal(row["PrecoMaximo"]) : 0;
            decimal precoMin = row["PrecoMinimo"] != DBNull.Value ? Convert.ToDecimal(row["PrecoMinimo"]) : 0;
            // Rounding follows the same int and decimal pairing as ObterEstoqueProduto: the int
            // locals are rounded, and the Real locals keep the fraction.
            int estoque = row["QuantEstoque"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoque"]) : 0;
            decimal estoqueReal = row["QuantEstoque"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoque"]) : 0;
            int estoqueSimilar = row["QuantEstoqueSimilar"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueSimilar"]) : 0;
            decimal estoqueSimilarReal = row["QuantEstoqueSimilar"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoqueSimilar"]) : 0;
            int estoqueGrades = row["QuantEstoqueAux"] != DBNull.Value ? Convert.ToInt32(row["QuantEstoqueAux"]) : 0;
            decimal estoqueGradesReal = row["QuantEstoqueAux"] != DBNull.Value ? Convert.ToDecimal(row["QuantEstoqueAux"]) : 0;
            string codMarca = row["CodMarca"] != DBNull.Value ? row["CodMarca"].ToString() : string.Empty;
            int codGrupo = row["CodGrupo"] != DBNull.Value ? Convert.ToInt32(row["CodGrupo"]) : 0;
            string idsCategoria = row["IdCategoriaSite"] != DBNull.Value ? row["IdCategoriaSite"].ToString() : string.Empty;
            bool ehKit = row["EhKit"] != DBNull.Value ? Convert.ToBoolean(row["EhKit"]) : false;
            int estoqueSomaProduto = row["TotalEstoqueProduto"] != DBNull.Value ? Convert.ToInt32(row["TotalEstoqueProduto"]) : 0;
            decimal estoqueSomaProdutoReal = row["TotalEstoqueProduto"] != DBNull.Value ? Convert.ToDecimal(row["TotalEstoqueProduto"]) : 0;
            int estoqueSomaSimilar = row["TotalEstoqueSimilar"] != DBNull.Value ? Convert.ToInt32(row["TotalEstoqueSimilar"]) : 0;
            decimal estoqueSomaSimilarReal = row["TotalEstoqueSimilar"] != DBNull.Value ? Convert.ToDecimal(row["TotalEstoqueSimilar"]) : 0;
            int estoqueSomaAux = row["TotalEstoqueAuxiliar"] != DBNull.Value ? Convert.ToInt32(row["TotalEstoqueAuxiliar"]) : 0;
            decimal estoqueSomaAuxReal = row["TotalEstoqueAuxiliar"] != DBNull.Value ? Convert.ToDecimal(row["TotalEstoqueAuxiliar"]) : 0;
            decimal ajustePreco = row["AjustePreco"] != DBNull.Value ? Convert.ToDecimal(row["AjustePreco"]) : 0;
            // Total adjustment is the global AjustePreco plus the anuncio's own. Example: 5 + 2
            // gives 7.
            decimal ajusteTotal = ConfiguracaoGeral.ConfigProduto.AjustePreco + ajustePreco;
            // A direct cast, unlike Convert, requires the column to come back as decimal.
            decimal precoPromocao = row["PrecoPromocao"] != DBNull.Value ? (decimal)row["PrecoPromocao"] : 0;
            decimal peso = row["PesoBruto"] != DBNull.Value ? Convert.ToDecimal(row["PesoBruto"]) : 0;
            // Weight is multiplied by 1000 and rounded to a whole number, so 0.25 becomes 250.
            // Anything that rounds to 0 becomes 1, so a zero weight is never sent. PesoBruto then
            // holds this scaled value.
            Int32 pesoAux = Convert.ToInt32(peso * 1000);

            if (pesoAux == 0)
                pesoAux = 1;

            bool possuiGrade = row["PossuiGrade"] != DBNull.Value ? Convert.ToBoolean(row["PossuiGrade"]) : false;

            // Negative figures are clamped to 0 before they are combined.
            if (estoque < 0)
                estoque = 0;

            if (estoqueSimilar < 0)
                estoqueSimilar = 0;

            if (estoqueGrades < 0)
                estoqueGrades = 0;

            if (estoqueSomaProduto < 0)
                estoqueSomaProduto = 0;

            if (estoqueSomaSimilar < 0)
                estoqueSomaSimilar = 0;

            if (estoqueSomaAux < 0)
                estoqueSomaAux = 0;

            // When similars count, the price rises to the highest of the own, grade and
            // similar-group prices, and similar stock is added to own stock. Example: own price
            // 100, PrecoMinimo 90, PrecoMaximo 120 gives 120.
            if (!ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
            {
                // PrecoMinimo counts only when it is higher than the product's own price.
                if (precoMin > precoVenda)
                    precoVenda = precoMin;

                if (precoMax > precoVenda)
                    precoVenda = precoMax;

                estoque += estoqueSimilar; // Soma o estoque total do Produto com o estoque do similar.
                estoqueReal += estoqueSimilarReal;
            }

            // A positive grade stock replaces the sum above.
            if (estoqueGrades > 0)
            {
                // Example: own stock 3 and similar stock 7 give 10 above, and a grade stock of 5
                // then replaces it with 5.
                estoque = estoqueGrades;
                estoqueReal = estoqueGradesReal;
            }

            // With the option on, a valid promotion becomes the selling price.
            if (ConfiguracaoGeral.ConfigProduto.AssumirPrecoPromocionalComoPrincipalSeValido.GetValueOrDefault(false) &&
                precoPromocao > 0)
            {
                // Example: price 120 and a valid promotion of 99 give PrecoVenda 99.
                precoVenda = precoPromocao;
                precoPromocao = 0;
            }

            // SomarEstoque replaces the count with the all-company totals. When similars count, a
            // positive grade total then takes over. Each step overrides the one before it, so the
            // order matters.
            if (ConfiguracaoGeral.ConfigProduto.SomarEstoque)
            {
                // The total columns were clamped at 0 above, so this sum starts from non-negative
                // parts.
                estoque = estoqueSomaProduto;
                estoqueReal = estoqueSomaProdutoReal;

                if (!ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal)
                {
                    // Example: product total 8 and similar total 4 give 12, and a grade total of 6
                    // then replaces it with 6.
                    estoque += estoqueSomaSimilar;
                    estoqueReal += estoqueSomaSimilarReal;

                    if (estoqueSomaAux > 0)
                    {
                        estoque = estoqueSomaAux;
                        estoqueReal = estoqueSomaAuxReal;
                    }
                }
            }

            // When only the main product counts and there is a grade, a positive grade total wins.
            if (ConfiguracaoGeral.ConfigProduto.SomenteProdutoPrincipal & possuiGrade)
            {
                if (estoqueSomaAux > 0)
                {
                    estoque = estoqueSomaAux;
                    estoqueReal = estoqueSomaAuxReal;
                }
            }

            // The group is fetched for every row, even with code 0, which returns null.
            Grupo grupo = ObterGrupo(codGrupo);
            int codigo;
            // IdSite becomes "0" when the site reference is not numeric.
            int.TryParse(idProduto, out codigo);

            // Categories come from the anuncio, otherwise from the group's IdSite. Entries are
            // separated by semicolons, and non-numeric or non-positive entries are dropped:
            // "12;x;0;34" gives [12, 34].
            if (string.IsNullOrEmpty(idsCategoria))
            {
                if (grupo != null && !string.IsNullOrEmpty(grupo.IdSite))
                    idsCategoria = grupo.IdSite;
            }

            // Splitting an empty string gives a single empty entry that fails to parse, so the id
            // list ends empty.
            string[] arID = idsCategoria.Split(';');
            List<int> ids = new List<int>();
            bool result = false;
            int val = 0;
            foreach (string str in arID)
            {
                result = int.TryParse(str, out val);

                if (result && val > 0)
                    ids.Add(val);
            }

            Produto produto = new Produto
            {
                Codigo = row["Codigo"] != DBNull.Value ? Convert.ToInt32(row["Codigo"]) : 0,
                Descricao = descricao,
                DescricaoCurta = string.IsNullOrEmpty(refTecnica) ? descricao : refTecnica,
                CodigoBarras = row["CodigoBarras"] != DBNull.Value ? row["CodigoBarras"].ToString().Trim() : string.Empty,
                PrecoVenda = precoVenda,
                PesoBruto = (decimal)pesoAux,
                CodListaPreco = row["CodLista"] != DBNull.Value ? Convert.ToInt32(row["CodLista"]) : 0,
                IdSite = codigo.ToString(),
                QuantidadeEstoque = estoque,
                DataCadastro = row["DataCadastro"] != DBNull.Value ? Convert.ToDateTime(row["DataCadastro"]) : DateTime.Now,
                TransacaoEmpresas = row["TransacaoEmpresas"] != DBNull.Value ? row["TransacaoEmpresas"].ToString() : string.Empty,
                RefComercial = row["RefComercial"] != DBNull.Value ? row["RefComercial"].ToString() : string.Empty,
                AliqIPI = row["AliqIPI"] != DBNull.Value ? Convert.ToDecimal(row["AliqIPI"]) : 0,
                EstoqueMinimo = row["EstoqueMinimo"] != DBNull.Value ? Convert.ToInt32(row["EstoqueMinimo"]) : 0,
                PrazoGarantia = row["strPrazoGarantia"] != DBNull.Value ? row["strPrazoGarantia"].ToString().Trim() : string.Empty,
                Disponivel = row["Disponivel"] != DBNull.Value ? row["Disponivel"].ToString().Trim() : string.Empty,
                Altura = row["Altura"] != DBNull.Value ? Convert.ToDecimal(row["Altura"]) : 0,
                Comprimento = row["Comprimento"] != DBNull.Value ? Convert.ToDecimal(row["Comprimento"]) : 0,
                Largura = row["Largura"] != DBNull.Value ? Convert.ToDecimal(row["Largura"]) : 0,
                Volume = row["Volume"] != DBNull.Value ? Convert.ToDecimal(row["Volume"]) : 0,
                CodSimilaridade = row["CodSimilaridade"] != DBNull.Value ? Convert.ToInt32(row["CodSimilaridade"]) : 0,
                Atualizado = false,
                StatusAtivoSite = row["StatusAtivoSite"] != DBNull.Value ? Convert.ToInt32(row["StatusAtivoSite"]) : 0,
                EhKit = ehKit,
                EhComponente = row["EhComponente"] != DBNull.Value && Convert.ToBoolean(row["EhComponente"]),


                // Outros
                ValorCustoFor = valorCustoFor,
                ValorCustoMed = valorCustoMedio,
                ValorCustoUlt = valorUltimaCompra,
                ValorCustoUltReal = valorUltimaCompraReal,
            };

            ((EntidadeBase)produto).Excluir = false;
            // Excluir is set through the EntidadeBase view of the product.
            produto.IdsCategorias = ids.ToArray();
            // ObterMarca returns null when the trimmed code matches no brand.
            produto.Marca = ObterMarca(codMarca.Trim());
            produto.Grupo = grupo;
            produto.NumFabricante = row["NumFabricante"] != DBNull.Value ? row["NumFabricante"].ToString() : string.Empty;
            produto.NumOriginal = row["NumOriginal"] != DBNull.Value ? row["NumOriginal"].ToString() : string.Empty;
            produto.CodTributacaoSai = row["CodTributacaoSai"] != DBNull.Value ? row["CodTributacaoSai"].ToString() : string.Empty;
            produto.QuantComposicao = row["QuantComposicao"] != DBNull.Value ? Convert.ToDecimal(row["QuantComposicao"]) : 0;
            // A null sale unit defaults to "PC".
            produto.UnidVenda = row["UnidVenda"] != DBNull.Value ? row["UnidVenda"].ToString() : "PC";
            produto.CodClassFiscal = row["CodClassFiscal"] != DBNull.Value ? row["CodClassFiscal"].ToString() : string.Empty;
            produto.PrecoComposicao = row["PrecoComposicao"] != DBNull.Value ? Convert.ToDecimal(row["PrecoComposicao"]) : 0;
            produto.CodAnuncio = row["CodAnuncio"] != DBNull.Value ? Convert.ToInt32(row["CodAnuncio"]) : 0;
            // DataCriacao comes from the database clock column. The client clock is used only when
            // that column is null.
            produto.DataCriacao = row["DataCriacao"] != DBNull.Value ? Convert.ToDateTime(row["DataCriacao"]) : DateTime.Now;
            produto.PrecoPromocao = row["PrecoPromocao"] != DBNull.Value ? Convert.ToDecimal(row["PrecoPromocao"]) : 0;
            produto.AjustePreco = ajusteTotal;
            // Example: NCM "8471.30.12" becomes "84713012".
            produto.NCM = row["NCM"] != DBNull.Value ? row["NCM"].ToString().Replace(".", "") : string.Empty;
            produto.VendaBloqueada = row["VendaBloqueada"] != DBNull.Value ? Convert.ToBoolean(row["VendaBloqueada"]) : false;
            produto.DataValidadeProm = row["DataValidade"] != DBNull.Value ? Convert.ToDateTime(row["DataValidade"]) : null as DateTime?;
            produto.TipoAtivacao = row["TipoAtivacao"] != DBNull.Value ? Convert.ToInt16(row["TipoAtivacao"]) : (short)0;
            produto.DiasEntregaCompra = row["DiasEntregaCompra"] != DBNull.Value ? Convert.ToInt32(row["DiasEntregaCompra"]) : 0;
            produto.UrlVideoAnuncio = row["UrlVideoAnuncio"] != DBNull.Value ? row["UrlVideoAnuncio"].ToString() : string.Empty;
            produto.PossuiGrade = possuiGrade;
            produto.Unidade = row["Unidade"] != DBNull.Value ? row["Unidade"].ToString() : string.Empty;
            // Geral.ObterTipoEnum reads the column into the enum, and a null value gives
            // NaoConverter.
            produto.TipoConversao = row["TipoConversao"] != DBNull.Value ? Geral.ObterTipoEnum<EnumTipoConversao>(row, "TipoConversao") : EnumTipoConversao.NaoConverter;
            produto.FatorConversao = row["FatorConversao"] != DBNull.Value ? Convert.ToDecimal(row["FatorConversao"]) : 0;
            produto.TipoVariacao = row["TipoAtivacao"] != DBNull.Value ? Geral.ObterTipoEnum<EnumTipoVariacao>(row, "TipoVariacao") : EnumTipoVariacao.Normal;
            produto.QuantEstoqueReal = estoqueReal;

            // A null sale packaging defaults to 1.
            produto.EmbVenda = row["EmbVenda"] != DBNull.Value ? Convert.ToDecimal(row["EmbVenda"]) : 1;
            produto.ValorCustoLiquido = valorCustoLiquido;

            // For one configured company Id, the description gets EmbVenda with three decimals (in
            // the current culture) and the sale unit appended.
            if (ConfiguracaoGeral.Empresa.Id.Equals("CLIENTEEXEMPLO"))
                produto.Descricao = string.Format("{0} - {1:N3} ({2})", descricao.Trim(), produto.EmbVenda, produto.UnidVenda);

            // Anuncio images come first. When there are none, or the lookup failed, all images of
            // the product are used instead.
            produto.ListaImagens = ObterImagensProdutoBanco(produto.Codigo, produto.CodAnuncio);

            // A null or empty anuncio list falls back to all of the product's images, and that
            // fallback can itself be null if its query fails.
            if (produto.ListaImagens == null || produto.ListaImagens.Count == 0)
                produto.ListaImagens = ObterImagensProdutoBancoBruto(produto.Codigo);

            // Kits replace the stock computed above with the virtual stock built from their
            // components.
            if (produto.EhKit)
            {
                // Kit stock replaces everything computed above, SomarEstoque totals included.
                ResultObterEstoque resultado = ObterEstoqueVirtualNovo(produto.Codigo, produto.VendaBloqueada);
                produto.QuantidadeEstoque = resultado.QtdEstoque;
                produto.QuantEstoqueReal = resultado.QtdEstoqueReal;
            }

            // In texts sent to the site, double quotes and line breaks become spaces and
            // backslashes become slashes.
            produto.Descricao = produto.Descricao.Replace("\"", " ");
            // Order matters here. NewLine is replaced before the single characters, so on Windows
            // a CRLF pair becomes one space.
            produto.DescricaoCurta = produto.DescricaoCurta.Replace("\"", " ").
                Replace(System.Environment.NewLine, " ").
                Replace("\n\r", " ").
                Replace("\n", " ").
                Replace("\r", " ").
                Replace("\\", "/");
            // RefComercial also turns tab characters into spaces.
            produto.RefComercial = produto.RefComercial.Replace("\"", " ").
                Replace(System.Environment.NewLine, " ").
                Replace("\n\r", " ").
                Replace("\n", " ").
                Replace("\r", " ").
                Replace(Convert.ToChar(ConsoleKey.Tab), ' ').
                Replace("\\", "/");
            // Only double quotes are replaced in the two reference numbers.
            produto.NumFabricante = produto.NumFabricante.Replace("\"", " ");
            produto.NumOriginal = produto.NumOriginal.Replace("\"", " ");

            return produto;
        }

        /// <summary>
        /// Optional columns are read only when their flags say the column exists; otherwise
        /// defaults are used.
        /// </summary>
        private ProdutoAnuncio ObterDadosAnuncio(DataRow row)
        {
            // The required columns map to 0, false or empty defaults, and StatusAtivoSite becomes
            // a boolean here.
            ProdutoAnuncio anuncio = new ProdutoAnuncio()
            {
                CodProduto = row["CodProduto"] != DBNull.Value ? Convert.ToInt32(row["CodProduto"]) : 0,
                CodAnuncio = row["CodAnuncio"] != DBNull.Value ? Convert.ToInt32(row["CodAnuncio"]) : 0,
                CodPlataforma = row["CodPlataforma"] != DBNull.Value ? Convert.ToInt16(row["CodPlataforma"]) : (short)0,
                StatusAtivoSite = row["StatusAtivoSite"] != DBNull.Value ? Convert.ToBoolean(row["StatusAtivoSite"]) : false,
                RefProdutoSite = row["RefProdutoSite"] != DBNull.Value ? row["RefProdutoSite"].ToString() : string.Empty,
                Descricao = row["Descricao"] != DBNull.Value ? row["Descricao"].ToString() : string.Empty,
                RefTecnica = row["RefTecnica"] != DBNull.Value ? row["RefTecnica"].ToString() : string.Empty,
                RefComercial = row["RefComercial"] != DBNull.Value ? row["RefComercial"].ToString() : string.Empty,
                NumFabricante = row["NumFabricante"] != DBNull.Value ? row["NumFabricante"].ToString() : string.Empty,
                IdCategoriaSite = row["IdCategoriaSite"] != DBNull.Value ? row["IdCategoriaSite"].ToString() : string.Empty,
                AjustePreco = row["AjustePreco"] != DBNull.Value ? Convert.ToDecimal(row["AjustePreco"]) : 0,
                Embalagem = row["Embalagem"] != DBNull.Value ? row["Embalagem"].ToString() : string.Empty,
            };

            if (Geral.ExisteCampoTipoAtivacaoAnuncio)
                anuncio.TipoAtivacao = row["TipoAtivacao"] != DBNull.Value ? Convert.ToInt16(row["TipoAtivacao"]) : (short)0;
            else
                anuncio.TipoAtivacao = 0;

            if (Geral.ExisteCampoUrlVideoAnuncio)
                anuncio.UrlVideoAnuncio = row["UrlVideoAnuncio"] != DBNull.Value ? row["UrlVideoAnuncio"].ToString() : string.Empty;
            else
                anuncio.UrlVideoAnuncio = string.Empty;

            if (Geral.ExisteCampoUnidade)
                anuncio.Unidade = row["Unidade"] != DBNull.Value ? row["Unidade"].ToString() : string.Empty;
            else
                anuncio.Unidade = string.Empty;

            // The enum is read through Geral.ObterTipoEnum, as in ObterDadosProduto.
            if (Geral.ExisteCampoTipoConversao)
                anuncio.TipoConversao = row["TipoConversao"] != DBNull.Value ? Geral.ObterTipoEnum<EnumTipoConversao>(row, "TipoConversao") : EnumTipoConversao.NaoConverter;
            else
                anuncio.TipoConversao = EnumTipoConversao.NaoConverter;

            if (Geral.ExisteCampoFatorConversao)
                anuncio.FatorConversao = row["FatorConversao"] != DBNull.Value ? Convert.ToDecimal(row["FatorConversao"]) : 0;
            else
                anuncio.FatorConversao = 0;

            return anuncio;
        }

        /// <summary>
        /// Returns null when there are no rows or any error occurs, which triggers the fallback in
        /// ObterDadosProduto.
        /// </summary>
        private List<Imagem> ObterImagensProdutoBanco(int codProduto, int codAnuncio)
        {
            StringBuilder strSql = new StringBuilder();
            Dictionary<string, Object> parans = new Dictionary<string, object>();

            try
            {
                // SequenciaImagem is aliased Sequencia so that ObterLista can map both image
                // queries with the same code.
                strSql.AppendLine("Select ImagemAnuncio.CodProduto, ImagemAnuncio.SequenciaImagem as Sequencia,");
                strSql.AppendLine(" Imagem.Caminho, ImagemAnuncio.StatusTransacao, ImagemAnuncio.TransacaoEmpresas ");
                strSql.AppendLine("from ProdutoAnuncioImagem ImagemAnuncio ");
                // The path comes from ImagemProduto by product and sequence. An anuncio image with
                // no matching product image gets an empty Caminho.
                strSql.AppendLine("left join ImagemProduto Imagem on Imagem.CodProduto = ImagemAnuncio.CodProduto");
                strSql.AppendLine("                              and Imagem.Sequencia = ImagemAnuncio.SequenciaImagem ");
                strSql.AppendLine("where ImagemAnuncio.CodProduto = @CodProduto");
                strSql.AppendLine("  and ImagemAnuncio.CodAnuncio = @CodAnuncio");

                parans.Add("@CodProduto", codProduto);
                parans.Add("@CodAnuncio", codAnuncio);

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                if (dt != null && dt.Rows.Count > 0)
                    return ObterLista(dt);
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty list when the product has no images, and null on error.
        /// </summary>
        private List<Imagem> ObterImagensProdutoBancoBruto(int codigo)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                Dictionary<string, Object> parans = new Dictionary<string, object>
                {
                    {"@Codigo", codigo }
                };

                strSql.AppendLine("Select CodProduto, Sequencia, Caminho, StatusTransacao, TransacaoEmpresas ");
                strSql.AppendLine("from ImagemProduto ");
                strSql.AppendLine("Where CodProduto = @Codigo ");

                DataTable dt = ExecutorSql.GetDataTable(strSql.ToString(), parans);

                // Unlike the anuncio query, an empty table here returns an empty list rather than
                // null.
                if (dt != null)
                    return ObterLista(dt);
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Shared mapper; every row must contain the five columns both image queries select.
        /// </summary>
        internal static List<Imagem> ObterLista(DataTable table)
        {
            // Missing values map to 0 or empty strings, so no Imagem field is left null.
            List<Imagem> lista = new List<Imagem>();
            // Rows keep the table's order. No sort is applied here, and neither image query orders
            // its rows.
            foreach (DataRow row in table.Rows)
            {
                Imagem image = new Imagem()
                {
                    CodProduto = row["CodProduto"] != DBNull.Value ? Convert.ToInt32(row["CodProduto"]) : 0,
                    Sequencia = row["Sequencia"] != DBNull.Value ? Convert.ToInt32(row["Sequencia"]) : 0,
                    Caminho = row["Caminho"] != DBNull.Value ? row["Caminho"].ToString() : string.Empty,
                    StatusTransacao = row["StatusTransacao"] != DBNull.Value ? Convert.ToInt32(row["StatusTransacao"]) : 0,
                    TransacaoEmpresas = row["TransacaoEmpresas"] != DBNull.Value ? row["TransacaoEmpresas"].ToString() : string.Empty
                };

                lista.Add(image);
            }

            return lista;
        }
        #endregion

        /// <summary>
        /// Progress callback receiving the message, the 1-based index and the total.
        /// </summary>
        public delegate void Acao(string _mensagem, Int32 _registro, Int32 _total);
    }
}
