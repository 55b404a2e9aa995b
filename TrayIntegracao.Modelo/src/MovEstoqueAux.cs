/*
 * One row of MovEstoque.EstoqueAux: a sequence number, a lot code, a location and a decimal
 * quantity.
 */
namespace TrayIntegracao.Modelo
{
    public class MovEstoqueAux
    {
        #region PROPRIEDADES

        public int Sequencia { get; set; }
        public string CodLote { get; set; }
        public string Localizacao { get; set; }
        public decimal QuantAtendida { get; set; }

        #endregion
    }
}
