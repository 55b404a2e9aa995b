/*
 * One image row pairing IdTray and CodProduto with an image URL and a free-text Resultado.
 */
namespace TrayIntegracao.Modelo
{
    public class ImagemCSV
    {
        #region PROPRIEDADES

        public int IdTray { get; set; }
        public int CodProduto { get; set; }
        public string UrlImagem { get; set; }
        public string Resultado { get; set; }

        #endregion
    }
}
