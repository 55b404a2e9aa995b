/*
 * Describes one stock movement line of an order, with quantities, values, costs and IPI data, and
 * PedidoIxvinia.ListaItens holds these lines. Each line owns a list of MovEstoqueAux rows, and
 * every row carries its own lot code, location and QuantAtendida.
 */
using System;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo
{
    public class MovEstoque
    {
        #region PROPRIEDADES

        public int EmpresaEstoque { get; set; }
        public int CodProduto { get; set; }
        public DateTime DataMovimentoEstoque { get; set; }
        public DateTime DataMovimento { get; set; }
        public int CodPedido { get; set; }
        public string Unidade { get; set; }
        public decimal QuantPedida { get; set; }
        public decimal ValorBruto { get; set; }
        public decimal ValorTotal { get; set; }
        public string NumPedidoCliente { get; set; }
        public string NumSeqItem { get; set; }
        public int CodListaPreco { get; set; }
        public decimal ValorCustoFor { get; set; }
        public decimal ValorCustoMed { get; set; }
        public decimal ValorCustoUlt { get; set; }
        public decimal ValorCustoUltReal { get; set; }
        public decimal AliqIPI { get; set; }
        public bool IpiSobreVenda { get; set; }
        public List<MovEstoqueAux> EstoqueAux { get; set; }

        #endregion

        #region CONSTRUTORES
        public MovEstoque()
        {
            // Creating the list here lets callers add auxiliary rows at once without a null check;
            // Produto and NotaFiscalEletronica create no such lists.
            this.EstoqueAux = new List<MovEstoqueAux>();
        }

        #endregion
    }
}
