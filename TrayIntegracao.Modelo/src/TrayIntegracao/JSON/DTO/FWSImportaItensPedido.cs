/*
 * Plain data combining a date and hour filter with the fields of one order item, alongside
 * PIdLoja, PLogin and PSenha. It has no behavior.
 */
using System;

namespace TrayIntegracao.JSON.DTO
{
    public class FWSImportaItensPedido
    {
 	    #region Propriedades 

        public int PIdLoja { get; set; }
        public string PLogin { get; set; }
        public string PSenha { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        /// <summary>
        /// Hours are held as ints here, so an unset value is 0. Unset DateTime values are
        /// DateTime.MinValue.
        /// </summary>
        public int HoraInicial { get; set; }
        public int HoraFinal { get; set; }
        public string StatusAtual { get; set; }
        public int IdPedido { get;set; }
        public int IdProduto { get; set; }
        public int IdGrade { get; set; }
        public int IdKit { get; set; }
        public int IdEmbalagem { get; set; }
        public double Preco { get; set; }
        public double Custo { get; set; }
        public double Comissao { get;set; }
        public int Quantidade { get;set; }
        public string Status { get; set; }
        
        #endregion

    }
}
