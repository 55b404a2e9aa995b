/*
 * One integration log row: an int id, a platform code, a timestamp, a table name, a typed
 * operation, free-text notes and the key of the affected record as a string.
 */
using System;

namespace TrayIntegracao.Modelo
{
    public class LogIntegracao
    {
        #region PROPRIEDADES

        public int IdLog { get; set; }
        public short CodPlataforma { get; set; }
        public DateTime DataLog { get; set; }
        public string Tabela { get; set; }
        public EnumTipoOperacao Operacao { get; set; }
        public string Observacoes { get; set; }
        public string Chave { get; set; }

        #endregion
    }
}
