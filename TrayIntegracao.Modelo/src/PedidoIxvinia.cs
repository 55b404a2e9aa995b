/*
 * Represents a full order: header codes, carrier text, freight and discount values, delivery
 * address fields, item lines as MovEstoque and notes as ObsPedidos. The constructor creates both
 * lists empty. TipoPedido can change only through SetTipoPedido, so a new order has a null type
 * until that call.
 */
using System.Collections.Generic;
using System;

namespace TrayIntegracao.Modelo
{
    public class PedidoIxvinia
    {
        #region Construtores
        public PedidoIxvinia()
        {
            // Both lists start empty so items and notes can be added at once; a caller that sets
            // either property to null loses that guarantee.
            ListaItens = new List<MovEstoque>();
            ListaObservacoes = new List<ObsPedidos>();
        }

        #endregion
        
        #region PROPRIEDADES

        public int Empresa { get; set; }
        public int CodPedido { get; set; }
        /// <summary>
        /// Nullable with a private setter: null means no type has been chosen, and only
        /// SetTipoPedido changes it.
        /// </summary>
        public TipoPedidoEnum? TipoPedido { get; private set; }
        public DateTime DataMovimento { get; set; }
        public string CodEntidade { get; set; }
        public int CodOperacao { get; set; }
        public string CodCondPagto { get; set; }
        public int CodVendedorInterno { get; set; }
        public int CodVendedorExterno { get; set; }
        public int CodStatusPed { get; set; }
        public string CodTransp { get; set; }
        public string NomeTransp { get; set; }
        public string EnderecoTransp { get; set; }
        public string DDDTransp { get; set; }
        public string TelefoneTransp { get; set; }
        public string CidadeTransp { get; set; }
        public string EstadoTransp { get; set; }
        public int TipoModFrete { get; set; }
        public string NumPedidoCliente { get; set; }
        public int CodBanco { get; set; }
        public string Observacoes { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal ValorDesconto { get; set; }
        public bool FlagBloMargem { get; set; }
        public int IndDestinoOperacao { get; set; }
        public int IndPresenca { get; set; }
        public List<MovEstoque> ListaItens { get; set; }
        public string CodDepartamento { get; set; }
        public List<ObsPedidos> ListaObservacoes { get; set; }
        public string EnderecoEntrega { get; set; }
        public string NumeroEntrega { get; set; }
        public string ComplementoEntrega { get; set; }
        public string BairroEntrega { get; set; }
        public int CepEntrega { get; set; }
        public int CodCidadeEntrega { get; set; }
        public decimal ValorComplementar { get; set; }

        #endregion

        #region enum

        /// <summary>
        /// The values are 0, 2 and 3 with no 1, so casting an int 1 yields an undefined member;
        /// Enum.IsDefined shows whether a stored number is valid.
        /// </summary>
        public enum TipoPedidoEnum
        {
            Pedido = 0,
            Cotação = 2,
            Pendencia = 3,
        }

        public void SetTipoPedido(TipoPedidoEnum tipoPedido)
        {
            this.TipoPedido = tipoPedido;
        }
        #endregion        
    }
}
