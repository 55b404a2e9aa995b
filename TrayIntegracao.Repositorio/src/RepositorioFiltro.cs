/*
 * Loads and saves the single filter configuration row of the Filtros table, keyed by the platform
 * code with Empresa and CodUsuario both 0. ObterFiltroConfiguracao reads that row into a Filtro
 * through CarregarFiltro. SalvarFiltro checks whether the row exists and then calls InserirFiltro
 * or AtualizarFiltro. On Firebird the Filtros column is exchanged as UTF-8 bytes, on SQL Server as
 * a string, and the two private converters encode in each direction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Repositorio
{
    public class RepositorioFiltro : RepositorioBase
    {
        public RepositorioFiltro(Banco confiBanco) : base(confiBanco)
        {
        }

        public Filtro ObterFiltroConfiguracao()
        {
            StringBuilder sql = new StringBuilder();

            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The platform code is bound as a string, while Empresa and CodUsuario are written
            // into the SQL as the literal 0.
            dic.Add("@CodPlataforma", Configuracoes.CodPlataforma.ToString());

            sql.AppendLine(" Select Programa, Empresa, CodUsuario, Filtros");
            if (Banco.TipoServidor == TipoBanco.Firebird)
                sql.AppendLine("   From Filtros ");
            else
                sql.AppendLine("   From Filtros with(nolock) ");
            sql.AppendLine(" Where Programa = @CodPlataforma");
            sql.AppendLine(string.Format("   And Empresa = {0}", 0));
            sql.AppendLine(string.Format("   And CodUsuario = {0}", 0));
            try
            {
                DataTable dt = ExecutorSql.GetDataTable(sql.ToString(), dic);

                // Null when no row matches, which SalvarFiltro takes as the signal to insert.
                Filtro filtro = CarregarFiltro(dt);

                return filtro;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter filtro da configuração geral. " + ex.Message);
            }
        }

        public void SalvarFiltro(Filtro filtro)
        {
            // The lookup is keyed by Configuracoes.CodPlataforma, while the insert and the update
            // are keyed by filtro.Programa. Both refer to the same row only when filtro.Programa
            // equals that code as text. The read and the write are separate statements.
            Filtro filtroFind = this.ObterFiltroConfiguracao();

            if (filtroFind == null)
                InserirFiltro(filtro);
            else
                AtualizarFiltro(filtro);
        }

        private bool InserirFiltro(Filtro filtro)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(" Insert Into Filtros");
            sql.AppendLine("  (Programa, Empresa, CodUsuario, Filtros)");
            sql.AppendLine("  Values (@Programa, @Empresa, @CodUsuario, @Filtros)");

            try
            {
                Dictionary<string, object> dic = new Dictionary<string, object> {
                    { "@Programa", filtro.Programa },
                    { "@Empresa", 0 },
                    { "@CodUsuario", 0 }
                };

                // Firebird receives the text as UTF-8 bytes and SQL Server receives the string
                // unchanged. A null Registro makes GetBytes throw, which is reported through the
                // catch below.
                if (Banco.TipoServidor == TipoBanco.Firebird)
                {
                    var arrayByte = ConvertArrayByte(filtro.Registro);
                    dic.Add("@Filtros", arrayByte);
                }
                else
                {
                    dic.Add("@Filtros", filtro.Registro);
                }

                // True when at least one row was inserted.
                int inseridos = ExecutorSql.ExecuteNonQuery(sql.ToString(), dic);

                return inseridos > 0;
            }
            catch (Exception ex)
            {
                string msg = "Erro ao inserir o filtro da Configuração Geral no Banco de Dados: " + ex.Message;
                throw new ApplicationException(msg);
            }
        }

        private bool AtualizarFiltro(Filtro filtro)
        {
            StringBuilder sql = new StringBuilder();

            // Only the Filtros column changes; Programa, Empresa and CodUsuario act as the row's
            // key.
            sql.AppendLine("Update Filtros");
            sql.AppendLine(" Set Filtros = @Filtros");
            sql.AppendLine(" Where Empresa = @Empresa");
            sql.AppendLine("  And CodUsuario = @CodUsuario");
            sql.AppendLine("  And Programa = @Programa");

            try
            {
                Dictionary<string, object> dic = new Dictionary<string, object> { 
                    { "@Empresa", 0 },
                    { "@CodUsuario", 0 },
                    { "@Programa", filtro.Programa }
                };

                if (Banco.TipoServidor == TipoBanco.Firebird)
                {
                    var arrayByte = ConvertArrayByte(filtro.Registro);
                    dic.Add("@Filtros", arrayByte);
                }
                else
                {
                    dic.Add("@Filtros", filtro.Registro);
                }

                int update = ExecutorSql.ExecuteNonQuery(sql.ToString(), dic);

                // False when no row matched the key.
                return update > 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao atualizar o filtro da configuração geral no banco de dados. " + ex.Message);
            }
        }

        private static byte[] ConvertArrayByte(string xmlConfiguracao)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(xmlConfiguracao);
        }

        private static string ConvertXmlString(byte[] bytesXmlConfig)
        {
            string valor = string.Empty;
            // Decodes UTF-8 bytes back to text; ConvertArrayByte does the reverse for writes.
            UTF8Encoding encoding = new UTF8Encoding();
            valor = encoding.GetString(bytesXmlConfig);
            return valor;
        }

        private Filtro CarregarFiltro(DataTable dt)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];

                Filtro filtro = new Filtro()
                {
                    Programa = (row["Programa"] != DBNull.Value) ? row["Programa"].ToString() : string.Empty
                };

                // On Firebird the column value must be a byte array for the cast to succeed; a
                // NULL column gives an empty Registro on either server.
                if (Banco.TipoServidor == TipoBanco.Firebird)
                {
                    var bytes = (dt.Rows[0]["Filtros"] != DBNull.Value) ? (byte[])dt.Rows[0]["Filtros"] : null;
                    filtro.Registro = (bytes != null) ? ConvertXmlString(bytes) : string.Empty;
                }
                else
                    filtro.Registro = (dt.Rows[0]["Filtros"] != DBNull.Value) ? dt.Rows[0]["Filtros"].ToString() : string.Empty;
                return filtro;
            }
            return null;
        }
    }
}
