/*
 * Writes integration log rows into LogIntegracaoECommerce and turns query rows back into
 * LogIntegracao objects. Incluir builds a parameterised insert and runs it through the base
 * class's ExecutorSql. The private mappers convert a DataTable row by row, with fallback values
 * for null columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Repositorio.Repositorios
{
    public class RepositorioLogIntegracao : RepositorioBase
    {
        /// <summary>
        /// Holds the connection settings given to the constructor, which also go to the base class
        /// and the database manager factory.
        /// </summary>
        private readonly Banco configBanco;
        public RepositorioLogIntegracao(Banco config, ConfiguracaoGeral configuracaoGeral)
            : base(config, configuracaoGeral, FabricaDataBaseManager.NovoDataBaseManager(config))
        {
            this.configBanco = config;
        }

        /// <summary>
        /// Returns true when the insert reports at least one affected row. Tabela, Observacoes and
        /// Chave are trimmed before binding, so a null in any of them fails here and surfaces as
        /// the ApplicationException below.
        /// </summary>
        public bool Incluir(LogIntegracao log)
        {
            StringBuilder sql = new StringBuilder();
            Dictionary<string, object> parametros = new Dictionary<string, object>();
            try
            {
                sql.AppendLine("Insert into LogIntegracaoECommerce(CodPlataforma, DataLog,");
                sql.AppendLine(" Tabela, Operacao, Observacoes, Chave)");
                sql.AppendLine(" values(@Plataforma, @Data, @Tabela, @Operacao, @Obs, @Chave)");
                parametros.Add("@Plataforma", log.CodPlataforma);
                parametros.Add("@Data", log.DataLog);
                parametros.Add("@Tabela", log.Tabela.Trim());
                // The operation enum is stored as its integer value.
                parametros.Add("@Operacao", (int)(log.Operacao));
                parametros.Add("@Obs", log.Observacoes.Trim());
                parametros.Add("@Chave", log.Chave.Trim());

                return ExecutorSql.ExecuteNonQuery(sql.ToString(), parametros) > 0;
            }
            catch (Exception erro)
            {
                // Any failure, database errors included, is rethrown with the original message and
                // stack trace in the text; the original exception is not attached as inner
                // exception.
                throw new ApplicationException("Erro ao incluir Log Integração do ECommerce no IXVINIA2003: " + erro.Message + " - " + erro.StackTrace);
            }
        }
        /// <summary>
        /// Keeps the row order of the table; an empty table gives an empty list.
        /// </summary>
        private List<LogIntegracao> ObterDadosListaRegistros(DataTable table)
        {
            List<LogIntegracao> ret = new List<LogIntegracao>();
            foreach (DataRow row in table.Rows)
            {
                ret.Add(ObterDadosRegistro(row));
            }
            return ret;
        }
        /// <summary>
        /// Null columns other than Operacao fall back to 0, an empty string, or the current time
        /// for DataLog, so the mapped object never carries DBNull.
        /// </summary>
        private LogIntegracao ObterDadosRegistro(DataRow row)
        {
            return new LogIntegracao()
            {
                IdLog = (row["IdLog"] != DBNull.Value ? Convert.ToInt32(row["IdLog"]) : 0),
                CodPlataforma = (row["CodPlataforma"] != DBNull.Value ? Convert.ToInt16(row["CodPlataforma"]) : (short)0),
                DataLog = (row["DataLog"] != DBNull.Value ? Convert.ToDateTime(row["DataLog"]) : DateTime.Now),
                Tabela = (row["Tabela"] != DBNull.Value ? row["Tabela"].ToString() : string.Empty),
                Operacao = TrayIntegracao.Modelo.Geral.ObterTipoEnum<TrayIntegracao.Modelo.EnumTipoOperacao>(row, "Operacao"),
                Observacoes = (row["Observacoes"] != DBNull.Value ? row["Observacoes"].ToString() : string.Empty),
                Chave = (row["Chave"] != DBNull.Value ? row["Chave"].ToString() : string.Empty)
            };
        }
    }
}
