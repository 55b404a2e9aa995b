/*
 * Plain data holder with no logic: each property is set and read elsewhere. Until set, a number is
 * 0, a bool false, a string or list null, and DataCriacao is DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo
{
    /// <summary>
    /// Variation of a listed product (ProdutosAnuncioGrade) as read by RepositorioVariacao and
    /// sent to the store as a variant. It succeeds VariacaoAntiga.
    /// </summary>
    public class Variacao
    {
        #region PROPRIEDADES

        public int CodProdutoPrinc { get; set; }
        public short CodAnuncio { get; set; }
        public short CodGrade { get; set; }
        public int CodProdutoMov { get; set; }
        /// <summary>
        /// Text, while the local codes above are numeric; both stay null until the variation is
        /// matched with the store.
        /// </summary>
        public string IdGradeSite { get; set; }
        public string IdProdutoSite { get; set; }
        public string Caracteristicas { get; set; }
        public string CodLote { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public decimal Altura { get; set; }
        public decimal Comprimento { get; set; }
        public decimal Largura { get; set; }
        public decimal ValorCustoFor { get; set; }
        public decimal ValorCustoMedio { get; set; }
        public decimal ValorUltimaCompra { get; set; }
        public decimal ValorUltimaCompraReal { get; set; }
        public int EstoqueMinimo { get; set; }
        public int QuantEstoque { get; set; }
        public decimal PrecoVenda { get; set; }
        public int QuantEstoqueTotal { get; set; }
        public int QuantTotalSimilar { get; set; }
        public string CodigoBarras { get; set; }
        public bool Atualizada { get; set; }
        public DateTime DataCriacao { get; set; }
        public bool EhKit { get; set; }
        public bool VendaBloqueada { get; set; }
        public decimal PrecoPromocao { get; set; }
        /// <summary>
        /// Nullable, unlike DataCriacao, so an unset promotion date is null rather than
        /// DateTime.MinValue; PrecoPromocao, a plain decimal, is 0 when not set.
        /// </summary>
        public DateTime? DataValidadePromocao { get; set; }
        public decimal EmbVenda { get; set; }
        /// <summary>
        /// Null until assigned rather than an empty list, so check it before iterating or adding.
        /// </summary>
        public List<Imagem> Imagens { get; set; }

        #endregion
    }
}
