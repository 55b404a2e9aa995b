/*
 * Pairs a platform code with its description.
 */
namespace TrayIntegracao.Modelo
{
    public class SincPlataforma
    {
        public int CodPlataforma { get; set; }
        public string Descricao { get; set; }
    }
}
