/*
 * Holds one product under a CodSimilar code, with EhKit and EhComponente as independent flags, two
 * int stock counts QuantEstSimilar and QuantEstoque, and the site id and int status.
 */
namespace TrayIntegracao.Modelo
{
    public class NetTrayKitSimilar
    {
        #region PROPRIEDADES

        public int CodSimilar { get; set; }
        public bool EhKit { get; set; }
        public bool EhComponente { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int QuantEstSimilar { get; set; }
        public int QuantEstoque { get; set; }
        public string IdSite { get; set; }
        public int StatusAtivoSite { get; set; }

        #endregion
    }
}
