/*
 * Describes one registered party as a flat set of settable properties with no logic: identity and
 * tax numbers, contacts, sales and pricing settings, and three parallel address groups. The plain
 * group is Logradouro, NumeroEndereco, Complemento, Bairro, CodCidade and Cep, and the other two
 * are the same fields with the suffixes Cob and Entrega. Code that copies an address must take all
 * fields of one group together, since nothing here keeps the groups in step.
 */
using System;
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo
{
    public class Entidades
    {
        #region PROPRIEDADES

        /// <summary>
        /// Codigo is a string, unlike the int Codigo of Cidades and Produto, so keys with letters
        /// or leading zeros survive unchanged.
        /// </summary>
        public string Codigo { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string Bairro { get; set; }
        public int CodCidade { get; set; }
        public int Cep { get; set; }
        /// <summary>
        /// A char, so an unset value is '\0' rather than an empty string; check for that before
        /// reading it.
        /// </summary>
        public char TipoPessoa { get; set; }
        /// <summary>
        /// Kept as text, so it can hold both the 14-character alphanumeric form that
        /// Utils.IsCnpjAlphanumeric accepts and the unpunctuated digits that Utils.FormatCpfCnpj
        /// masks.
        /// </summary>
        public string NumCnpj { get; set; }
        public string NumInscricao { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Fax { get; set; }
        public int CodCidadeCob { get; set; }
        public string BairroCob { get; set; }
        public string TelefoneCob { get; set; }
        public int CepCob { get; set; }
        public int Banco { get; set; }
        public string Email { get; set; }
        public string PaginaWeb { get; set; }
        public int CodAtividade { get; set; }
        public int CodVendInterno { get; set; }
        public int CodVendExterno { get; set; }
        public int CodVendParceiro { get; set; }
        public string Observacao { get; set; }
        public short FlagEtiqueta { get; set; }
        public string NumPasta { get; set; }
        /// <summary>
        /// DataNascimento, DataCadastro and DataRevisaoCadastro are non-nullable, so an absent date
        /// reads as DateTime.MinValue and must be tested against that, not against null.
        /// </summary>
        public DateTime DataNascimento { get; set; }
        public DateTime DataCadastro { get; set; }
        public decimal LimiteCredito { get; set; }
        public string NumPlaca { get; set; }
        public short FlagDespesa { get; set; }
        public string CodCondpagto { get; set; }
        public int CdUsuarioInc { get; set; }
        public int CdUsuarioAlt { get; set; }
        public int CodOperacao { get; set; }
        public short TabelaPreco { get; set; }
        public decimal AliqDesconto { get; set; }
        public short PrazoEnt { get; set; }
        public decimal ValorMinimoPed { get; set; }
        /// <summary>
        /// CodTransportador is a single char, while CodTranspRedespacho is a string, so the two
        /// cannot be compared or copied without conversion.
        /// </summary>
        public char CodTransportador { get; set; }
        public string ClasseAbc { get; set; }
        public int NumClasseAbc { get; set; }
        public int CodSituacao { get; set; }
        public int StatusTransacao { get; set; }
        public short CodRegimeTributario { get; set; }
        public short CodConta { get; set; }
        public int CodDescricaoProduto { get; set; }
        public string Complemento { get; set; }
        public string ComplementoCobranca { get; set; }
        public string CodTranspRedespacho { get; set; }
        public short TipoFretePadrao { get; set; }
        public string TransacaoEmpresas { get; set; }
        public short PercDescontoImpressao { get; set; }
        public string BairroEntrega { get; set; }
        public string ComplementoEntrega { get; set; }
        public int CodCidadeEntrega { get; set; }
        public int CepEntrega { get; set; }
        public string TelefoneEntrega { get; set; }
        public short CodComissaoDesc { get; set; }
        public string NumInscricaoMunicipal { get; set; }
        public short TipoAgrupamento { get; set; }
        public string NumeroEndereco { get; set; }
        public string NumeroEnderecoCob { get; set; }
        public string NumeroEnderecoEntrega { get; set; }
        public DateTime DataRevisaoCadastro { get; set; }
        public string Logradouro { get; set; }
        public string LogradouroCob { get; set; }
        public string LogradouroEntrega { get; set; }
        /// <summary>
        /// The five numbered discount percentages are separate properties, so choosing one by
        /// number needs an explicit switch, and a sixth would need a new property.
        /// </summary>
        public decimal PercDescontoPreco1 { get; set; }
        public decimal PercDescontoPreco2 { get; set; }
        public decimal PercDescontoPreco3 { get; set; }
        public decimal PercDescontoPreco4 { get; set; }
        public decimal PercDescontoPreco5 { get; set; }
        public int CodListaPreco { get; set; }
        public int CodListaPrecoPromocional { get; set; }
        public string NumSuframa { get; set; }
        public short FlagConsumidorSemCadastro { get; set; }
        public short CodRegimeEspecial { get; set; }
        /// <summary>
        /// FlagBloqParcSt is a bool, whereas FlagEtiqueta, FlagDespesa and
        /// FlagConsumidorSemCadastro are shorts that can hold values other than 0 and 1.
        /// </summary>
        public bool FlagBloqParcSt { get; set; }
        public int TipoIndicadorIE { get; set; }

        #endregion
    }
}
