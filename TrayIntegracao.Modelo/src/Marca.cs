/*
 * A brand record built on EntidadeBase, with string Codigo and IdSite and the TransacaoEmpresas
 * text.
 */
namespace TrayIntegracao.Modelo
{
    public class Marca : EntidadeBase
    {
        #region PROPRIEDADES

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string IdSite { get; set; }
        public string TransacaoEmpresas { get; set; }

        #endregion
    }
}
