/*
 * Group record with code, name, site id and company text, inheriting Excluir.
 */
namespace TrayIntegracao.Modelo
{
    public class Grupo : EntidadeBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string IdSite { get; set; }
        public string TransacaoEmpresas { get; set; }
    }
}
