/*
 * Plain data linking a product to a promotion with its price, plus PIdLoja, PLogin and PSenha. It
 * has no behavior.
 */
namespace TrayIntegracao.JSON.DTO
{
    public class FWSRelacionaPromoProduto
    {
        #region Propriedades 

        public int PIdLoja { get; set; }
        public string PLogin { get; set; }
        public string PSenha { get; set; }
        public int IdProduto { get; set; }
        public int IdPromocao { get; set; }
        public string Descricao { get; set; }
        public double PrecoPromocao { get; set; }
        /// <summary>
        /// A char, so an unset value is the null character.
        /// </summary>
        public char Ativo { get; set; }
        public string Status { get; set; }
        public string Chaves { get; set; }
        #endregion

    }
}
