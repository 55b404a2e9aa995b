/*
 * Reads the list of platforms and records when stock was last sent for each product, stock company
 * and platform. ListarPlataformas maps each SincPlataforma row through CarregarSincPlataforma.
 * GetUltimaAtualizacao reads one SincEstoqueProduto record. UpSertEstoque writes one record per
 * item with the server-specific command from GetUpsertCommand, updating an existing record or
 * inserting a missing one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio
{
    public class RepositorioPlataforma : RepositorioBase
    {
        public RepositorioPlataforma(Banco config) : base(config) { }

        public List<SincPlataforma> ListarPlataformas()
        {
            try
            {
                // Every row is read; a null DataTable makes the loop throw, and all errors are
                // rethrown as ApplicationException with the original message only.
                string sql = "Select * from SincPlataforma";
                var dt = ExecutorSql.GetDataTable(sql);

                var listaPlataformas = new List<SincPlataforma>();

                foreach (DataRow row in dt.Rows)
                {
                    listaPlataformas.Add(CarregarSincPlataforma(row));
                }
                return listaPlataformas;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Obtém a última data da atualização do estoque de um produto enviado para uma plataforma (e empresa)
        /// </summary>
        /// <param name="plataforma">Código da plataforma</param>
        /// <param name="codProduto">Código do produto</param>
        /// <param name="empresaEstoque">Código da empresa estoque</param>
        /// <returns>[DateTime] Data da última atualização, em caso de retorno nulo significa que nunca foi enviado o estoque para a plataforma.</returns>
        public SincEstoque GetUltimaAtualizacao(int plataforma, int codProduto, int empresaEstoque)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                // The value passed as empresaEstoque is bound to @Empresa and matched against
                // Empresas.Codigo, so the filter uses that company's EmpresaEstoque. Because the
                // WHERE clause compares against E.EmpresaEstoque, rows without a matching company
                // drop out, as with an inner join.
                builder.AppendLine("Select S.* from SincEstoqueProduto S ");
                builder.AppendLine("left join Empresas E on E.Codigo = @Empresa");
                builder.AppendLine("Where S.CodProduto = @Produto");
                builder.AppendLine("  and S.EmpresaEstoque = E.EmpresaEstoque");
                builder.AppendLine("  and S.CodPlataforma = @Plataforma");


                Dictionary<string, object> dic = new Dictionary<string, object> {
                    { "@Produto", codProduto},
                    { "@Empresa", empresaEstoque},
                    { "@Plataforma", plataforma},
                };

                DataTable dt = ExecutorSql.GetDataTable(builder.ToString(), dic);

                // Only the first row is read when several match.
                if (dt.Rows.Count > 0)
                {
                    var row = dt.Rows[0];

                    // A NULL in any of these columns makes the conversion throw, and the catch
                    // below turns that into null.
                    var sincEstoque = new SincEstoque()
                    {
                        CodProduto = Convert.ToInt32(row["CodProduto"]),
                        EmpresaEstoque = Convert.ToInt32(row["EmpresaEstoque"]),
                        CodPlataforma = Convert.ToInt32(row["CodPlataforma"]),
                        DataCriacao = Convert.ToDateTime(row["DataCriacao"]),
                        FlagAtualizado = Convert.ToInt32(row["FlagAtualizado"])
                    };

                    return sincEstoque;
                }
                else
                    return null;
            }
            catch
            {
                // Any error returns null, the same value as "never sent", so callers cannot tell a
                // failure from a missing record.
                return null;
            }
        }

        /// <summary>
        /// Atualizar estoque hora em que foi enviado para a plataforma.
        /// </summary>
        /// <param name="lista">lista de objetos detalhados do Estoque</param>
        public void UpSertEstoque(List<ListaEstoque> lista)
        {
            string sqlCommand = GetUpsertCommand();

            // One dictionary is reused; each item overwrites the same keys before its command
            // runs.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            try
            {
                foreach (ListaEstoque item in lista)
                {
                    dic["@Produto"] = item.CodigoIxvinia;
                    dic["@Empresa"] = item.EmpresaEstoque;
                    dic["@Plataforma"] = item.CodPlataforma;
                    // Every item gets the current time and flag 0.
                    dic["Data"] = DateTime.Now;
                    dic["Flag"] = 0;

                    // Each item runs as its own statement. The first failure stops the loop after
                    // earlier items have already run, and it is rethrown with the original
                    // exception as the inner exception.
                    ExecutorSql.ExecuteNonQuery(sqlCommand, dic);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao registrar atualização de estoque!", ex);
            }
        }

        /// <summary>
        /// Método responsável por carregar o comando para Atualizar/Inserir do Estoque
        /// </summary>
        private string GetUpsertCommand ()
        {
            StringBuilder builder = new StringBuilder();

            if (Banco.TipoServidor == TipoBanco.Firebird)
            {
                // UPDATE OR INSERT with MATCHING on the three key columns updates the row when
                // they match and inserts it otherwise.
                builder.AppendLine("Update or Insert Into SincEstoqueProduto");
                builder.AppendLine("   (CodProduto, EmpresaEstoque, CodPlataforma, DataCriacao, FlagAtualizado)");
                builder.AppendLine("  Values(@Produto, @Empresa, @Plataforma, @Data, @Flag)");
                builder.AppendLine("  Matching(CodProduto, EmpresaEstoque, CodPlataforma);");
            }
            else
            {
                // MERGE on the same three key columns updates DataCriacao and FlagAtualizado when
                // matched and inserts a full row when not. T-SQL requires the closing semicolon
                // after MERGE.
                builder.AppendLine("Merge Into SincEstoqueProduto AS T");
                builder.AppendLine(" Using (Values(@Produto, @Empresa, @Plataforma)) As O");
                builder.AppendLine(" (CodProduto, EmpresaEstoque, CodPlataforma)");
                builder.AppendLine(" ON (T.CodProduto = O.CodProduto and T.EmpresaEstoque = O.EmpresaEstoque");
                builder.AppendLine("     and T.CodPlataforma = O.CodPlataforma)");
                builder.AppendLine(" When MATCHED THEN");
                builder.AppendLine("   Update Set DataCriacao = @Data, FlagAtualizado = @Flag");
                builder.AppendLine(" When NOT MATCHED THEN");
                builder.AppendLine("   Insert (CodProduto, EmpresaEstoque, CodPlataforma, DataCriacao, FlagAtualizado)");
                builder.AppendLine("    values(@Produto, @Empresa, @Plataforma, @Data, @Flag);");
            }

            return builder.ToString();
        }

        #region Métodos auxiliares 

        internal static SincPlataforma CarregarSincPlataforma(DataRow row)
        {
            return new SincPlataforma()
            {
                CodPlataforma = Convert.ToInt32(row["CodPlataforma"]),
                Descricao = (row["Descricao"] != DBNull.Value) ? row["Descricao"].ToString() : string.Empty
            };
        }

        #endregion
    }
}
