/*
 * Builds the Banco settings for the test database and runs raw SQL on it for setup and checks.
 * Parameters are bound in order as @p0, @p1 and so on.
 */
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Tests.Infra
{
    /// <summary>
    /// An ERP database on the local Firebird server (scripts/firebird.sh), made new with the
    /// tests' data set loaded once per test run and shared by the test classes.
    /// </summary>
    public class BancoFirebird
    {
        public const string Usuario = "INTEGRACAO";
        public const string Senha = "integracao";

        public string Arquivo { get; }

        public BancoFirebird() : this("testes_firebird", "")
        {
        }

        /// <summary>
        /// Static, so each database file is recreated and loaded once per process, even though
        /// xUnit builds a fixture for every class that asks for one; the lock keeps two classes
        /// from recreating the same file at once.
        /// </summary>
        private static readonly HashSet<string> criados = new HashSet<string>();

        /// <summary>
        /// Subclasses choose another file name and pass a variant option to firebird.sh ahead of
        /// the data load.
        /// </summary>
        protected BancoFirebird(string nome, string variante)
        {
            Arquivo = "/var/lib/firebird/3.0/data/" + nome + ".fdb";
            lock (criados)
                if (criados.Add(Arquivo))
                    Ambiente.Script("firebird.sh", Arquivo + " --recreate " + variante + " --load \"" + Ambiente.Dados("erp_teste.sql") + "\"");
        }

        public Banco Banco()
        {
            // A new object per call, so tests may change it freely.
            return new Banco { NomeConexao = "Firebird", TipoServidor = TipoBanco.Firebird, Servidor = "127.0.0.1", BaseDados = Arquivo, Usuario = Usuario, Senha = Senha };
        }

        public void Executar(string sql, params object[] valores)
        {
            using (var conexao = new FbConnection(Banco().ConnectionString))
            {
                conexao.Open();
                using (var comando = new FbCommand(sql, conexao))
                {
                    for (int i = 0; i < valores.Length; i++)
                        comando.Parameters.AddWithValue("@p" + i, valores[i]);
                    comando.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows.
        /// </summary>
        public object Valor(string sql, params object[] valores)
        {
            using (var conexao = new FbConnection(Banco().ConnectionString))
            {
                conexao.Open();
                using (var comando = new FbCommand(sql, conexao))
                {
                    for (int i = 0; i < valores.Length; i++)
                        comando.Parameters.AddWithValue("@p" + i, valores[i]);
                    return comando.ExecuteScalar();
                }
            }
        }
    }
}
