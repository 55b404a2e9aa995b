/*
 * Holds one price-list entry for a product and company: a net cost plus five numbered pairs, where
 * MargemLucroN sits beside PrecoVendaN. The class derives none of these values, so keeping them
 * consistent is up to the code that fills them.
 */
namespace TrayIntegracao.Modelo
{
    public class ListaPreco
    {
        #region PROPRIEDADES

        public int CodProduto { get; set; }
        public int CodLista { get; set; }
        public int Empresa { get; set; }
        public bool FlagPrincipal { get; set; }
        public decimal ValorCustoLiquido { get; set; }
        public decimal MargemLucro1 { get; set; }
        public decimal MargemLucro2 { get; set; }
        public decimal MargemLucro3 { get; set; }
        public decimal MargemLucro4 { get; set; }
        public decimal MargemLucro5 { get; set; }
        public decimal PrecoVenda1 { get; set; }
        public decimal PrecoVenda2 { get; set; }
        public decimal PrecoVenda3 { get; set; }
        public decimal PrecoVenda4 { get; set; }
        public decimal PrecoVenda5 { get; set; }

        #endregion
    }
}
