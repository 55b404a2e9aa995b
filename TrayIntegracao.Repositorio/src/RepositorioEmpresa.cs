/*
 * Reads companies from the Empresas table and maps each row to an Empresa object. ObterEmpresa
 * fetches one company by code and ObterListaEmpresas fetches every row, both mapped through
 * ObterDadosEmpresa. On SQL Server the queries add a nolock hint; on Firebird they do not. Errors
 * are rethrown as ApplicationException with context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio
{
    public class RepositorioEmpresa : RepositorioBase
    {
        public RepositorioEmpresa(Banco config) : base(config) { }

        /// <summary>
        /// Obter empresa através do código.
        /// Obs.: Retorno nulo caso não encontre nenhum registro.
        /// </summary>
        /// <param name="codigo">Código da empresa.</param>
        /// <returns>Objeto Empresa</returns>
        public Empresa ObterEmpresa(int codigo)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("Select Codigo, Nome, Id, TipoDeduzirImpostoValorUnit, EmpresaListaPreco ");
                if (Banco.TipoServidor == TipoBanco.SqlServer)
                    builder.AppendLine("from Empresas with(nolock) ");
                else
                    builder.AppendLine("from Empresas ");
                builder.AppendLine("where Codigo = @Codigo");

                Dictionary<string, object> dic = new Dictionary<string, object>() {
                    { "@Codigo", codigo }
                };

                DataTable dt = ExecutorSql.GetDataTable(builder.ToString(), dic);

                // Returns null both when the executor gives no table and when the code has no row.
                if (dt == null || dt.Rows.Count == 0) return null;

                var empresa = ObterDadosEmpresa(dt.Rows[0]);
                
                return empresa;
            }
            catch(Exception ex)
            {
                throw new ApplicationException(string.Format("Erro ao obter Empresa Código {0}. {1}", codigo, ex.Message));
            }
        }

        /// <summary>
        /// Obter empresas com maior nível no Banco de Dados.
        /// </summary>
        /// <returns>Lista de registros</returns>
        public List<Empresa> ObterListaEmpresas()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Select Codigo, Nome, Id, TipoDeduzirImpostoValorUnit, EmpresaListaPreco ");
            // Append without a newline is enough because the FROM clause ends the statement. The
            // query has no WHERE clause, so every company row is returned.
            if (Banco.TipoServidor == TipoBanco.SqlServer)
                builder.Append("from Empresas with(nolock)");
            else
                builder.AppendLine("from Empresas ");

            try
            {
                DataTable dt = ExecutorSql.GetDataTable(builder.ToString());
                List <Empresa> empresas = ObterEmpresas(dt);
                return empresas;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter a lista de empresas. " + ex.Message);
            }
        }

        private List<Empresa> ObterEmpresas(DataTable dt)
        {
            List<Empresa> empresas = new List<Empresa>();
            // A null table yields an empty list rather than null.
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    empresas.Add(ObterDadosEmpresa(row));
                }
            }
            return empresas;
        }

        private Empresa ObterDadosEmpresa(DataRow row)
        {
            // Only Codigo, Nome, Id and TipoDeduzirImpostoValorUnit are copied. A NULL Codigo or
            // TipoDeduzirImpostoValorUnit makes Convert.ToInt32 throw InvalidCastException, while
            // a NULL Nome or Id becomes an empty string. The lowercase "id" still finds the Id
            // column because DataRow lookups fall back to case-insensitive matching.
            return new Empresa()
            {
                Codigo = Convert.ToInt32(row["Codigo"]),
                Nome = row["Nome"].ToString(),
                Id = row["id"].ToString(),
                TipoDeduzirImpostoValorUnit = Convert.ToInt32(row["TipoDeduzirImpostoValorUnit"])
            };
        }

    }
}
