/*
 * Holds a lot name with a decimal stock quantity and an int QtdLote count.
 */
namespace TrayIntegracao.Modelo
{
    public class Lote
    {
        #region PROPRIEDADES

        public string NomeLote { get; set; }
        public decimal QuantEstoque { get; set; }
        public int QtdLote { get; set; }

        #endregion
    }
}
