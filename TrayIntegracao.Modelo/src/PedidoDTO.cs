/*
 * A flat order summary row with order, status, entity, operation, invoice control and number,
 * IdPedidoTray as text, NumRastreio and dates. Only DataFaturamento is nullable, so an unset
 * DataMovimento or DataCriacao reads as DateTime.MinValue rather than null.
 */
using System;

namespace TrayIntegracao.Modelo
{
    public class PedidoDTO
    {
        #region propriedades

        public int TipoPedido { get; set; }
        public int CodPedido { get; set; }
        public DateTime DataMovimento { get; set; }
        public int CodStatusPed { get; set; }
        public string CodEntidade { get; set; }
        public int CodOperacao { get; set; }
        public int StatusTransacao { get; set; }
        public string DescricaoStatus { get; set; }
        public DateTime? DataFaturamento { get; set; }
        public int StatusNota { get; set; }
        public int TipoControle { get; set; }
        public int CodControle { get; set; }
        public int NumeroNota { get; set; }
        public string IdPedidoTray { get; set; }
        public DateTime DataCriacao { get; set; }
        public int Empresa { get; set; }
        public string NumRastreio { get; set; }

        #endregion
    }
}
