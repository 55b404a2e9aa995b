// STAND-IN (see Program.cs): runs a T-SQL batch on Firebird as SQL Server would run it: each
// statement in turn, variables declared, set and selected with their values carried into the
// following statements as parameters, table variables as work tables (global temporary tables
// whose rows belong to the connection), exec with a return value, SCOPE_IDENTITY(), IF, the DDL
// of the schema check, and every result set and row count of the batch.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace SqlServerStandIn
{
    /// <summary>A value of a batch: a parameter of the request or a declared variable.</summary>
    public class Valor
    {
        public Valor(string tipo, object dado)
        {
            Tipo = tipo;
            Dado = dado;
        }

        /// <summary>Its Firebird type, as written in a CAST.</summary>
        public string Tipo { get; }
        public object Dado { get; set; }
    }

    public class Coluna
    {
        public string Nome;
        public Type Tipo;
        public int Tamanho;
        public int Precisao;
        public int Escala;
    }

    /// <summary>A result set (Colunas set) or the row count of a statement.</summary>
    public class Resultado
    {
        public List<Coluna> Colunas;
        public List<object[]> Linhas = new List<object[]>();
        public long Afetadas;
        public ushort Comando;
    }

    public class ExecutorLote
    {
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

        private readonly FbConnection conexao;
        private readonly FbTransaction transacao;
        private readonly Dictionary<string, Valor> valores;
        private readonly Dictionary<string, string> tabelasVariaveis = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Resultado> resultados = new List<Resultado>();
        private static readonly Dictionary<string, string> identidades = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<string> tabelasTemporarias = new HashSet<string>();

        public ExecutorLote(FbConnection conexao, FbTransaction transacao, Dictionary<string, Valor> parametros)
        {
            this.conexao = conexao;
            this.transacao = transacao;
            valores = new Dictionary<string, Valor>(parametros, StringComparer.OrdinalIgnoreCase);
        }

        public List<Resultado> Executar(string lote)
        {
            // A failing statement throws out of the loop, which ends the batch and drops the
            // results gathered so far. SQL Server carries on after a statement-level error and
            // returns the earlier results.
            foreach (var comando in TradutorTsql.Comandos(TradutorTsql.Tokenizar(lote)))
                ExecutarComando(comando.Where(t => t.Tipo != TipoToken.Comentario).ToList());
            return resultados;
        }

        private void ExecutarComando(List<Token> t)
        {
            int primeiro = TradutorTsql.Proximo(t, 0);
            var palavra = t[primeiro];
            // Statements other than those dispatched here, such as PRINT, WHILE or RETURN, throw
            // NotSupportedException, where SQL Server would run them.
            if (palavra.E("DECLARE"))
                Declarar(t, primeiro + 1);
            else if (palavra.E("SET"))
                Atribuir(t, primeiro + 1);
            else if (palavra.E("EXEC") || palavra.E("EXECUTE"))
                ExecutarProcedimento(t, primeiro + 1);
            else if (palavra.E("SELECT") && TradutorTsql.Proximo(t, primeiro + 1) > 0 && t[TradutorTsql.Proximo(t, primeiro + 1)].Tipo == TipoToken.Variavel
                     && t[TradutorTsql.Proximo(t, TradutorTsql.Proximo(t, primeiro + 1) + 1)].E("="))
                SelecionarEmVariaveis(t, primeiro + 1);
            else if (palavra.E("SELECT") || palavra.E("INSERT") || palavra.E("UPDATE") || palavra.E("DELETE") || palavra.E("MERGE"))
                ExecutarComum(TradutorTsql.Traduzir(t), palavra);
            else if (palavra.E("CREATE") || palavra.E("ALTER"))
                using (var comando = Comando(TradutorTsql.TraduzirDdl(t)))
                    comando.ExecuteNonQuery();
            else if (palavra.E("IF"))
                Se(t, primeiro + 1);
            else
                throw new NotSupportedException("Comando não suportado pelo substituto do SQL Server: " + TradutorTsql.Texto(t).Trim());
        }

        /// <summary>IF condition statement: the statement runs when the condition holds.</summary>
        private void Se(List<Token> t, int i)
        {
            int inicio = -1;
            for (int j = i, nivel = 0; j < t.Count && inicio < 0; j++)
            {
                if (t[j].E("(")) nivel++;
                else if (t[j].E(")")) nivel--;
                else if (nivel == 0 && t[j].Tipo == TipoToken.Palavra && TradutorTsql.InicioComando.Any(t[j].E)) inicio = j;
            }
            var condicao = TradutorTsql.TraduzirObjectId(t.GetRange(i, inicio - i));
            var caso = TradutorTsql.Tokenizar("CASE WHEN " + TradutorTsql.Texto(condicao) + " THEN 1 ELSE 0 END");
            if (Convert.ToInt32(Avaliar(caso)) == 1)
                ExecutarComando(t.GetRange(inicio, t.Count - inicio));
        }

        #region Variables

        private void Declarar(List<Token> t, int i)
        {
            var partes = TradutorTsql.Itens(t.Skip(i));
            foreach (var parte in partes)
            {
                var p = parte.Where(x => !x.Vazio).ToList();
                string nome = p[0].Texto;
                int tipo = p[1].E("AS") ? 2 : 1;
                if (p[tipo].E("TABLE"))
                {
                    DeclararTabela(nome, p, tipo + 1);
                    continue;
                }
                string tipoFb = TradutorTsql.TipoFirebird(p, tipo, out int fimTipo) ?? throw new NotSupportedException("Tipo não suportado: " + p[tipo].Texto);
                valores[nome] = new Valor(tipoFb, DBNull.Value);
                if (fimTipo < p.Count && p[fimTipo].E("="))
                    valores[nome].Dado = Avaliar(p.Skip(fimTipo + 1).ToList());
            }
        }

        /// <summary>A table variable: a global temporary table of the same columns, emptied here.</summary>
        private void DeclararTabela(string nome, List<Token> p, int abre)
        {
            var colunas = TradutorTsql.Argumentos(p, abre, TradutorTsql.Fechar(p, abre)).Select(c =>
            {
                var col = c.Where(x => !x.Vazio).ToList();
                return col[0].Texto + " " + TradutorTsql.TipoFirebird(col, 1, out int _);
            }).ToList();
            string definicao = string.Join(", ", colunas);
            string tabela;
            using (var md5 = MD5.Create())
                tabela = "TV_" + BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(definicao.ToUpperInvariant()))).Replace("-", "").Substring(0, 24);

            // Known per database: each database of the server gets its own tables.
            string chave = conexao.Database + "|" + conexao.DataSource + "|" + tabela;
            lock (tabelasTemporarias)
            {
                if (!tabelasTemporarias.Contains(chave))
                {
                    var construtor = new FbConnectionStringBuilder(conexao.ConnectionString) { Pooling = false };
                    using (var ddl = new FbConnection(construtor.ToString()))
                    {
                        ddl.Open();
                        using (var existe = new FbCommand("SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = @n", ddl))
                        {
                            existe.Parameters.AddWithValue("@n", tabela);
                            if (Convert.ToInt32(existe.ExecuteScalar()) == 0)
                                using (var criar = new FbCommand("CREATE GLOBAL TEMPORARY TABLE " + tabela + " (" + definicao + ") ON COMMIT PRESERVE ROWS", ddl))
                                    criar.ExecuteNonQuery();
                        }
                    }
                    tabelasTemporarias.Add(chave);
                }
            }
            // The work table is named by a hash of the uppercased column list, so two table
            // variables with the same columns in one batch share one table, and the second DECLARE
            // empties the first. Rows also stay in the table for that connection after the batch,
            // until the next such DECLARE, while a SQL Server table variable ends with its batch.
            tabelasVariaveis[nome] = tabela;
            using (var limpar = new FbCommand("DELETE FROM " + tabela, conexao, transacao))
                limpar.ExecuteNonQuery();
        }

        private void Atribuir(List<Token> t, int i)
        {
            int var = TradutorTsql.Proximo(t, i);
            int igual = TradutorTsql.Proximo(t, var + 1);
            // Every SET comes here, so SET NOCOUNT ON or any other option throws "Must declare the
            // scalar variable", where SQL Server would apply the option.
            ValorDe(t[var].Texto).Dado = Avaliar(t.Skip(igual + 1).ToList());
        }

        /// <summary>The value of an expression, as SELECT expr FROM RDB$DATABASE.</summary>
        private object Avaliar(List<Token> expressao)
        {
            var select = TradutorTsql.Traduzir(TradutorTsql.Tokenizar("SELECT " + TradutorTsql.Texto(expressao)));
            using (var comando = Comando(select))
            {
                object valor = comando.ExecuteScalar();
                return valor ?? DBNull.Value;
            }
        }

        /// <summary>SELECT @a = x, @b = y FROM …: the variables take the values of the last row.</summary>
        private void SelecionarEmVariaveis(List<Token> t, int i)
        {
            var select = new List<Token> { new Token(TipoToken.Palavra, "SELECT"), new Token(TipoToken.Espaco, " ") };
            var alvos = new List<string>();
            int from = -1, nivel = 0;
            for (int j = i; j < t.Count; j++)
            {
                if (t[j].E("(")) nivel++;
                if (t[j].E(")")) nivel--;
                if (nivel == 0 && t[j].E("FROM")) { from = j; break; }
            }
            int fimLista = from < 0 ? t.Count : from;
            var itens = TradutorTsql.Itens(t.GetRange(i, fimLista - i));
            for (int k = 0; k < itens.Count; k++)
            {
                var item = itens[k];
                int var = TradutorTsql.Proximo(item, 0);
                int igual = TradutorTsql.Proximo(item, var + 1);
                alvos.Add(item[var].Texto);
                if (k > 0) select.Add(new Token(TipoToken.Simbolo, ","));
                select.AddRange(item.Skip(igual + 1));
            }
            if (from >= 0)
                select.AddRange(t.Skip(from));

            using (var comando = Comando(TradutorTsql.Traduzir(select)))
            using (var leitor = comando.ExecuteReader())
            {
                while (leitor.Read())
                    for (int k = 0; k < alvos.Count; k++)
                        ValorDe(alvos[k]).Dado = leitor.GetValue(k);
            }
        }

        private Valor ValorDe(string nome)
        {
            if (!valores.TryGetValue(nome, out Valor valor))
                throw new InvalidOperationException("Must declare the scalar variable \"" + nome + "\".");
            return valor;
        }

        #endregion

        #region Procedures

        /// <summary>
        /// exec [@retorno =] Procedimento args: a selectable procedure's first output column is
        /// the return value; an executable one is executed.
        /// </summary>
        private void ExecutarProcedimento(List<Token> t, int i)
        {
            int p = TradutorTsql.Proximo(t, i);
            string retorno = null;
            if (t[p].Tipo == TipoToken.Variavel)
            {
                retorno = t[p].Texto;
                p = TradutorTsql.Proximo(t, TradutorTsql.Proximo(t, p + 1) + 1);
            }
            if (t[p].E("dbo") && t[p + 1].E(".")) p += 2;
            string nome = t[p].Texto.ToUpperInvariant();
            var argumentos = TradutorTsql.Traduzir(t.Skip(p + 1).ToList());

            short tipo;
            using (var consulta = new FbCommand("SELECT RDB$PROCEDURE_TYPE FROM RDB$PROCEDURES WHERE RDB$PROCEDURE_NAME = @n", conexao, transacao))
            {
                consulta.Parameters.AddWithValue("@n", nome);
                object achado = consulta.ExecuteScalar();
                if (achado == null)
                    throw new InvalidOperationException("Could not find stored procedure '" + t[p].Texto + "'.");
                tipo = Convert.ToInt16(achado);
            }

            var sql = new List<Token>();
            sql.AddRange(TradutorTsql.Tokenizar(tipo == 1 ? "SELECT FIRST 1 * FROM " + nome + "(" : "EXECUTE PROCEDURE " + nome + " "));
            sql.AddRange(argumentos);
            if (tipo == 1) sql.Add(new Token(TipoToken.Simbolo, ")"));

            using (var comando = Comando(sql))
            {
                // Unlike SQL Server, the procedure's rows are not added to the batch's results.
                // The return variable takes the first column of the first row of a selectable
                // procedure (null when there is no row) and always 0 from an executable one,
                // rather than a RETURN status.
                object valor = tipo == 1 ? comando.ExecuteScalar() : (object)comando.ExecuteNonQuery();
                if (retorno != null)
                    ValorDe(retorno).Dado = tipo == 1 ? valor ?? DBNull.Value : 0;
            }
        }

        #endregion

        #region Statements

        private void ExecutarComum(List<Token> t, Token palavra)
        {
            string identidade = null;
            if (palavra.E("INSERT"))
                identidade = ColunaIdentidade(t);

            if (identidade != null)
                t.AddRange(TradutorTsql.Tokenizar(" RETURNING " + identidade));

            using (var comando = Comando(t))
            {
                if (palavra.E("SELECT"))
                {
                    resultados.Add(Ler(comando));
                    return;
                }
                if (identidade != null)
                {
                    // Only an INSERT … VALUES into a table with an identity column updates
                    // @@IDENTITY. An INSERT … SELECT, or an insert into a table without identity,
                    // leaves the earlier value, whereas SQL Server sets it to the last identity
                    // inserted or to null.
                    object id = comando.ExecuteScalar();
                    valores["@@IDENTITY"] = new Valor("NUMERIC(18,0)", id == null ? (object)DBNull.Value : Convert.ToDecimal(id));
                    resultados.Add(new Resultado { Afetadas = id == null ? 0 : 1, Comando = CmdInsert });
                    return;
                }
                int afetadas = comando.ExecuteNonQuery();
                resultados.Add(new Resultado
                {
                    Afetadas = Math.Max(afetadas, 0),
                    Comando = palavra.E("INSERT") ? CmdInsert : palavra.E("DELETE") ? CmdDelete : CmdUpdate
                });
            }
        }

        /// <summary>The identity column of the table of an INSERT … VALUES, when it has one.</summary>
        private string ColunaIdentidade(List<Token> t)
        {
            if (!t.Any(x => x.E("VALUES"))) return null;
            int into = t.FindIndex(x => x.E("INTO"));
            int tabela = TradutorTsql.Proximo(t, into + 1);
            if (tabela < 0 || t[tabela].Tipo != TipoToken.Palavra) return null;
            string nome = t[tabela].Texto.ToUpperInvariant();
            lock (identidades)
            {
                if (!identidades.TryGetValue(nome, out string coluna))
                {
                    using (var consulta = new FbCommand("SELECT TRIM(RDB$FIELD_NAME) FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = @n AND RDB$IDENTITY_TYPE IS NOT NULL", conexao, transacao))
                    {
                        consulta.Parameters.AddWithValue("@n", nome);
                        coluna = consulta.ExecuteScalar() as string;
                    }
                    identidades[nome] = coluna;
                }
                return coluna;
            }
        }

        private static Resultado Ler(FbCommand comando)
        {
            var resultado = new Resultado { Comando = CmdSelect, Colunas = new List<Coluna>() };
            using (var leitor = comando.ExecuteReader())
            {
                var esquema = leitor.GetSchemaTable();
                foreach (DataRow linha in esquema.Rows)
                {
                    resultado.Colunas.Add(new Coluna
                    {
                        Nome = linha["ColumnName"].ToString(),
                        Tipo = (Type)linha["DataType"],
                        Tamanho = linha["ColumnSize"] is DBNull ? 0 : Convert.ToInt32(linha["ColumnSize"]),
                        Precisao = linha["NumericPrecision"] is DBNull ? 0 : Convert.ToInt32(linha["NumericPrecision"]),
                        Escala = linha["NumericScale"] is DBNull ? 0 : Math.Abs(Convert.ToInt32(linha["NumericScale"]))
                    });
                }
                while (leitor.Read())
                {
                    var valoresLinha = new object[leitor.FieldCount];
                    leitor.GetValues(valoresLinha);
                    resultado.Linhas.Add(valoresLinha);
                }
            }
            resultado.Afetadas = resultado.Linhas.Count;
            return resultado;
        }

        /// <summary>
        /// The Firebird command of a statement: table variables named by their work tables, and
        /// each variable or parameter written as CAST(@x AS type) with its value bound.
        /// </summary>
        private FbCommand Comando(List<Token> t)
        {
            var sql = new StringBuilder();
            var comando = new FbCommand { Connection = conexao, Transaction = transacao, CommandTimeout = 300 };
            var vinculados = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var token in t)
            {
                if (token.Tipo != TipoToken.Variavel)
                {
                    sql.Append(token);
                    continue;
                }
                if (tabelasVariaveis.TryGetValue(token.Texto, out string tabela))
                {
                    sql.Append(tabela);
                    continue;
                }
                var valor = ValorDe(token.Texto);
                if (!vinculados.TryGetValue(token.Texto, out string nome))
                {
                    nome = "@P" + vinculados.Count;
                    vinculados[token.Texto] = nome;
                    comando.Parameters.AddWithValue(nome, valor.Dado ?? DBNull.Value);
                }
                sql.Append("CAST(" + nome + " AS " + valor.Tipo + ")");
            }
            comando.CommandText = sql.ToString();
            if (Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_LOG") != null)
                Console.Error.WriteLine("-- " + comando.CommandText + " // " + string.Join(", ", comando.Parameters.Cast<FirebirdSql.Data.FirebirdClient.FbParameter>().Select(p => p.ParameterName + "=" + (p.Value is DateTime d ? d.ToString("o") : p.Value))));
            return comando;
        }

        #endregion
    }
}
