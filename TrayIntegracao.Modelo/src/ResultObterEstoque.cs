/*
 * Returns stock as an int count and a decimal quantity through public fields.
 */
namespace TrayIntegracao.Modelo
{
    public class ResultObterEstoque
    {
        public int QtdEstoque;
        public decimal QtdEstoqueReal;
    }
}
