/*
 * One product image entry, the element type of Produto.ListaImagens, numbered by Sequencia and
 * locating its file through Caminho.
 */
namespace TrayIntegracao.Modelo
{
    public class Imagem
    {
        #region PROPRIEDADES

        public int CodProduto { get; set; }
        public int Sequencia { get; set; }
        public string Caminho { get; set; }
        public int StatusTransacao { get; set; }
        public string TransacaoEmpresas { get; set; }

        #endregion
    }
}
