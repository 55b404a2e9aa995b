// STAND-IN (see Program.cs): TDS data types: the result columns written with SQL Server types
// that match what the code reads, and the typed parameters of RPC requests read back.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Little-endian writer of TDS tokens.</summary>
    public class Escritor
    {
        private readonly MemoryStream dados = new MemoryStream();

        public byte[] Dados
        {
            get { return dados.ToArray(); }
        }

        public Escritor Byte(int valor)
        {
            dados.WriteByte((byte)valor);
            return this;
        }

        public Escritor Bytes(params byte[] valores)
        {
            dados.Write(valores, 0, valores.Length);
            return this;
        }

        public Escritor UShort(int valor) { return Bytes(BitConverter.GetBytes((ushort)valor)); }
        public Escritor Int(int valor) { return Bytes(BitConverter.GetBytes(valor)); }
        public Escritor UInt(uint valor) { return Bytes(BitConverter.GetBytes(valor)); }
        public Escritor Long(long valor) { return Bytes(BitConverter.GetBytes(valor)); }

        public Escritor BVarChar(string texto)
        {
            return Byte(texto.Length).Bytes(Encoding.Unicode.GetBytes(texto));
        }

        public Escritor USVarChar(string texto)
        {
            return UShort(texto.Length).Bytes(Encoding.Unicode.GetBytes(texto));
        }
    }

    public static class EscritorTds
    {
        private const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, DateTimeN = 0x6F, NVarChar = 0xE7, VarBinary = 0xA5;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        private static bool Longo(Coluna c)
        {
            return c.Tamanho <= 0 || c.Tamanho > 4000;
        }

        public static void TipoColuna(Escritor e, Coluna c)
        {
            var t = c.Tipo;
            // Decimal columns always declare length 17 and precision 38, and both double and float
            // columns are declared as 8-byte FLTN. SQL Server instead describes a column by its
            // declared precision and sends a real column with length 4.
            if (t == typeof(int)) e.Byte(IntN).Byte(4);
            else if (t == typeof(short)) e.Byte(IntN).Byte(2);
            else if (t == typeof(long)) e.Byte(IntN).Byte(8);
            else if (t == typeof(bool)) e.Byte(BitN).Byte(1);
            else if (t == typeof(decimal)) e.Byte(DecimalN).Byte(17).Byte(38).Byte(c.Escala);
            else if (t == typeof(double) || t == typeof(float)) e.Byte(FltN).Byte(8);
            else if (t == typeof(DateTime)) e.Byte(DateTimeN).Byte(8);
            else if (t == typeof(byte[])) e.Byte(VarBinary).UShort(0xFFFF);
            else if (t == typeof(string) && !Longo(c)) e.Byte(NVarChar).UShort(Math.Max(c.Tamanho, 1) * 2).Bytes(Collation);
            else e.Byte(NVarChar).UShort(0xFFFF).Bytes(Collation);
        }

        public static void ValorColuna(Escritor e, Coluna c, object valor)
        {
            var t = c.Tipo;
            bool nulo = valor == null || valor is DBNull;
            if (t == typeof(int)) { if (nulo) e.Byte(0); else e.Byte(4).Int(Convert.ToInt32(valor)); }
            else if (t == typeof(short)) { if (nulo) e.Byte(0); else e.Byte(2).Bytes(BitConverter.GetBytes(Convert.ToInt16(valor))); }
            else if (t == typeof(long)) { if (nulo) e.Byte(0); else e.Byte(8).Long(Convert.ToInt64(valor)); }
            else if (t == typeof(bool)) { if (nulo) e.Byte(0); else e.Byte(1).Byte(Convert.ToBoolean(valor) ? 1 : 0); }
            else if (t == typeof(decimal)) { if (nulo) e.Byte(0); else Decimal(e, Convert.ToDecimal(valor), c.Escala); }
            else if (t == typeof(double) || t == typeof(float)) { if (nulo) e.Byte(0); else e.Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(valor))); }
            else if (t == typeof(DateTime)) { if (nulo) e.Byte(0); else DataHora(e, (DateTime)valor); }
            else if (t == typeof(byte[])) Plp(e, nulo ? null : (byte[])valor);
            else
            {
                byte[] texto = nulo ? null : Encoding.Unicode.GetBytes(Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture));
                if (t == typeof(string) && !Longo(c))
                {
                    if (texto == null) e.UShort(0xFFFF);
                    else e.UShort(texto.Length).Bytes(texto);
                }
                else
                    Plp(e, texto);
            }
        }

        private static void Decimal(Escritor e, decimal valor, int escala)
        {
            decimal inteiro = Math.Round(valor * (decimal)Math.Pow(10, escala), 0, MidpointRounding.AwayFromZero);
            int[] bits = decimal.GetBits(inteiro);
            e.Byte(17).Byte(inteiro < 0 ? 0 : 1).Int(bits[0]).Int(bits[1]).Int(bits[2]).Int(0);
        }

        private static void DataHora(Escritor e, DateTime valor)
        {
            int dias = (valor.Date - Base1900).Days;
            uint fracoes = (uint)Math.Round(valor.TimeOfDay.TotalMilliseconds * 300 / 1000);
            e.Byte(8).Int(dias).UInt(fracoes);
        }

        private static void Plp(Escritor e, byte[] dados)
        {
            if (dados == null)
            {
                e.Long(-1);
                return;
            }
            e.Long(dados.Length);
            if (dados.Length > 0)
                e.Int(dados.Length).Bytes(dados);
            e.Int(0);
        }
    }

    public static class LeitorTds
    {
        private static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        /// <summary>Reads the TYPE_INFO and the value of an RPC parameter.</summary>
        public static Valor LerValor(byte[] m, ref int pos)
        {
            byte tipo = m[pos++];
            switch (tipo)
            {
                case 0x30: return new Valor("SMALLINT", (short)m[pos++]);
                case 0x34: { var v = BitConverter.ToInt16(m, pos); pos += 2; return new Valor("SMALLINT", v); }
                case 0x38: { var v = BitConverter.ToInt32(m, pos); pos += 4; return new Valor("INTEGER", v); }
                case 0x7F: { var v = BitConverter.ToInt64(m, pos); pos += 8; return new Valor("BIGINT", v); }
                case 0x32: return new Valor("SMALLINT", (short)m[pos++]);
                case 0x3E: { var v = BitConverter.ToDouble(m, pos); pos += 8; return new Valor("DOUBLE PRECISION", v); }
                case 0x26:
                {
                    pos++;
                    int n = m[pos++];
                    object v = DBNull.Value;
                    if (n == 1) v = (short)m[pos];
                    else if (n == 2) v = BitConverter.ToInt16(m, pos);
                    else if (n == 4) v = BitConverter.ToInt32(m, pos);
                    else if (n == 8) v = BitConverter.ToInt64(m, pos);
                    pos += n;
                    return new Valor(n == 8 ? "BIGINT" : n == 4 || n == 0 ? "INTEGER" : "SMALLINT", v);
                }
                case 0x68:
                {
                    pos++;
                    int n = m[pos++];
                    // A bit parameter comes back as a SMALLINT 0 or 1. SQL Server keeps it as bit.
                    object v = n == 0 ? (object)DBNull.Value : (short)m[pos];
                    pos += n;
                    return new Valor("SMALLINT", v);
                }
                case 0x6D:
                {
                    pos++;
                    int n = m[pos++];
                    object v = n == 0 ? DBNull.Value : n == 4 ? (object)(double)BitConverter.ToSingle(m, pos) : BitConverter.ToDouble(m, pos);
                    pos += n;
                    return new Valor("DOUBLE PRECISION", v);
                }
                case 0x6A:
                case 0x6C:
                {
                    pos++;
                    int precisao = m[pos++], escala = m[pos++];
                    int n = m[pos++];
                    object v = DBNull.Value;
                    if (n > 0)
                    {
                        bool positivo = m[pos] == 1;
                        var magnitude = new int[4];
                        // At most three 4-byte words of the magnitude are read, into the 96 bits a
                        // .NET decimal holds. The precision byte is read and then dropped in
                        // favour of NUMERIC(18, scale). SQL Server keeps the full 16-byte
                        // magnitude and precisions up to 38.
                        for (int i = 0; i < (n - 1) / 4 && i < 3; i++)
                            magnitude[i] = BitConverter.ToInt32(m, pos + 1 + i * 4);
                        v = new decimal(magnitude[0], magnitude[1], magnitude[2], !positivo, (byte)escala);
                    }
                    pos += n;
                    return new Valor("NUMERIC(18," + escala + ")", v);
                }
                case 0x6F:
                {
                    pos++;
                    int n = m[pos++];
                    object v = DBNull.Value;
                    if (n == 8)
                        v = Base1900.AddDays(BitConverter.ToInt32(m, pos)).AddTicks((long)Math.Round(BitConverter.ToUInt32(m, pos + 4) * 10000000.0 / 300));
                    else if (n == 4)
                        v = Base1900.AddDays(BitConverter.ToUInt16(m, pos)).AddMinutes(BitConverter.ToUInt16(m, pos + 2));
                    pos += n;
                    return new Valor("TIMESTAMP", v);
                }
                case 0x28:
                {
                    int n = m[pos++];
                    object v = n == 0 ? (object)DBNull.Value : new DateTime(1, 1, 1).AddDays(m[pos] | (m[pos + 1] << 8) | (m[pos + 2] << 16));
                    pos += n;
                    return new Valor("DATE", v);
                }
                case 0x2A:
                {
                    int escala = m[pos++];
                    int n = m[pos++];
                    object v = DBNull.Value;
                    if (n > 0)
                    {
                        int bytesHora = n - 3;
                        long hora = 0;
                        for (int i = bytesHora - 1; i >= 0; i--) hora = (hora << 8) | m[pos + i];
                        int dias = m[pos + bytesHora] | (m[pos + bytesHora + 1] << 8) | (m[pos + bytesHora + 2] << 16);
                        v = new DateTime(1, 1, 1).AddDays(dias).AddTicks(hora * (long)Math.Pow(10, 7 - escala));
                    }
                    pos += n;
                    return new Valor("TIMESTAMP", v);
                }
                case 0x24:
                {
                    pos++;
                    int n = m[pos++];
                    // A uniqueidentifier becomes its text form typed VARCHAR(38), where SQL Server
                    // keeps the GUID type.
                    object v = n == 0 ? DBNull.Value : (object)new Guid(new ArraySegment<byte>(m, pos, 16).ToArray()).ToString();
                    pos += n;
                    return new Valor("VARCHAR(38)", v);
                }
                case 0xE7:
                case 0xEF:
                case 0xA7:
                case 0xAF:
                {
                    int maximo = BitConverter.ToUInt16(m, pos);
                    pos += 2 + 5;
                    bool unicode = tipo == 0xE7 || tipo == 0xEF;
                    byte[] bytes = maximo == 0xFFFF ? LerPlp(m, ref pos) : LerCurto(m, ref pos);
                    // Non-Unicode text is always decoded with code page 1252, whatever the five
                    // skipped collation bytes say. SQL Server decodes it with the collation's own
                    // code page.
                    object v = bytes == null ? DBNull.Value : (object)(unicode ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes));
                    string tipoFb = maximo == 0xFFFF ? "BLOB SUB_TYPE TEXT" : "VARCHAR(" + Math.Max(unicode ? maximo / 2 : maximo, 1) + ")";
                    return new Valor(tipoFb, v);
                }
                case 0x63:
                case 0x23:
                case 0x22:
                {
                    pos += 4 + (tipo == 0x22 ? 0 : 5);
                    int n = BitConverter.ToInt32(m, pos);
                    pos += 4;
                    if (n == -1) return new Valor(tipo == 0x22 ? "BLOB SUB_TYPE 0" : "BLOB SUB_TYPE TEXT", DBNull.Value);
                    var bytes = new ArraySegment<byte>(m, pos, n).ToArray();
                    pos += n;
                    if (tipo == 0x22) return new Valor("BLOB SUB_TYPE 0", bytes);
                    return new Valor("BLOB SUB_TYPE TEXT", tipo == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes));
                }
                case 0xA5:
                case 0xAD:
                {
                    int maximo = BitConverter.ToUInt16(m, pos);
                    pos += 2;
                    byte[] bytes = maximo == 0xFFFF ? LerPlp(m, ref pos) : LerCurto(m, ref pos);
                    return new Valor("BLOB SUB_TYPE 0", bytes == null ? DBNull.Value : (object)bytes);
                }
            }
            // Any TYPE_INFO not listed above throws here, such as money, smallmoney, time or
            // datetimeoffset, all of which SQL Server accepts as RPC parameters.
            throw new NotSupportedException("Tipo de parâmetro TDS não suportado: 0x" + tipo.ToString("X2"));
        }

        private static byte[] LerCurto(byte[] m, ref int pos)
        {
            int n = BitConverter.ToUInt16(m, pos);
            pos += 2;
            if (n == 0xFFFF) return null;
            var bytes = new ArraySegment<byte>(m, pos, n).ToArray();
            pos += n;
            return bytes;
        }

        private static byte[] LerPlp(byte[] m, ref int pos)
        {
            ulong total = BitConverter.ToUInt64(m, pos);
            pos += 8;
            if (total == ulong.MaxValue) return null;
            var dados = new MemoryStream();
            while (true)
            {
                int n = BitConverter.ToInt32(m, pos);
                pos += 4;
                if (n == 0) break;
                dados.Write(m, pos, n);
                pos += n;
            }
            return dados.ToArray();
        }
    }
}
