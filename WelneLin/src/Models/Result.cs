namespace WelneLin.Models
{
    /// <summary>
    /// Representa o resultado de uma operação, contendo o tipo de resultado (sucesso ou falha) e uma mensagem associada.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Tipo de resultado (sucesso ou falha).
        /// </summary>
        public ResultTypeEnum ResultType { get; set; }
        /// <summary>
        /// Mensagem associada ao resultado da operação.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Propriedade computada para verificar se o resultado é de sucesso.
        /// </summary>
        public bool IsSuccess => ResultType == ResultTypeEnum.Success;

        /// <summary>
        /// Construtor protegido inicializa o ResultType e Message.
        /// Utilizado pelo métodos Success e Failure.
        /// </summary>
        protected Result(ResultTypeEnum resultType, string message)
        {
            // Both setters are public, so a result can still change after the factory builds it.
            // IsSuccess always follows the current ResultType.
            ResultType = resultType;
            Message = message;
        }

        /// <summary>
        /// Método de fábrica estático, retorna um resultado de sucesso.
        ///Evita instanciar a classe Result diretamente.
        /// </summary>
        public static Result Success(string message)
        {
            // Calling Result<T>.Success with only a message resolves here and returns a plain
            // Result without Data.
            return new Result(ResultTypeEnum.Success, message);
        }

        /// <summary>
        /// Método de fábrica estático, retorna um resultado de erro/falha.
        ///Evita instanciar a classe Result diretamente.
        /// </summary>
        public static Result Failure(string message)
        {
            return new Result(ResultTypeEnum.Failure, message);
        }
    }

    /// <summary>
    /// O tipo T do construtor genérico representa o tipo de valor/dados a ser retornado pela operação.
    /// </summary>
    public class Result<T> : Result
    {
        /// <summary>
        /// Propriedade pública para acessar os dados retornados pela operação.
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// Construtor protegido inicializa o Data, ResultType e Message, utilizando-se do construtor base.
        /// Utilizado pelo métodos Success e Failure.
        /// </summary>
        protected Result(T data, ResultTypeEnum resultType, string message) : base(resultType, message)
        {
            // Data has a private setter, so it is set only here and cannot change afterwards.
            Data = data;
        }

        /// <summary>
        /// Método de fábrica estático, retorna um resultado de sucesso e os dados (qualquer tipo).
        ///Evita instanciar a classe Result diretamente.
        /// </summary>
        public static Result<T> Success(T data, string message)
        {
            return new Result<T>(data, ResultTypeEnum.Success, message);
        }

        /// <summary>
        /// Método de fábrica estático, retorna um resultado de erro/falha e os dados (qualquer tipo).
        ///Evita instanciar a classe Result diretamente.
        /// </summary>
        public static Result<T> Failure(T data, string message)
        {
            // A failure still carries data, often the input that failed. Read IsSuccess, not Data,
            // to tell the outcome.
            return new Result<T>(data, ResultTypeEnum.Failure, message);
        }
    }
}
