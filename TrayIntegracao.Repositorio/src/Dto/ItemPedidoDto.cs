/*
 * Holds one order item as plain settable properties with no logic: product and price-list codes,
 * units, quantity, the sale value and four cost values, a tax rate and flags, lot settings, and a
 * unit-conversion type and factor typed by enums from TrayIntegracao.Modelo.
 */
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio.Dto
{
	public class ItemPedidoDto
	{
		public int CodProduto { get; set; }
		public int CodListaPreco { get; set; }
		public string UnidVenda { get; set; }
		public decimal Quantidade { get; set; }
		public decimal ValorVenda { get; set; }
		public decimal ValorCustoFor { get; set; }
		public decimal ValorCustoMed { get; set; }
		public decimal ValorCustoUlt { get; set; }
		public decimal ValorCustoUltReal { get; set; }
		public decimal AliqIPI { get; set; }
		public bool IpiSobreVenda { get; set; }
		public bool EhKit { get; set; }
		public int TipoLote { get; set; }
		public bool FlagValidadeLote { get; set; }
		public string Unidade { get; set; }
		public EnumTipoConversao TipoConversao { get; set; }
		public decimal FatorConversao { get; set; }
		public EnumTipoVariacao TipoVariacao { get; set; }
		public decimal EmbVenda { get; set; }
	}

}
