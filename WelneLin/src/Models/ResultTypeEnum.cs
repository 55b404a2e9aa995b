namespace WelneLin.Models
{
    /// <summary>
    /// Define os tipos de resultado possíveis: Sucesso ou Falha.
    /// </summary>
    public enum ResultTypeEnum
    {
        /// <summary>
        /// Success is zero, so a default ResultTypeEnum value reads as success.
        /// </summary>
        Success = 0,
        Failure = 1
    }
}
