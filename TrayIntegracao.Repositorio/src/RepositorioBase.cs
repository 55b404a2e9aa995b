/*
 * Base for the repositories: it holds the connection settings, an Executor that runs SQL, and the
 * general configuration. It also offers SQL fragments and sequence lookups that depend on the
 * server type. The status helpers return text that callers splice into their own WHERE or UPDATE
 * statements. They filter or set StatusTransacao and the character of TransacaoEmpresas at
 * ConfiguracaoGeral.PosicaoTransacao. Only the three-argument constructor sets ConfiguracaoGeral,
 * so helpers that read PosicaoTransacao need an instance built that way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Repositorio
{
    public class RepositorioBase
    {
        /// <summary>
        /// Connection settings; TipoServidor chooses between Firebird and SQL Server syntax
        /// throughout the repositories.
        /// </summary>
        protected Banco Banco;

        public Executor ExecutorSql { get; set; }

        protected ConfiguracaoGeral ConfiguracaoGeral { get; set; }

        public RepositorioBase(Banco banco, ConfiguracaoGeral _configuracaoGeral, DatabaseManager database)
        {
            // A null configuration is rejected here, before the executor is created.
            ConfiguracaoGeral = _configuracaoGeral ?? throw new ArgumentNullException("configuracaoGeral não pode ser nulo");

            Banco = banco;
            ExecutorSql = new Executor(database);
        }

        /// <summary>
        /// Leaves ConfiguracaoGeral null, so the two condition builders and the one-argument
        /// ComandoSetarStatusTransacao cannot be used from instances built this way.
        /// </summary>
        public RepositorioBase(Banco banco)
        {
            Banco = banco;
            ExecutorSql = new Executor(banco);
        }

        public string ComandoCondicaoStatusTransacao(string prefix, bool condicaoAnd)
        {
            // Makes sure the prefix ends with a dot: "P" becomes "P." and "P." stays as it is. An
            // empty or null prefix leaves the columns unqualified.
            if (!string.IsNullOrEmpty(prefix))
                prefix = (prefix.Substring(prefix.Length - 1, 1) != ".") ? (prefix + ".") : prefix;

            string and = condicaoAnd ? "and" : "Where";
            string metodo = Banco.TipoServidor == TipoBanco.Firebird ? "rs_SubString" : "SubString";

            string posicaoTransacao = ConfiguracaoGeral.PosicaoTransacao;

            StringBuilder builder = new StringBuilder();
            // With prefix "P", condicaoAnd true and PosicaoTransacao "5" on SQL Server, this
            // yields in substance: and(P.StatusTransacao in(1, 2) or (P.StatusTransacao = 3 and
            // SubString(P.TransacaoEmpresas,5, 1) <> 'x')). That selects rows in status 1 or 2, or
            // in status 3 whose character at that position is not 'x'. The position is inserted as
            // raw text.
            builder.AppendLine("  " + and + "(" + prefix + "StatusTransacao in(1, 2)");
            builder.AppendLine("       or (" + prefix + "StatusTransacao = 3");
            builder.AppendLine("  and " + metodo + "(" + prefix + "TransacaoEmpresas," + posicaoTransacao + ", 1) <> 'x'))");

            return builder.ToString();
        }

        public string ComandoCondicaoTransacaoAtualizada(string prefix, bool condicaoAnd)
        {
            string and = condicaoAnd ? "And" : "Where";
            string metodo = Banco.TipoServidor == TipoBanco.Firebird ? "rs_SubString" : "SubString";
            string posicaoTransacao = ConfiguracaoGeral.PosicaoTransacao;

            if (!string.IsNullOrEmpty(prefix))
                prefix = (prefix.Substring(prefix.Length - 1, 1) != ".") ? (prefix + ".") : prefix;

            StringBuilder builder = new StringBuilder();
            // The opposite of the status-3 branch above: rows in status 3 whose character at the
            // configured position is 'x'. The prefix is normalized the same way.
            builder.AppendLine(" " + and + " (" + prefix + "StatusTransacao = 3 ");
            builder.AppendLine(" and " + metodo + "(" + prefix + "TransacaoEmpresas, " + posicaoTransacao + ", 1) = 'x')");

            return builder.ToString();
        }

        public string ComandoSetarStatusTransacao(string transacaoEmpresa)
        {
            StringBuilder builder = new StringBuilder();
            // A SET clause for an UPDATE: status becomes 3 and TransacaoEmpresas is recomputed by
            // MontaTransacaoEmpresas from the row's current status, its current value and the
            // configured position. Firebird calls it as a selectable procedure through a subquery,
            // SQL Server as the dbo scalar function.
            builder.AppendLine(" SET StatusTransacao = 3,");

            if (Banco.TipoServidor == TipoBanco.Firebird)
            {
                builder.Append(" TransacaoEmpresas = (select novatransacaoempresa from MontaTransacaoEmpresas(StatusTransacao, ");
                builder.AppendLine(" TransacaoEmpresas, " + ConfiguracaoGeral.PosicaoTransacao + ")) ");
            }
            else
            {
                builder.Append(" TransacaoEmpresas = dbo.MontaTransacaoEmpresas(StatusTransacao, TransacaoEmpresas, ");
                builder.AppendLine(ConfiguracaoGeral.PosicaoTransacao + ") ");
            }
            return builder.ToString();
        }

        public string ComandoSetarStatusTransacao()
        {
            StringBuilder builder = new StringBuilder();
            // Resets only StatusTransacao to 1 and leaves TransacaoEmpresas unchanged.
            builder.AppendLine(" SET StatusTransacao = 1");

            return builder.ToString();
        }

        /// <summary>
        /// Retorna o próximo número de sequência da tabela específica. 
        /// </summary>
        /// <param name="tabela">Nome da tabela que será obtida</param>
        /// <param name="empresa">Código da Empresa</param>
        /// <param name="geraEmpresa">Gera Empresa [0 Não / 1 Sim]</param>
        public int GetProximaSequencia(string tabela, int empresa, bool geraEmpresa)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                // A T-SQL batch that captures the return value of the ProximaSequencia procedure
                // and selects it as a one-row result. A null table name is sent as an empty string
                // and the flag as 1 or 0. A null DataTable yields 0, and the cast needs the value
                // to come back as an Int32.
                builder.AppendLine("Declare @Seq int");
                builder.AppendLine("exec @Seq = ProximaSequencia @Tabela, @Empresa, @GeraEmpresa");
                builder.AppendLine(" Select @Seq Seq");

                Dictionary<string, object> dic = new Dictionary<string, object> {
                    { "@Tabela", tabela ?? string.Empty },
                    { "@Empresa", empresa },
                    { "@GeraEmpresa", (geraEmpresa) ? 1 : 0 }
                };

                DataTable dt = ExecutorSql.GetDataTable(builder.ToString(), dic);

                return (dt != null) ? (int)dt.Rows[0][0] : 0;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Erro ao obter próxima sequencia do " + tabela + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Obtém a próxima sequência para a tabela movEstoque, a partir da empresa estoque.
        /// </summary>
        /// <param name="empresa">Código da empresa catálogo</param>
        /// <returns>Número sequencial [Int]</returns>
        public int GetProximaSequenciamovEstoque(int empresa)
        {
            StringBuilder builder = new StringBuilder();
            // Resolves the stock company of the given company inside the batch and passes it to
            // IncrementaMovEstoque, returning the procedure's return value. Unlike
            // GetProximaSequencia, errors propagate unwrapped.
            builder.AppendLine("Declare @seq int ");
            builder.AppendLine("Declare @EmpresaEstoque int ");
            builder.AppendLine("Set @EmpresaEstoque = (Select EmpresaEstoque From Empresas where Codigo = @Empresa) ");
            builder.AppendLine("exec @seq = IncrementaMovEstoque @EmpresaEstoque ");
            builder.AppendLine("Select @seq Seq ");

            Dictionary<string, object> dic = new Dictionary<string, object> {
                { "@Empresa", empresa }
            };

            DataTable dt = ExecutorSql.GetDataTable(builder.ToString(), dic);

            return (dt != null) ? (int)dt.Rows[0][0] : 0;
        }

        /// <summary>
        /// Obter o Código da Empresa Estoque vinculada com a empresa.
        /// </summary>
        /// <param name="empresa">Código da empresa catálogo.</param>
        /// <returns>Código da Empresa Estoque.</returns>
        public int GetEmpresaEstoque(int empresa)
        {
            string sqlCommand = "Select EmpresaEstoque from Empresas where Codigo = @Empresa";

            Dictionary<string, object> dic = new Dictionary<string, object> {
                { "@Empresa", empresa }
            };

            DataTable dt = ExecutorSql.GetDataTable(sqlCommand, dic);

            // Three outcomes: no matching company returns the code passed in, so 7 gives 7; a row
            // with a NULL EmpresaEstoque returns 0; otherwise the stored stock company is
            // returned.
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];

                int empresaEstoque = row["EmpresaEstoque"] != DBNull.Value ? Convert.ToInt32(row["EmpresaEstoque"]) : 0;

                return empresaEstoque;
            }
            else
            {
                return empresa;
            }
        }

        /// <summary>
        /// Método responsável por testar conexão com o banco de dados.
        /// </summary>
        public bool TestarConexao()
        {
            try
            {
                // Any exception, including a null Banco, is reported as false.
                return ExecutorSql.TestaConexao(Banco.ConnectionString, Banco.TipoServidor);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
