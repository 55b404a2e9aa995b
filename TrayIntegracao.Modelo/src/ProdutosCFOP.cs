/*
 * One NotaFiscalEletronica.ListaProdutos entry: a product code, a string site id and CFOP text.
 */
namespace TrayIntegracao.Modelo
{
    public class ProdutosCFOP
    {
        #region PROPRIEDADES

        public int CodProduto { get; set; }
        public string IdSite { get; set; }
        public string CFOP { get; set; }

        #endregion
    }
}
