/*
 * Carries the answer of an address lookup: a success flag, a message and a nested DadosEndereco
 * with the address fields. The constructor creates DadosEndereco, so Dados is never null on a new
 * instance.
 */
namespace TrayIntegracao.Modelo
{
    public class EnderecoCepCorreios
    {
        #region PROPRIEDADES

        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public DadosEndereco Dados { get; set; }

        #endregion

        #region CONSTRUTOR

        public EnderecoCepCorreios()
        {
            this.Dados = new EnderecoCepCorreios.DadosEndereco();
        }

        #endregion

        #region Classes

        /// <summary>
        /// Dados da consulta dos correios.
        /// </summary>
        public class DadosEndereco
        {
            #region PROPRIEDADES

            public string CodLocalizacao { get; set; }
            public string Complemento { get; set; }
            public string Logradouro { get; set; }
            /// <summary>
            /// Cep is an int, so leading zeros are dropped, and it must be padded to eight digits
            /// when shown.
            /// </summary>
            public int Cep { get; set; }
            public string Uf { get; set; }
            public string Bairro { get; set; }
            public string Cidade { get; set; }
            #endregion

        }
        #endregion
    }
}
