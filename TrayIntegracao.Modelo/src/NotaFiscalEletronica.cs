/*
 * Holds one invoice row built on EntidadeBase: control, company, number, series, date, total,
 * access key and the full authorized XML as a string. It is linked to an order both by the int
 * CodPedido and by the string Pedido_Id. No constructor here creates ListaProdutos, so it stays
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo
{
    public class NotaFiscalEletronica : EntidadeBase
    {
        #region PROPRIEDADES

        public int TipoControle { get; set; }
        public int CodControle { get; set; }
        public int Empresa { get; set; }
        public int NumDocumento { get; set; }
        public string Serie { get; set; }
        public DateTime DataDocumento { get; set; }
        public decimal ValorTotalNota { get; set; }
        public string ChaveAcessoNFe { get; set; }
        public string XmlNotaAutorizada { get; set; }
        public string Pedido_Id { get; set; }
        public int CodPedido { get; set; }
        public string TransacaoEmpresas { get; set; }
        public int Sequencia { get; set; }
        public int IdRegistroIntegracao { get; set; }
        public List<ProdutosCFOP> ListaProdutos { get; set; }

        #endregion
    }
}
