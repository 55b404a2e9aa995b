// STAND-IN (see Program.cs): the T-SQL of the project's SQL Server statements, rewritten for
// Firebird. Only the constructs the project's SQL uses: hints, IsNull, GetDate, Top, Len,
// SubString, Convert, dbo functions, information_schema, sys.objects, '+' joining text, T-SQL
// DELETE … FROM … JOIN, MERGE … USING (VALUES …), SELECT without FROM and 'SELECT *, expr';
// and the DDL of the schema check: CREATE TABLE, ALTER TABLE … ADD, OBJECT_ID in an IF.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum TipoToken { Palavra, Variavel, Texto, Numero, Simbolo, Espaco, Comentario }

    public class Token
    {
        public Token(TipoToken tipo, string texto)
        {
            Tipo = tipo;
            Texto = texto;
        }

        public TipoToken Tipo { get; }
        public string Texto { get; set; }

        public bool E(string palavra)
        {
            return (Tipo == TipoToken.Palavra || Tipo == TipoToken.Simbolo) && string.Equals(Texto, palavra, StringComparison.OrdinalIgnoreCase);
        }

        public bool Vazio
        {
            get { return Tipo == TipoToken.Espaco || Tipo == TipoToken.Comentario; }
        }

        public override string ToString()
        {
            return Tipo == TipoToken.Texto ? "'" + Texto.Replace("'", "''") + "'" : Texto;
        }
    }

    public static class TradutorTsql
    {
        #region Tokens

        public static List<Token> Tokenizar(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int inicio = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    tokens.Add(new Token(TipoToken.Espaco, sql.Substring(inicio, i - inicio)));
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    tokens.Add(new Token(TipoToken.Comentario, " "));
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int fim = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = fim < 0 ? sql.Length : fim + 2;
                    tokens.Add(new Token(TipoToken.Comentario, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var texto = new StringBuilder();
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'') { texto.Append('\''); i += 2; }
                        else if (sql[i] == '\'') { i++; break; }
                        else texto.Append(sql[i++]);
                    }
                    tokens.Add(new Token(TipoToken.Texto, texto.ToString()));
                }
                else if (c == '@')
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    tokens.Add(new Token(TipoToken.Variavel, sql.Substring(inicio, i - inicio)));
                }
                else if (c == '[')
                {
                    int fim = sql.IndexOf(']', i);
                    i = fim < 0 ? sql.Length : fim + 1;
                    tokens.Add(new Token(TipoToken.Palavra, sql.Substring(inicio + 1, i - inicio - 2)));
                }
                else if (c == '"')
                {
                    int fim = sql.IndexOf('"', i + 1);
                    i = fim < 0 ? sql.Length : fim + 1;
                    tokens.Add(new Token(TipoToken.Palavra, sql.Substring(inicio, i - inicio)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#')) i++;
                    tokens.Add(new Token(TipoToken.Palavra, sql.Substring(inicio, i - inicio)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    tokens.Add(new Token(TipoToken.Numero, sql.Substring(inicio, i - inicio)));
                }
                else
                {
                    string dois = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                    if (dois == "<=" || dois == ">=" || dois == "<>" || dois == "!=" || dois == "||")
                    {
                        tokens.Add(new Token(TipoToken.Simbolo, dois));
                        i += 2;
                    }
                    else
                    {
                        tokens.Add(new Token(TipoToken.Simbolo, c.ToString()));
                        i++;
                    }
                }
            }
            return tokens;
        }

        public static string Texto(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens)
                sb.Append(t.ToString());
            return sb.ToString();
        }

        /// <summary>Index of the next token that is not space or comment, or -1.</summary>
        public static int Proximo(List<Token> t, int i)
        {
            for (int j = i; j < t.Count; j++)
                if (!t[j].Vazio) return j;
            return -1;
        }

        public static int Anterior(List<Token> t, int i)
        {
            for (int j = i; j >= 0; j--)
                if (!t[j].Vazio) return j;
            return -1;
        }

        /// <summary>Index of the ')' that closes the '(' at abre.</summary>
        public static int Fechar(List<Token> t, int abre)
        {
            int nivel = 0;
            for (int j = abre; j < t.Count; j++)
            {
                if (t[j].E("(")) nivel++;
                else if (t[j].E(")") && --nivel == 0) return j;
            }
            throw new FormatException("Parêntese sem fechamento");
        }

        /// <summary>The comma-separated arguments between abre and its ')'.</summary>
        public static List<List<Token>> Argumentos(List<Token> t, int abre, int fecha)
        {
            var args = new List<List<Token>> { new List<Token>() };
            int nivel = 0;
            for (int j = abre + 1; j < fecha; j++)
            {
                if (t[j].E("(")) nivel++;
                if (t[j].E(")")) nivel--;
                if (nivel == 0 && t[j].E(",")) args.Add(new List<Token>());
                else args.Last().Add(t[j]);
            }
            return args;
        }

        /// <summary>The comma-separated items of a run of tokens that has no parentheses around it.</summary>
        public static List<List<Token>> Itens(IEnumerable<Token> t)
        {
            var lista = new List<Token> { new Token(TipoToken.Simbolo, "(") };
            lista.AddRange(t);
            lista.Add(new Token(TipoToken.Simbolo, ")"));
            return Argumentos(lista, 0, lista.Count - 1);
        }

        private static List<Token> Tokens(string sql)
        {
            return Tokenizar(sql);
        }

        #endregion

        #region Statements of a batch

        public static readonly string[] InicioComando = { "DECLARE", "SET", "SELECT", "INSERT", "UPDATE", "DELETE", "EXEC", "EXECUTE", "MERGE", "IF", "ALTER", "CREATE", "DROP" };

        /// <summary>
        /// Splits a batch where T-SQL would: at ';' and where a statement keyword begins a new
        /// statement at the top level (a SELECT after INSERT … or UNION and a SET after UPDATE stay
        /// in their statement).
        /// </summary>
        public static List<List<Token>> Comandos(List<Token> tokens)
        {
            var comandos = new List<List<Token>>();
            var atual = new List<Token>();
            int nivel = 0;
            string primeiro = null;
            bool temSelectOuValues = false;
            Token ultimo = null;

            foreach (var t in tokens)
            {
                if (t.E("(")) nivel++;
                if (t.E(")")) nivel--;

                if (nivel == 0 && t.E(";"))
                {
                    Encerrar();
                    continue;
                }

                if (nivel == 0 && t.Tipo == TipoToken.Palavra && InicioComando.Any(t.E) && primeiro != null)
                {
                    string p = t.Texto.ToUpperInvariant();
                    bool continua =
                        (p == "SELECT" && (ultimo != null && (ultimo.E("UNION") || ultimo.E("ALL") || ultimo.E("EXCEPT"))
                                           || (primeiro == "INSERT" && !temSelectOuValues)))
                        || (p == "SET" && (primeiro == "UPDATE" || primeiro == "MERGE"))
                        || ((p == "UPDATE" || p == "INSERT" || p == "DELETE") && primeiro == "MERGE")
                        || (primeiro == "IF");
                    if (!continua)
                        Encerrar();
                }

                if (!t.Vazio)
                {
                    if (primeiro == null && t.Tipo == TipoToken.Palavra)
                        primeiro = t.Texto.ToUpperInvariant();
                    if (nivel == 0 && (t.E("SELECT") || t.E("VALUES")))
                        temSelectOuValues = true;
                    ultimo = t;
                }
                atual.Add(t);
            }
            Encerrar();
            return comandos;

            void Encerrar()
            {
                if (atual.Any(x => !x.Vazio))
                    comandos.Add(atual);
                atual = new List<Token>();
                primeiro = null;
                temSelectOuValues = false;
                ultimo = null;
            }
        }

        #endregion

        #region Statement rewriting

        /// <summary>Rewrites one statement's T-SQL for Firebird. Variables stay as @name.</summary>
        public static List<Token> Traduzir(List<Token> comando)
        {
            var t = comando.Where(x => x.Tipo != TipoToken.Comentario).ToList();
            RemoverDicas(t);
            TraduzirObjetos(t);
            TraduzirFuncoes(t);
            TraduzirTop(t);
            TraduzirConcatenacao(t, 0, t.Count);
            TraduzirTipos(t);
            TraduzirSelectEstrela(t);
            t = TraduzirDeleteComJuncao(t);
            t = TraduzirMergeValues(t);
            AcrescentarFrom(t);
            return t;
        }

        /// <summary>Removes WITH(NOLOCK) and the dbo. schema prefix.</summary>
        private static void RemoverDicas(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].E("WITH"))
                {
                    int abre = Proximo(t, i + 1);
                    int dica = abre < 0 ? -1 : Proximo(t, abre + 1);
                    if (abre > 0 && t[abre].E("(") && dica > 0 && t[dica].E("NOLOCK"))
                    {
                        t.RemoveRange(i, Fechar(t, abre) - i + 1);
                        t.Insert(i, new Token(TipoToken.Espaco, " "));
                    }
                }
                else if (t[i].E("dbo") && i + 1 < t.Count && t[i + 1].E("."))
                {
                    t.RemoveRange(i, 2);
                    i--;
                }
            }
        }

        private static void TraduzirObjetos(List<Token> t)
        {
            for (int i = 0; i + 2 < t.Count; i++)
            {
                if (!t[i + 1].E(".")) continue;
                string objeto = null;
                if (t[i].E("information_schema") && t[i + 2].E("columns"))
                    objeto = "(SELECT CAST(TRIM(RF.RDB$RELATION_NAME) AS VARCHAR(63) CHARACTER SET UTF8) COLLATE UNICODE_CI AS TABLE_NAME, " +
                             "CAST(TRIM(RF.RDB$FIELD_NAME) AS VARCHAR(63) CHARACTER SET UTF8) COLLATE UNICODE_CI AS COLUMN_NAME FROM RDB$RELATION_FIELDS RF)";
                else if (t[i].E("information_schema") && t[i + 2].E("tables"))
                    objeto = "(SELECT CAST(TRIM(R.RDB$RELATION_NAME) AS VARCHAR(63) CHARACTER SET UTF8) COLLATE UNICODE_CI AS TABLE_NAME FROM RDB$RELATIONS R)";
                else if (t[i].E("sys") && t[i + 2].E("objects"))
                    objeto = "(SELECT CAST('P' AS CHAR(1)) AS TYPE, CAST(TRIM(P.RDB$PROCEDURE_NAME) AS VARCHAR(63) CHARACTER SET UTF8) COLLATE UNICODE_CI AS OBJECT_ID, " +
                             "CAST(TRIM(P.RDB$PROCEDURE_NAME) AS VARCHAR(63) CHARACTER SET UTF8) COLLATE UNICODE_CI AS NAME FROM RDB$PROCEDURES P)";
                if (objeto == null) continue;

                int alias = Proximo(t, i + 3);
                bool temAlias = alias > 0 && t[alias].Tipo == TipoToken.Palavra && !EPalavraReservada(t[alias].Texto);
                t.RemoveRange(i, 3);
                // Firebird requires an alias for a derived table.
                t.InsertRange(i, Tokens(objeto + (temAlias ? "" : " OBJ_" + i)));
            }
        }

        private static readonly string[] Reservadas = { "WHERE", "ON", "JOIN", "LEFT", "RIGHT", "INNER", "ORDER", "GROUP", "HAVING", "UNION", "AND", "OR", "SET", "VALUES", "AS", "WHEN", "THEN", "ELSE", "END", "FROM", "SELECT", "INTO" };

        private static bool EPalavraReservada(string palavra)
        {
            return Reservadas.Contains(palavra.ToUpperInvariant());
        }

        /// <summary>From the end backwards, so the calls inside a call's arguments are rewritten first.</summary>
        private static void TraduzirFuncoes(List<Token> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (t[i].Tipo != TipoToken.Palavra) continue;
                int abre = Proximo(t, i + 1);
                if (abre < 0 || !t[abre].E("(")) continue;
                int fecha = Fechar(t, abre);
                var args = Argumentos(t, abre, fecha);
                string nome = t[i].Texto.ToUpperInvariant();
                List<Token> novo = null;

                switch (nome)
                {
                    case "ISNULL":
                        // SQL Server's ISNULL takes its result type from the first argument, so a
                        // longer replacement is cut to that length. COALESCE gets its type from
                        // all the arguments, so the replacement is not cut here.
                        t[i].Texto = "COALESCE";
                        break;
                    case "LEN":
                        // SQL Server's LEN leaves out trailing spaces and CHAR_LENGTH counts them,
                        // so 'ab  ' gives 2 there but 4 here.
                        t[i].Texto = "CHAR_LENGTH";
                        break;
                    case "GETDATE":
                        // Rounded to a SQL Server datetime's 1/300 s, as GETDATE() is, so the
                        // value read back and sent again as a parameter compares equal.
                        novo = Tokens("DATEADD(ROUND(DATEDIFF(MILLISECOND FROM CURRENT_TIMESTAMP(0) TO CURRENT_TIMESTAMP) * 0.3) / 0.3 MILLISECOND TO CURRENT_TIMESTAMP(0))");
                        break;
                    case "SCOPE_IDENTITY":
                        novo = new List<Token> { new Token(TipoToken.Variavel, "@@IDENTITY") };
                        break;
                    case "SUBSTRING":
                        if (args.Count == 3)
                            novo = Tokens("SUBSTRING(" + Texto(args[0]) + " FROM " + Texto(args[1]) + " FOR " + Texto(args[2]) + ")");
                        break;
                    case "OBJECT_ID":
                        // This gives the last dotted part upper-cased as a string, for example
                        // 'dbo.Clientes' gives 'CLIENTES', whether or not such an object exists.
                        // SQL Server returns an int id, or NULL when the object is missing.
                        string objeto = args[0].First(a => !a.Vazio).Texto;
                        novo = new List<Token> { new Token(TipoToken.Texto, objeto.Split('.').Last().ToUpperInvariant()) };
                        break;
                    case "CONVERT":
                        // A style argument is only looked at in the datetime pattern inside
                        // Converter and is otherwise ignored. In SQL Server, style 103, for
                        // example, formats a date as dd/mm/yyyy text.
                        novo = Converter(args);
                        break;
                    case "MONTATRANSACAOEMPRESAS":
                        novo = Tokens("(SELECT NOVATRANSACAOEMPRESA FROM MONTATRANSACAOEMPRESAS(" + Texto(t.GetRange(abre + 1, fecha - abre - 1)) + "))");
                        break;
                    case "RETIRACARACTERESESPECIAIS":
                        if (Anterior(t, i - 1) < 0 || !t[Anterior(t, i - 1)].E("FROM"))
                            novo = Tokens("(SELECT RETORNO FROM RETIRACARACTERESESPECIAIS(" + Texto(t.GetRange(abre + 1, fecha - abre - 1)) + "))");
                        break;
                }

                if (novo != null)
                {
                    t.RemoveRange(i, fecha - i + 1);
                    t.InsertRange(i, novo);
                }
            }
        }

        /// <summary>
        /// CONVERT(type, expr[, style]) as CAST; a date turned into text and back again
        /// (CONVERT(datetime, CONVERT(char(10), d, 103), 103)) is the date at midnight.
        /// </summary>
        private static List<Token> Converter(List<List<Token>> args)
        {
            string tipo = Texto(args[0]).Trim();
            var expr = args[1].Where(a => !a.Vazio).ToList();
            while (expr.Count > 2 && expr[0].E("(") && Fechar(expr, 0) == expr.Count - 1)
                expr = expr.GetRange(1, expr.Count - 2);
            int como = expr.FindLastIndex(x => x.E("AS"));
            if (tipo.StartsWith("datetime", StringComparison.OrdinalIgnoreCase) && expr.Count > 0 && expr[0].E("CAST")
                && como > 0 && (expr[como + 1].E("CHAR") || expr[como + 1].E("VARCHAR")))
                return Tokens("CAST(CAST(" + string.Join(" ", expr.GetRange(2, como - 2).Select(x => x.Texto)) + " AS DATE) AS TIMESTAMP)");
            return Tokens("CAST(" + Texto(args[1]) + " AS " + tipo + ")");
        }

        private static void TraduzirTop(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].E("TOP")) continue;
                int antes = Anterior(t, i - 1);
                if (antes < 0 || !(t[antes].E("SELECT") || t[antes].E("DISTINCT"))) continue;
                t[i].Texto = "FIRST";
                int n = Proximo(t, i + 1);
                if (n > 0 && t[n].E("("))
                {
                    int fecha = Fechar(t, n);
                    t.RemoveAt(fecha);
                    t.RemoveAt(n);
                }
                if (antes >= 0 && t[antes].E("DISTINCT"))
                {
                    // Firebird writes FIRST before DISTINCT.
                    int fim = Proximo(t, i + 1);
                    var primeiro = t.GetRange(i, fim - i + 1);
                    t.RemoveRange(i, fim - i + 1);
                    t.InsertRange(antes, primeiro.Concat(new[] { new Token(TipoToken.Espaco, " ") }));
                }
            }
        }

        private static readonly string[] FuncoesDeTexto = { "UPPER", "LOWER", "TRIM", "LTRIM", "RTRIM", "SUBSTRING", "REPLACE", "LEFT", "RIGHT" };

        /// <summary>
        /// '+' between text is '||' in Firebird: a '+' whose operand is text (a string literal, a
        /// CAST to a text type, a text function, a CASE giving text or a group holding such) joins
        /// text, and so does every later '+' of the same chain.
        /// </summary>
        private static bool TraduzirConcatenacao(List<Token> t, int inicio, int fim)
        {
            bool cadeiaDeTexto = false;
            bool algumTexto = false;
            int i = inicio;
            int fimOperandoAnterior = -1;
            bool operandoAnteriorTexto = false;
            while (i < fim)
            {
                var tk = t[i];
                if (tk.Vazio) { i++; continue; }

                if (tk.E("+") && fimOperandoAnterior >= 0)
                {
                    int prox = Proximo(t, i + 1);
                    int fimProx = FimOperando(t, prox, fim);
                    bool proxTexto = fimProx > prox && OperandoDeTexto(t, prox, fimProx);
                    if (cadeiaDeTexto || operandoAnteriorTexto || proxTexto)
                    {
                        tk.Texto = "||";
                        cadeiaDeTexto = true;
                        algumTexto = true;
                    }
                    i++;
                    continue;
                }

                int fimOperando = FimOperando(t, i, fim);
                if (fimOperando > i)
                {
                    operandoAnteriorTexto = OperandoDeTexto(t, i, fimOperando);
                    algumTexto |= operandoAnteriorTexto;
                    fimOperandoAnterior = fimOperando;
                    i = fimOperando;
                    continue;
                }

                // Anything else ends the chain.
                cadeiaDeTexto = false;
                operandoAnteriorTexto = false;
                fimOperandoAnterior = -1;
                i++;
            }
            return algumTexto;
        }

        /// <summary>End (exclusive) of the operand starting at i, or i when none starts there.</summary>
        private static int FimOperando(List<Token> t, int i, int fim)
        {
            if (i < 0 || i >= fim) return i;
            var tk = t[i];
            if (tk.Tipo == TipoToken.Texto || tk.Tipo == TipoToken.Numero || tk.Tipo == TipoToken.Variavel)
                return i + 1;
            if (tk.E("("))
                return Fechar(t, i) + 1;
            if (tk.E("CASE"))
            {
                int nivel = 0;
                for (int j = i; j < fim; j++)
                {
                    if (t[j].E("CASE")) nivel++;
                    if (t[j].E("END") && --nivel == 0) return j + 1;
                }
                return fim;
            }
            if (tk.Tipo == TipoToken.Palavra && !EPalavraReservada(tk.Texto) && !tk.E("AND") && !tk.E("OR") && !tk.E("NOT") && !tk.E("IS") && !tk.E("NULL") && !tk.E("LIKE") && !tk.E("IN") && !tk.E("BETWEEN") && !tk.E("EXISTS") && !tk.E("DISTINCT"))
            {
                int j = i + 1;
                while (j + 1 < fim && t[j].E(".") && t[j + 1].Tipo == TipoToken.Palavra) j += 2;
                int abre = Proximo(t, j);
                if (abre > 0 && abre < fim && t[abre].E("("))
                    return Fechar(t, abre) + 1;
                return j;
            }
            return i;
        }

        private static bool OperandoDeTexto(List<Token> t, int i, int fim)
        {
            var tk = t[i];
            if (tk.Tipo == TipoToken.Texto) return true;
            if (tk.E("(")) return TraduzirConcatenacao(t, i + 1, fim - 1);
            if (tk.E("CAST"))
            {
                TraduzirConcatenacao(t, Proximo(t, i + 1) + 1, fim - 1);
                for (int j = fim - 2; j > i; j--)
                {
                    if (t[j].E("AS"))
                    {
                        int tipo = Proximo(t, j + 1);
                        return t[tipo].E("VARCHAR") || t[tipo].E("CHAR") || t[tipo].E("NVARCHAR") || t[tipo].E("NCHAR");
                    }
                }
                return false;
            }
            if (tk.E("CASE"))
            {
                bool texto = TraduzirConcatenacao(t, i + 1, fim - 1);
                for (int j = i; j < fim; j++)
                {
                    if (t[j].E("THEN") || t[j].E("ELSE"))
                    {
                        int valor = Proximo(t, j + 1);
                        if (valor > 0 && t[valor].Tipo == TipoToken.Texto) return true;
                    }
                }
                return texto;
            }
            if (tk.Tipo == TipoToken.Palavra)
            {
                int abre = Proximo(t, i + 1);
                if (abre > 0 && abre < fim && t[abre].E("("))
                {
                    bool interno = TraduzirConcatenacao(t, abre + 1, fim - 1);
                    return FuncoesDeTexto.Any(tk.E) || (tk.E("COALESCE") && interno);
                }
            }
            return false;
        }

        /// <summary>T-SQL type names inside CAST and DECLARE.</summary>
        public static void TraduzirTipos(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].E("AS") && !t[i].E("CAST")) continue;
                int tipo = Proximo(t, i + 1);
                if (tipo < 0 || t[i].E("CAST")) continue;
                var novo = TipoFirebird(t, tipo, out int fim);
                if (novo == null) continue;
                t.RemoveRange(tipo, fim - tipo);
                t.InsertRange(tipo, Tokens(novo));
            }
        }

        /// <summary>The Firebird type of the T-SQL type written at i, null when it is not a type name.</summary>
        public static string TipoFirebird(List<Token> t, int i, out int fim)
        {
            fim = i + 1;
            string nome = t[i].Texto.ToUpperInvariant();
            string tamanho = null;
            int abre = Proximo(t, i + 1);
            if (abre > 0 && t[abre].E("("))
            {
                fim = Fechar(t, abre) + 1;
                tamanho = Texto(t.GetRange(abre + 1, fim - abre - 2)).Trim();
            }
            switch (nome)
            {
                case "INT": case "INTEGER": return "INTEGER";
                // BIT becomes SMALLINT, so a value such as 5 is kept as 5, where SQL Server stores
                // any nonzero bit as 1. TINYINT likewise loses its 0 to 255 range.
                case "SMALLINT": case "TINYINT": case "BIT": return "SMALLINT";
                case "BIGINT": return "BIGINT";
                case "DATETIME": case "SMALLDATETIME": case "DATETIME2": return "TIMESTAMP";
                case "DATE": return "DATE";
                case "FLOAT": case "REAL": return "DOUBLE PRECISION";
                case "MONEY": return "NUMERIC(18,4)";
                // DECIMAL or NUMERIC written without a size gets (18,2) here, while SQL Server's
                // default is (18,0).
                case "DECIMAL": case "NUMERIC": return "NUMERIC" + (tamanho != null ? "(" + tamanho + ")" : "(18,2)");
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR":
                    if (tamanho != null && tamanho.Equals("max", StringComparison.OrdinalIgnoreCase))
                        return "BLOB SUB_TYPE TEXT";
                    // A character type without a size gets 30 here in both CAST and DECLARE. SQL
                    // Server uses 30 only in CAST and CONVERT, and 1 in DECLARE and column
                    // definitions.
                    return (nome.EndsWith("CHAR") && !nome.Contains("VAR") ? "CHAR" : "VARCHAR") + "(" + (tamanho ?? "30") + ")";
                case "TEXT": case "NTEXT": return "BLOB SUB_TYPE TEXT";
                case "VARBINARY": case "IMAGE": return "BLOB SUB_TYPE 0";
            }
            fim = i + 1;
            return null;
        }

        /// <summary>'SELECT *, expr FROM t [alias]' needs 't.*' in Firebird.</summary>
        private static void TraduzirSelectEstrela(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].E("SELECT")) continue;
                int estrela = Proximo(t, i + 1);
                if (estrela < 0 || !t[estrela].E("*")) continue;
                int virgula = Proximo(t, estrela + 1);
                if (virgula < 0 || !t[virgula].E(",")) continue;
                int from = -1;
                for (int j = virgula, nivel = 0; j < t.Count && from < 0; j++)
                {
                    if (t[j].E("(")) nivel++;
                    else if (t[j].E(")")) nivel--;
                    else if (nivel == 0 && t[j].E("FROM")) from = j;
                }
                if (from < 0) continue;
                int tabela = Proximo(t, from + 1);
                int alias = Proximo(t, tabela + 1);
                string nome;
                if (alias > 0 && t[alias].Tipo == TipoToken.Palavra && !EPalavraReservada(t[alias].Texto))
                    nome = t[alias].Texto;
                else if (t[tabela].Tipo == TipoToken.Variavel)
                {
                    nome = "TV";
                    t.Insert(tabela + 1, new Token(TipoToken.Palavra, " TV"));
                }
                else
                    nome = t[tabela].Texto;
                t[estrela] = new Token(TipoToken.Palavra, nome + ".*");
            }
        }

        /// <summary>DELETE alias FROM table alias JOIN other ON cond [WHERE w] as DELETE … WHERE EXISTS.</summary>
        private static List<Token> TraduzirDeleteComJuncao(List<Token> t)
        {
            int del = Proximo(t, 0);
            if (del < 0 || !t[del].E("DELETE")) return t;
            int alvo = Proximo(t, del + 1);
            if (alvo < 0 || t[alvo].E("FROM")) return t;
            int from = Proximo(t, alvo + 1);
            if (from < 0 || !t[from].E("FROM")) return t;
            int join = t.FindIndex(from, x => x.E("JOIN"));
            if (join < 0) return t;
            int tipoJuncao = Anterior(t, join - 1);
            int fimTabela = (t[tipoJuncao].E("INNER") || t[tipoJuncao].E("LEFT")) ? tipoJuncao : join;
            int on = t.FindIndex(join, x => x.E("ON"));
            int where = t.FindIndex(on, x => x.E("WHERE"));
            string tabela = Texto(t.GetRange(from + 1, fimTabela - from - 1));
            string outra = Texto(t.GetRange(join + 1, on - join - 1));
            string condicao = Texto(t.GetRange(on + 1, (where < 0 ? t.Count : where) - on - 1));
            string filtro = where < 0 ? "" : " AND (" + Texto(t.GetRange(where + 1, t.Count - where - 1)) + ")";
            return Tokens("DELETE FROM " + tabela + " WHERE EXISTS (SELECT 1 FROM " + outra + " WHERE " + condicao + filtro + ")");
        }

        /// <summary>MERGE … USING (VALUES(a, b)) AS O (c1, c2) as a derived table of one row.</summary>
        private static List<Token> TraduzirMergeValues(List<Token> t)
        {
            int merge = Proximo(t, 0);
            if (merge < 0 || !t[merge].E("MERGE")) return t;
            int using_ = t.FindIndex(x => x.E("USING"));
            int abre = Proximo(t, using_ + 1);
            int values = Proximo(t, abre + 1);
            if (!t[abre].E("(") || !t[values].E("VALUES")) return t;
            int fecha = Fechar(t, abre);
            int abreValores = Proximo(t, values + 1);
            var valores = Argumentos(t, abreValores, Fechar(t, abreValores));
            int as_ = Proximo(t, fecha + 1);
            int alias = t[as_].E("AS") ? Proximo(t, as_ + 1) : as_;
            int abreColunas = Proximo(t, alias + 1);
            var colunas = Argumentos(t, abreColunas, Fechar(t, abreColunas));
            var select = new StringBuilder("(SELECT ");
            for (int c = 0; c < colunas.Count; c++)
                select.Append((c > 0 ? ", " : "") + Texto(valores[c]).Trim() + " AS " + Texto(colunas[c]).Trim());
            select.Append(" FROM RDB$DATABASE) " + t[alias].Texto);
            var novo = t.GetRange(0, abre);
            novo.AddRange(Tokens(select.ToString()));
            novo.AddRange(t.GetRange(Fechar(t, abreColunas) + 1, t.Count - Fechar(t, abreColunas) - 1));
            // Firebird takes the target alias without AS.
            int asAlvo = novo.FindIndex(x => x.E("AS"));
            if (asAlvo >= 0 && asAlvo < novo.FindIndex(x => x.E("USING")))
                novo.RemoveAt(asAlvo);
            return novo;
        }

        /// <summary>
        /// CREATE TABLE and ALTER TABLE … ADD (columns, several at once, or a constraint) as
        /// Firebird writes them: T-SQL types, Identity(1,1) as an identity column, Collate as the
        /// database's WIN_PTBR after NOT NULL, NULL left out, PRIMARY KEY without Clustered.
        /// </summary>
        public static List<Token> TraduzirDdl(List<Token> comando)
        {
            var t = comando.Where(x => !x.Vazio).ToList();
            RemoverDicas(t);
            string tabela = t[2].Texto;
            if (t[0].E("CREATE"))
            {
                int abre = t.FindIndex(x => x.E("("));
                var colunas = Argumentos(t, abre, Fechar(t, abre)).Select(DefinicaoColuna);
                return Tokens("CREATE TABLE " + tabela + " (" + string.Join(", ", colunas) + ")");
            }
            int add = t.FindIndex(x => x.E("ADD"));
            if (t[add + 1].E("CONSTRAINT"))
                return Tokens("ALTER TABLE " + tabela + " ADD " + string.Join(" ", t.Skip(add + 1).Where(x => !x.E("CLUSTERED") && !x.E("NONCLUSTERED"))));
            return Tokens("ALTER TABLE " + tabela + " " + string.Join(", ", Itens(t.Skip(add + 1)).Select(c => "ADD " + DefinicaoColuna(c))));
        }

        private static string DefinicaoColuna(List<Token> coluna)
        {
            var c = coluna.Where(x => !x.Vazio).ToList();
            string tipo = TipoFirebird(c, 1, out int i) ?? throw new NotSupportedException("Tipo não suportado: " + c[1].Texto);
            string identidade = "", padrao = "", nulo = "", collate = "";
            // Only IDENTITY, COLLATE, NOT NULL, NULL and DEFAULT are accepted after the type. An
            // inline PRIMARY KEY, UNIQUE, CHECK or REFERENCES clause throws here, though SQL
            // Server accepts them.
            while (i < c.Count)
            {
                if (c[i].E("IDENTITY"))
                {
                    identidade = " GENERATED BY DEFAULT AS IDENTITY";
                    i = i + 1 < c.Count && c[i + 1].E("(") ? Fechar(c, i + 1) + 1 : i + 1;
                }
                else if (c[i].E("COLLATE")) { collate = " COLLATE WIN_PTBR"; i += 2; }
                else if (c[i].E("NOT")) { nulo = " NOT NULL"; i += 2; }
                else if (c[i].E("NULL")) i++;
                else if (c[i].E("DEFAULT")) { padrao = " DEFAULT " + c[i + 1]; i += 2; }
                else throw new NotSupportedException("Definição de coluna não suportada: " + Texto(coluna).Trim());
            }
            return c[0].Texto + " " + tipo + identidade + padrao + nulo + collate;
        }

        /// <summary>
        /// OBJECT_ID('[dbo.]name') in a condition: the name when a constraint or table has it, else
        /// NULL.
        /// </summary>
        public static List<Token> TraduzirObjectId(List<Token> t)
        {
            var novo = t.ToList();
            for (int i = novo.Count - 1; i >= 0; i--)
            {
                int abre = Proximo(novo, i + 1);
                if (!novo[i].E("OBJECT_ID") || abre < 0 || !novo[abre].E("(")) continue;
                int fecha = Fechar(novo, abre);
                string nome = Argumentos(novo, abre, fecha)[0].First(a => !a.Vazio).Texto.Split('.').Last().ToUpperInvariant();
                novo.RemoveRange(i, fecha - i + 1);
                novo.InsertRange(i, Tokens("(SELECT MIN(TRIM(O.N)) FROM (SELECT RDB$CONSTRAINT_NAME N FROM RDB$RELATION_CONSTRAINTS " +
                    "UNION ALL SELECT RDB$RELATION_NAME FROM RDB$RELATIONS) O WHERE O.N = " + new Token(TipoToken.Texto, nome) + ")"));
            }
            return novo;
        }

        /// <summary>A top-level SELECT without FROM reads from RDB$DATABASE.</summary>
        private static void AcrescentarFrom(List<Token> t)
        {
            int sel = Proximo(t, 0);
            if (sel < 0 || !t[sel].E("SELECT")) return;
            int nivel = 0;
            for (int i = sel; i < t.Count; i++)
            {
                if (t[i].E("(")) nivel++;
                if (t[i].E(")")) nivel--;
                if (nivel == 0 && t[i].E("FROM")) return;
            }
            t.AddRange(Tokens(" FROM RDB$DATABASE"));
        }

        #endregion
    }
}
