// STAND-IN (see Program.cs): one client connection speaking TDS 7.4 as SqlClient sends it:
// PRELOGIN (no encryption), LOGIN7, SQL batches, RPC (sp_executesql and procedures),
// transaction manager requests and attention. Each login opens a Firebird connection to the
// database of its Initial Catalog with its user and password.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves one client connection: it reads TDS messages, answers prelogin and login, runs
    /// batches and RPC calls on the Firebird connection opened at login, and handles transaction
    /// requests. A transaction begun by a request is shared by later batches until commit, rollback
    /// or reset.
    /// </summary>
    public class SessaoTds
    {
        private const byte PacoteLote = 0x01, PacoteRpc = 0x03, PacoteResposta = 0x04, PacoteAtencao = 0x06,
            PacoteTransacao = 0x0E, PacoteLogin = 0x10, PacotePrelogin = 0x12;
        private const byte TokenColMetadata = 0x81, TokenErro = 0xAA, TokenInfo = 0xAB, TokenLoginAck = 0xAD,
            TokenRow = 0xD1, TokenEnvChange = 0xE3, TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF,
            TokenReturnStatus = 0x79;
        private const ushort DoneMais = 0x01, DoneErro = 0x02, DoneEmTransacao = 0x04, DoneContagem = 0x10, DoneAtencao = 0x20;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient cliente;
        private readonly NetworkStream rede;
        private readonly string servidorFirebird;
        private FbConnection conexao;
        private FbTransaction transacao;
        private long descritorTransacao;
        private int tamanhoPacote = 4096;
        private string banco;

        public SessaoTds(TcpClient cliente, string servidorFirebird)
        {
            this.cliente = cliente;
            this.servidorFirebird = servidorFirebird;
            rede = cliente.GetStream();
        }

        public void Atender()
        {
            try
            {
                while (true)
                {
                    var mensagem = LerMensagem(out byte tipo, out byte status);
                    if (mensagem == null) break;
                    if ((status & 0x18) != 0)
                        Reiniciar();
                    try
                    {
                    switch (tipo)
                    {
                        case PacotePrelogin: ResponderPrelogin(); break;
                        case PacoteLogin: if (!Entrar(mensagem)) return; break;
                        case PacoteLote: ExecutarLote(Encoding.Unicode.GetString(mensagem, TamanhoCabecalhos(mensagem), mensagem.Length - TamanhoCabecalhos(mensagem)), new Dictionary<string, Valor>(), false); break;
                        case PacoteRpc: ExecutarRpc(mensagem); break;
                        case PacoteTransacao: GerirTransacao(mensagem); break;
                        // Only acknowledges the attention and cancels nothing, because each
                        // request has already run to completion before the next message is read.
                        case PacoteAtencao: Enviar(Done(TokenDone, DoneAtencao, 0, 0)); break;
                        default: Enviar(Erro(50000, 16, "Pacote TDS não suportado: " + tipo), Done(TokenDone, DoneErro, 0, 0)); break;
                    }
                    }
                    catch (Exception ex) when (!(ex is IOException))
                    {
                        Enviar(Erro(50000, 16, ex.Message), Done(TokenDone, DoneErro, 0, 0));
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                transacao?.Rollback();
                conexao?.Dispose();
                cliente.Close();
            }
        }

        #region Packets

        private byte[] LerMensagem(out byte tipo, out byte status)
        {
            var dados = new MemoryStream();
            tipo = 0;
            status = 0;
            bool primeiro = true;
            while (true)
            {
                var cabecalho = LerExato(8);
                if (cabecalho == null) return null;
                if (primeiro) status = cabecalho[1];
                tipo = cabecalho[0];
                primeiro = false;
                int tamanho = (cabecalho[2] << 8) | cabecalho[3];
                var corpo = LerExato(tamanho - 8);
                if (corpo == null) return null;
                dados.Write(corpo, 0, corpo.Length);
                if ((cabecalho[1] & 0x01) != 0) break;
            }
            return dados.ToArray();
        }

        private byte[] LerExato(int n)
        {
            var buffer = new byte[n];
            int lidos = 0;
            while (lidos < n)
            {
                int r = rede.Read(buffer, lidos, n - lidos);
                if (r == 0) return null;
                lidos += r;
            }
            return buffer;
        }

        private void Enviar(params byte[][] partes)
        {
            var dados = partes.SelectMany(p => p).ToArray();
            int carga = tamanhoPacote - 8;
            int pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(carga, dados.Length - pos);
                var pacote = new byte[n + 8];
                pacote[0] = PacoteResposta;
                pacote[1] = (byte)(pos + n >= dados.Length ? 0x01 : 0x00);
                pacote[2] = (byte)((n + 8) >> 8);
                pacote[3] = (byte)(n + 8);
                pacote[6] = id++;
                Buffer.BlockCopy(dados, pos, pacote, 8, n);
                rede.Write(pacote, 0, pacote.Length);
                pos += n;
            } while (pos < dados.Length);
        }

        private static int TamanhoCabecalhos(byte[] mensagem)
        {
            return mensagem.Length >= 4 ? BitConverter.ToInt32(mensagem, 0) : 0;
        }

        #endregion

        #region Login

        private void ResponderPrelogin()
        {
            // Always answers that encryption is not supported and MARS is off, whatever the client
            // asked for, so the session stays unencrypted where SQL Server could negotiate TLS.
            var opcoes = new List<Tuple<byte, byte[]>>
            {
                Tuple.Create((byte)0x00, new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }),
                Tuple.Create((byte)0x01, new byte[] { 0x02 }),
                Tuple.Create((byte)0x02, new byte[] { 0x00 }),
                Tuple.Create((byte)0x04, new byte[] { 0x00 })
            };
            var saida = new MemoryStream();
            int deslocamento = opcoes.Count * 5 + 1;
            foreach (var opcao in opcoes)
            {
                saida.WriteByte(opcao.Item1);
                saida.WriteByte((byte)(deslocamento >> 8));
                saida.WriteByte((byte)deslocamento);
                saida.WriteByte(0);
                saida.WriteByte((byte)opcao.Item2.Length);
                deslocamento += opcao.Item2.Length;
            }
            saida.WriteByte(0xFF);
            foreach (var opcao in opcoes)
                saida.Write(opcao.Item2, 0, opcao.Item2.Length);
            Enviar(saida.ToArray());
        }

        private bool Entrar(byte[] login)
        {
            string Campo(int posicao, bool senha = false)
            {
                int inicio = BitConverter.ToUInt16(login, posicao);
                int tamanho = BitConverter.ToUInt16(login, posicao + 2) * 2;
                var bytes = new byte[tamanho];
                Buffer.BlockCopy(login, inicio, bytes, 0, tamanho);
                if (senha)
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        byte b = (byte)(bytes[i] ^ 0xA5);
                        bytes[i] = (byte)((b << 4) | (b >> 4));
                    }
                return Encoding.Unicode.GetString(bytes);
            }

            int pacoteDesejado = BitConverter.ToInt32(login, 8);
            string usuario = Campo(40), senhaTexto = Campo(44, true);
            banco = Campo(68);
            // The user and password are checked by Firebird when the connection opens, not against
            // SQL Server logins, and Initial Catalog names the Firebird database.
            var construtor = new FbConnectionStringBuilder
            {
                DataSource = servidorFirebird,
                Database = banco,
                UserID = usuario,
                Password = senhaTexto,
                Charset = "UTF8"
            };
            try
            {
                conexao = new FbConnection(construtor.ToString());
                conexao.Open();
            }
            catch (Exception ex)
            {
                conexao = null;
                Enviar(Erro(18456, 14, "Login failed for user '" + usuario + "'. " + ex.Message), Done(TokenDone, DoneErro, 0, 0));
                return false;
            }

            if (pacoteDesejado >= 512 && pacoteDesejado <= 32767)
                tamanhoPacote = pacoteDesejado;
            var ack = new Escritor();
            ack.Byte(0x01).Bytes(0x74, 0x00, 0x00, 0x04).BVarChar("Microsoft SQL Server").Bytes(15, 0, 0x07, 0xD0);
            Enviar(
                EnvChange(1, banco, "master"),
                EnvChangeBytes(7, Collation, new byte[0]),
                EnvChange(2, "us_english", ""),
                Token(TokenLoginAck, ack.Dados),
                EnvChange(4, tamanhoPacote.ToString(CultureInfo.InvariantCulture), "4096"),
                Done(TokenDone, 0, 0, 0));
            return true;
        }

        /// <summary>
        /// A reset only rolls back the open transaction; SQL Server's reset also clears session
        /// state such as temporary tables and SET options.
        /// </summary>
        private void Reiniciar()
        {
            if (transacao != null)
            {
                transacao.Rollback();
                transacao = null;
            }
        }

        #endregion

        #region Requests

        private void ExecutarRpc(byte[] m)
        {
            int pos = TamanhoCabecalhos(m);
            ushort tamanhoNome = BitConverter.ToUInt16(m, pos);
            pos += 2;
            string procedimento;
            if (tamanhoNome == 0xFFFF)
            {
                ushort id = BitConverter.ToUInt16(m, pos);
                pos += 2;
                procedimento = id == 10 ? "sp_executesql" : "#" + id;
            }
            else
            {
                procedimento = Encoding.Unicode.GetString(m, pos, tamanhoNome * 2);
                pos += tamanhoNome * 2;
            }
            pos += 2;

            var parametros = new List<Tuple<string, Valor>>();
            while (pos < m.Length && m[pos] != 0xFF && m[pos] != 0xFE)
            {
                int tamanho = m[pos++];
                string nome = Encoding.Unicode.GetString(m, pos, tamanho * 2);
                pos += tamanho * 2;
                pos++;
                parametros.Add(Tuple.Create(nome, LeitorTds.LerValor(m, ref pos)));
            }

            if (procedimento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = (string)parametros[0].Item2.Dado;
                var valores = new Dictionary<string, Valor>(StringComparer.OrdinalIgnoreCase);
                if (parametros.Count > 1)
                {
                    var nomes = DeclaracaoParametros((string)parametros[1].Item2.Dado);
                    for (int i = 2; i < parametros.Count; i++)
                    {
                        string nome = string.IsNullOrEmpty(parametros[i].Item1) ? nomes[i - 2] : parametros[i].Item1;
                        valores[nome] = parametros[i].Item2;
                    }
                }
                ExecutarLote(sql, valores, true);
            }
            else if (procedimento.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase))
            {
                Reiniciar();
                Enviar(Done(TokenDoneProc, 0, 0, 0));
            }
            else
            {
                var valores = new Dictionary<string, Valor>(StringComparer.OrdinalIgnoreCase);
                var chamada = new StringBuilder("exec " + procedimento + " ");
                for (int i = 0; i < parametros.Count; i++)
                {
                    string nome = string.IsNullOrEmpty(parametros[i].Item1) ? "@p" + i : parametros[i].Item1;
                    valores[nome] = parametros[i].Item2;
                    chamada.Append((i > 0 ? ", " : "") + nome);
                }
                ExecutarLote(chamada.ToString(), valores, true);
            }
        }

        private static List<string> DeclaracaoParametros(string declaracao)
        {
            var nomes = new List<string>();
            foreach (var parte in TradutorTsql.Tokenizar(declaracao).Where(t => t.Tipo == TipoToken.Variavel))
                nomes.Add(parte.Texto);
            return nomes;
        }

        private void ExecutarLote(string sql, Dictionary<string, Valor> valores, bool rpc)
        {
            // Outside an explicit transaction the whole batch runs in one Firebird transaction and
            // any error rolls all of it back, whereas SQL Server in autocommit mode commits each
            // statement on its own.
            bool propria = transacao == null;
            var atual = transacao ?? conexao.BeginTransaction();
            var saida = new List<byte[]>();
            try
            {
                var resultados = new ExecutorLote(conexao, atual, valores).Executar(sql);
                if (propria) atual.Commit();
                ushort emTransacao = propria ? (ushort)0 : DoneEmTransacao;
                for (int i = 0; i < resultados.Count; i++)
                {
                    var r = resultados[i];
                    if (r.Colunas != null)
                    {
                        saida.Add(Metadados(r.Colunas));
                        foreach (var linha in r.Linhas)
                            saida.Add(Linha(r.Colunas, linha));
                    }
                    ushort mais = (ushort)(i < resultados.Count - 1 || rpc ? DoneMais : 0);
                    saida.Add(Done(rpc ? TokenDoneInProc : TokenDone, (ushort)(mais | DoneContagem | emTransacao), r.Comando, r.Afetadas));
                }
                if (rpc)
                {
                    // The return status is always 0 and no output parameter values are sent,
                    // unlike SQL Server, which returns the procedure's own return value and output
                    // parameters.
                    saida.Add(new Escritor().Byte(TokenReturnStatus).Int(0).Dados);
                    saida.Add(Done(TokenDoneProc, emTransacao, 0, 0));
                }
                else if (resultados.Count == 0)
                    saida.Add(Done(TokenDone, emTransacao, 0, 0));
            }
            catch (Exception ex)
            {
                if (propria) atual.Rollback();
                saida.Clear();
                // Error numbers are 50000 plus the Firebird error code, not SQL Server's own
                // numbers, so a client that checks for a specific SQL Server error number will not
                // find it.
                int numero = ex is FbException fb ? 50000 + Math.Abs(fb.ErrorCode % 10000) : 50000;
                saida.Add(Erro(numero, 16, ex.Message));
                saida.Add(Done(rpc ? TokenDoneProc : TokenDone, DoneErro, 0, 0));
            }
            Enviar(saida.ToArray());
        }

        private void GerirTransacao(byte[] m)
        {
            int pos = TamanhoCabecalhos(m);
            ushort tipo = BitConverter.ToUInt16(m, pos);
            try
            {
                // Only begin, commit and rollback requests are handled, the requested isolation
                // level is ignored, and the descriptor is a counter kept per session.
                switch (tipo)
                {
                    case 5:
                        transacao = conexao.BeginTransaction();
                        descritorTransacao++;
                        Enviar(EnvChangeBytes(8, BitConverter.GetBytes(descritorTransacao), new byte[0]), Done(TokenDone, 0, 0, 0));
                        return;
                    case 7:
                    case 8:
                        if (tipo == 7) transacao?.Commit(); else transacao?.Rollback();
                        transacao = null;
                        Enviar(EnvChangeBytes((byte)(tipo == 7 ? 9 : 10), new byte[0], BitConverter.GetBytes(descritorTransacao)), Done(TokenDone, 0, 0, 0));
                        return;
                }
                Enviar(Erro(50000, 16, "Pedido de transação não suportado: " + tipo), Done(TokenDone, DoneErro, 0, 0));
            }
            catch (Exception ex)
            {
                transacao = null;
                Enviar(Erro(50000, 16, ex.Message), Done(TokenDone, DoneErro, 0, 0));
            }
        }

        #endregion

        #region Tokens

        private static byte[] Token(byte tipo, byte[] dados)
        {
            return new Escritor().Byte(tipo).UShort(dados.Length).Bytes(dados).Dados;
        }

        private static byte[] EnvChange(byte tipo, string novo, string antigo)
        {
            return Token(TokenEnvChange, new Escritor().Byte(tipo).BVarChar(novo).BVarChar(antigo).Dados);
        }

        private static byte[] EnvChangeBytes(byte tipo, byte[] novo, byte[] antigo)
        {
            return Token(TokenEnvChange, new Escritor().Byte(tipo).Byte(novo.Length).Bytes(novo).Byte(antigo.Length).Bytes(antigo).Dados);
        }

        private static byte[] Done(byte tipo, ushort status, ushort comando, long linhas)
        {
            return new Escritor().Byte(tipo).UShort(status).UShort(comando).Long(linhas).Dados;
        }

        private static byte[] Erro(int numero, byte classe, string mensagem)
        {
            var e = new Escritor().Int(numero).Byte(1).Byte(classe).USVarChar(mensagem).BVarChar("TrayIntegracaoSqlServer").BVarChar("").Int(1);
            return Token(TokenErro, e.Dados);
        }

        private static byte[] Metadados(List<Coluna> colunas)
        {
            var e = new Escritor().Byte(TokenColMetadata).UShort(colunas.Count);
            foreach (var c in colunas)
            {
                // Every column is flagged nullable, whatever the Firebird column definition says.
                e.Int(0).UShort(0x0001 | 0x0008);
                EscritorTds.TipoColuna(e, c);
                e.BVarChar(c.Nome);
            }
            return e.Dados;
        }

        private static byte[] Linha(List<Coluna> colunas, object[] valores)
        {
            var e = new Escritor().Byte(TokenRow);
            for (int i = 0; i < colunas.Count; i++)
                EscritorTds.ValorColuna(e, colunas[i], valores[i]);
            return e.Dados;
        }

        #endregion
    }
}
