/*
 * Holds one product with catalog, pricing, cost, stock, dimension, tax and listing data, built on
 * EntidadeBase. The class has no constructor, so Marca, Grupo, IdsCategorias and ListaImagens are
 * null on a new instance and must be created before use, unlike the list in MovEstoque.
 */
using System;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo
{    
    public class Produto : EntidadeBase
    {
        #region PROPRIEDADES

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string DescricaoCurta { get; set; }
        public string RefComercial { get; set; }
        public decimal AliqIPI { get; set; }
        public decimal PrecoVenda { get; set; }
        public decimal PesoBruto { get; set; }
        public int CodListaPreco { get; set; }
        /// <summary>
        /// QuantidadeEstoque is a whole-number count while QuantEstoqueReal is decimal, the same
        /// int and decimal pairing as in ResultObterEstoque.
        /// </summary>
        public int QuantidadeEstoque { get; set; }
        public int EstoqueMinimo { get; set; }
        public DateTime DataCadastro { get; set; }
        public string IdSite { get; set; }
        public int StatusTransacao { get; set; }
        public string TransacaoEmpresas { get; set; }
        public Marca Marca { get; set; }
        public Grupo Grupo { get; set; }
        public string PrazoGarantia { get; set; }
        /// <summary>
        /// Disponivel is text, not bool, so availability checks compare strings.
        /// </summary>
        public string Disponivel { get; set; }
        public decimal Altura { get; set; }
        public decimal Comprimento { get; set; }
        public decimal Largura { get; set; }
        public decimal Volume { get; set; }
        public bool Atualizado { get; set; }
        /// <summary>
        /// An int here but a bool in ProdutoAnuncio.StatusAtivoSite, so copying between them needs
        /// an explicit conversion.
        /// </summary>
        public int StatusAtivoSite { get; set; }
        public string CodigoBarras { get; set; }
        public int CodSimilaridade { get; set; }
        public bool EhKit { get; set; }
        public bool EhComponente { get; set; }
        public int[] IdsCategorias { get; set; }
        public List<Imagem> ListaImagens { get; set; }
        /// <summary>
        /// ValorCustoFor, ValorCustoMed, ValorCustoUlt and ValorCustoUltReal match the cost fields
        /// of MovEstoque one for one, by name and by type.
        /// </summary>
        public decimal ValorCustoFor { get; set; }
        public decimal ValorCustoMed { get; set; }
        public decimal ValorCustoUlt { get; set; }
        public decimal ValorCustoUltReal { get; set; }
        public string NumFabricante { get; set; }
        public string NumOriginal { get; set; }
        public decimal QuantComposicao { get; set; }
        public string CodTributacaoSai { get; set; }
        public string UnidVenda { get; set; }
        public string CodClassFiscal{ get; set; }
        public decimal PrecoComposicao { get; set; }
        public int CodAnuncio { get; set; }
        public DateTime DataCriacao { get; set; }	
        public decimal AjustePreco { get; set; }
        public decimal PrecoPromocao { get; set; }
        public bool FlagIpiVenda { get; set; }

        public bool PossuiGrade { get; set; }
        public string NCM { get; set; }
        public bool VendaBloqueada { get; set; }
        /// <summary>
        /// Only this date is nullable; DataCadastro and DataCriacao read as DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime? DataValidadeProm { get; set; }
        public short TipoAtivacao { get; set; }
        public int DiasEntregaCompra { get; set; }
        public string UrlVideoAnuncio { get; set; }
        public string Unidade { get; set; }
        /// <summary>
        /// TipoConversao and FatorConversao share names and types with ProdutoAnuncio, as do
        /// Unidade, UrlVideoAnuncio, TipoAtivacao and AjustePreco.
        /// </summary>
        public EnumTipoConversao TipoConversao { get; set; }
        public decimal FatorConversao { get; set; }
        public EnumTipoVariacao TipoVariacao { get; set; }
        public decimal QuantEstoqueReal { get; set; }
        public decimal EmbVenda { get; set; }
        public decimal ValorCustoLiquido { get; set; }

        #endregion
    }
}
