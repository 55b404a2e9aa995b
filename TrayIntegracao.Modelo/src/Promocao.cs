/*
 * Declares a promotion header with a name, an int site id and start and end dates. It also
 * declares ItemPromocao, a per-product promotional price row with its list and DataValidade; both
 * build on EntidadeBase.
 */
using System;

namespace TrayIntegracao.Modelo
{
    public class Promocao : EntidadeBase
    {
        #region PROPRIEDADES

        public int Codigo { get; set; }
        public string Nome { get; set; }
        public int IdSite { get; set; }
        public DateTime DataIni { get; set; }
        public DateTime DataFim { get; set; }
        public int StatusTransacao { get; set; }
        public string TransacaoEmpresas { get; set; }

        #endregion
    }

    public class ItemPromocao : EntidadeBase
    {
        #region PROPRIEDADES

        public int CodProduto  { get; set; }
        public string Descricao { get; set; }
        public int IdSite { get; set; }
        public decimal PrecoPromocao { get; set; }
        public int CodLista { get; set; }
        public int IdSiteLista { get; set; }
        /// <summary>
        /// Non-nullable, unlike Produto.DataValidadeProm, so an absent date reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataValidade { get; set; }

        #endregion
    }
}
