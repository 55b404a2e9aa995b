/*
 * Holds Programa and Registro, plus two integer constants that are both zero.
 */
namespace TrayIntegracao.Modelo
{
    public class Filtro
    {
        public const int Empresa = 0;
        public const int Usuario = 0;

        public string Programa { get; set; }
        public string Registro { get; set; }
    }
}
