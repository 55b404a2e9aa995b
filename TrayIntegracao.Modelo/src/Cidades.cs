/*
 * Holds one city record as plain settable properties: postal range, coordinates, tax and freight
 * values and several codes. It has no behaviour, so unset numbers read as zero and unset strings
 * as null.
 */
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo
{
    public class Cidades
    {
        #region PROPRIEDADES

        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string CodEstado { get; set; }
        public string DDD { get; set; }
        public int Regiao { get; set; }
        /// <summary>
        /// An int keeps no leading zeros, so a code written 01001000 is held as 1001000 and needs
        /// padding back to eight digits for display.
        /// </summary>
        public int CepInicial { get; set; }
        public int CepFinal { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public int StatusTransacao { get; set; }
        public decimal AliqISS { get; set; }
        public string TransacaoEmpresas { get; set; }
        public int CodIBGE { get; set; }
        public short Distancia { get; set; }
        public decimal ValorPedagio { get; set; }
        public decimal TempoPadraoEntrega { get; set; }
        public decimal ValorFrete { get; set; }
        public int CodPais { get; set; }
        public string SubRegiao { get; set; }
        public string DDI { get; set; }
        public decimal ValorMinimoRetencaoISS { get; set; }
        public string Regional { get; set; }

        #endregion
    }
}
