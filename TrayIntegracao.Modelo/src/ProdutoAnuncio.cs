/*
 * Declares three listing records with no logic. ProdutoAnuncio ties a CodProduto to a CodAnuncio
 * on one short CodPlataforma, with text and conversion data. ProdutoAnuncioCategoria holds a
 * category with its site id, and ProdutoAnuncioGrade ties a main product code to a grade product
 * code and its site grade id.
 */
namespace TrayIntegracao.Modelo
{
    public class ProdutoAnuncio
    {
        #region PROPRIEDADES

        public int CodProduto { get; set; }
        public int CodAnuncio { get; set; }
        public short CodPlataforma { get; set; }
        /// <summary>
        /// A bool here, while Produto.StatusAtivoSite and NetTrayKitSimilar.StatusAtivoSite are
        /// int.
        /// </summary>
        public bool StatusAtivoSite { get; set; }
        public string RefProdutoSite { get; set; }
        public string Descricao { get; set; }
        public string RefTecnica { get; set; }
        public string RefComercial { get; set; }
        public string NumFabricante { get; set; }
        public string IdCategoriaSite { get; set; }
        public decimal AjustePreco { get; set; }
        public string Embalagem { get; set; }
        public short TipoAtivacao { get; set; }
        public string UrlVideoAnuncio { get; set; }
        public string Unidade { get; set; }
        public EnumTipoConversao TipoConversao { get; set; }
        public decimal FatorConversao { get; set; }

        #endregion
    }

    public class ProdutoAnuncioCategoria
    {
        #region PROPRIEDADES

        public int IdCategoria { get; set; }
        public int IdAnuncio { get; set; }
        public string NomeCategoria { get; set; }
        public string Descricao { get; set; }
        public int CategoriaPai { get; set; }
        public string IdCategoriaSite { get; set; }

        #endregion
    }

    public class ProdutoAnuncioGrade
    {
        #region PROPRIEDADES

        /// <summary>
        /// Plataforma is a string here, while ProdutoAnuncio and the other records use a numeric
        /// CodPlataforma.
        /// </summary>
        public string Plataforma { get; set; }
        public int CodProdutoPrinc { get; set; }
        public int CodProdutoGrade { get; set; }
        public string IdGradeSite { get; set; }
        public string Caracteristicas { get; set; }

        #endregion
    }
}
