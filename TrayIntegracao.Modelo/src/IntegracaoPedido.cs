/*
 * Carries one imported order and its items as plain settable properties, with no behavior beyond
 * creating the item list.
 */
using System;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo
{
    public class IntegracaoPedido
    {
        public int IdRegistro { get; set; }
        public short CodPlataforma { get; set; }
        public string NumeroPedidoOrigem { get; set; }
        public DateTime DataColeta { get; set; }
        public int EmpresaPedidoGerado { get; set; }
        public int CodPedidoGerado { get; set; }
        public decimal TotalProduto { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal TotalPedido { get; set; }
        public string Observacoes { get; set; }
        public int NumeroItens { get; set; }
        public string JsonPedido { get; set; }
        public string CodCondPagto { get; set; }
        public decimal ValorDesconto { get; set; }
        public int EmpresaControle { get;set; }
        public int CodControle { get;set; }
        public string CodRastreio { get; set; }
        public string CodEntidade { get; set; }
        /// <summary>
        /// Nullable, so an order with no DataFaturamento value holds null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DataFaturamento { get; set; }
        public string ArquivoJsonPedido { get; set; }

        public List<IntegracaoPedidoItem> ItensPedido { get; set; }

        /// <summary>
        /// Starts ItensPedido empty so items can be added right away. A caller can still assign
        /// null through the setter.
        /// </summary>
        public IntegracaoPedido()
        {
            this.ItensPedido = new List<IntegracaoPedidoItem>();
        }

    }

    /// <summary>
    /// Plain data for one order line. Values are stored as given, and ValorTotal is not computed
    /// from Quantidade and ValorUnitario.
    /// </summary>
    public class IntegracaoPedidoItem
    {
        public int IdRegistroItem { get; set; }
        public int IdRegistroPedido { get; set; }
        public int CodProdutoIxvinia { get; set; }
        public string CodProdutoSite { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorTotal { get; set; }
        public int CodLista { get; set; }
        public decimal ValorCustoFor { get; set; }
    }
}
