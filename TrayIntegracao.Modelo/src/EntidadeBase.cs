/*
 * Base type giving entities such as Grupo an Excluir flag.
 */
namespace TrayIntegracao.Modelo
{
    public class EntidadeBase
    {
        public bool Excluir { get; set; }
    }
}
