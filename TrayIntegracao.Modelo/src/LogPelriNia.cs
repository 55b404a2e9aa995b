/*
 * Records one timestamped product snapshot: CodProduto, CodAnuncio, a string IdTray, AliqIpi,
 * PrecoVenda, EmbVenda, stock as both int and decimal, and Disponivel and Sucesso held as text
 * rather than bool.
 */
using System;

namespace TrayIntegracao.Modelo
{
    public class LogPelriNia
    {
        #region PROPRIEDADES

        public int CodProduto { get; set; }

        public int CodAnuncio { get; set; }
        public string IdTray { get; set; }

        public decimal AliqIpi { get; set; }

        public decimal PrecoVenda { get; set; }

        public decimal EmbVenda { get; set; }

        public int QuantEstoque { get; set; }

        public decimal QuantEstoqueReal { get; set; }

        public DateTime DataHora { get; set; }

        public string Disponivel { get; set; }

        public string Sucesso { get; set; }

        #endregion
    }
}
