/*
 * Holds one municipality row: an int code of the same type as Cidades.CodIBGE, plus name and state
 * text.
 */
namespace TrayIntegracao.Modelo
{
    /// <summary>
    /// Entidade IBGECidade
    /// </summary>
    public class IBGECidade
    {
        #region PROPRIEDADES
        public int CodigoIBGE { get; set; }
        public string NomeMunicipio { get; set; }
        public string UFMunicipio { get; set; } 
        #endregion
    }
}
