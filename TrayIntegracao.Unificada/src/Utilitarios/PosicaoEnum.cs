/*
 * Its one value, Centralizada, is the placement Utils.PosicionarTela computes.
 */
namespace TrayIntegracao.Unificada.Utilitarios
{
    public enum PosicaoEnum
    {
        Centralizada
    }
}
