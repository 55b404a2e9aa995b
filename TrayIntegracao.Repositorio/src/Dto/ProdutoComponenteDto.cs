/*
 * Holds one component entry of a composition: product code, quantity and cost.
 */
namespace TrayIntegracao.Repositorio.Dto
{
	public class ProdutoComponenteDto
	{
		public int CodProdutoComposicao { get; set; }
		public decimal QuantComposicao { get; set; }
		public decimal ValorCustoComposicao { get; set; }
	}
}
