/*
 * Plain data for a brand record, carrying PIdLoja, PLogin and PSenha alongside the brand fields,
 * with no behavior of its own.
 */
namespace TrayIntegracao.JSON.DTO
{
    public class FWSCadastraMarca
    {
         #region Propriedades 

        public int PIdLoja { get; set; }
        public string PLogin { get; set; }
        public string PSenha { get; set; }
        public int IdMarca { get; set; }
        public string Descricao { get; set; }
        public char Ativo { get; set; }
        public string Status { get; set; }
        
        #endregion

    }
}
