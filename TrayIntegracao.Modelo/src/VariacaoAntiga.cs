/*
 * Holds one variation record built on EntidadeBase, with a site grade id, RefVariacao,
 * NumSequencia and Aplicacao text alongside product-like data.
 */
namespace TrayIntegracao.Modelo
{
    public class VariacaoAntiga : EntidadeBase
    {
        #region PROPRIEDADES

        public string IdGradeSite { get; set; }
        public int Codigo { get; set; }
        public string IdSite { get; set; }
        /// <summary>
        /// PesoBruto through Volume, PrecoVenda, QuantidadeEstoque, EstoqueMinimo, CodigoBarras,
        /// CodSimilaridade, Atualizado and AjustePreco match Produto by name and type, while the
        /// cost is named CustoLiquido here but ValorCustoLiquido in Produto.
        /// </summary>
        public decimal PesoBruto { get; set; }
        public decimal Altura { get; set; }
        public decimal Comprimento { get; set; }
        public decimal Largura { get; set; }
        public decimal Volume { get; set; }
        public decimal PrecoVenda { get; set; }
        public decimal CustoLiquido { get; set; }
        public int QuantidadeEstoque { get; set; }
        public int EstoqueMinimo { get; set; }
        public string RefVariacao { get; set; }
        public int NumSequencia { get; set; }
        public string Aplicacao { get; set; }
        public string CodigoBarras { get; set; }
        public int CodSimilaridade { get; set; }
        public string TransacaoEmpresas { get; set; }
        public bool Atualizado { get; set; }
        public decimal AjustePreco { get; set; }

        #endregion
    }
}
