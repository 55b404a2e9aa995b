/*
 * Plain data holder for one product lot: its code and location, available, stock, reserved,
 * blocked and minimum quantities, an optional expiry date, a priority, and lot flags kept as int.
 */
using System;

namespace TrayIntegracao.Repositorio.Dto
{
	public class LoteProduto
	{
		public string CodLote { get; set; }
		public string Localizacao { get; set; }
		public decimal QuantDisponivel { get; set; }
		public decimal QuantEstoque { get; set; }
		public decimal QuantReservada { get; set; }
		public decimal QuantReservadoEnt { get; set; }
		public decimal QuantBloqueada { get; set; }
		public DateTime? DataValidade { get; set; }
		public string Observacao { get; set; }
		public decimal QuantMinima { get; set; }
		public int Prioridade { get; set; }

		public int TipoLote { get; set; }
		public int FlagLoteUnitario { get; set; }
		public int FlagBloqVenda { get; set; }
	}
}
