/*
 * Defines the integration settings tree that XmlSerializer writes to and reads from XML.
 * ConfiguracaoGeral is the root and holds the store credentials, sync switches and one section
 * each for products, orders and clients. ToXmlString serializes the whole tree to a string and
 * ObterConfiguracaoDoXml rebuilds it, so every public property and field here is part of the
 * stored format; renaming one, or changing an ElementName, stops older files from filling it.
 * XmlSerializer runs the parameterless constructors before applying elements, so objects those
 * constructors create exist even when the XML omits them, while anything left uninitialized stays
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo
{
    [XmlRoot]
    public class ConfiguracaoGeral
    {
        /// <summary>
        /// Only the three sections are created here. Empresa, ChaveAcesso and ListaStatusProduto
        /// stay null unless the XML holds them, so readers must check them.
        /// </summary>
        public ConfiguracaoGeral()
        {
            this.ConfigProduto = new ConfiguracaoProduto();
            this.ConfigPedido = new ConfiguracaoPedido();
            this.ConfigCliente = new ConfiguracaoCliente();
        }

        [XmlElement]
        public string IdLoja { get; set; }

        [XmlElement]
        public string SenhaWebService { get; set; }

        [XmlElement]
        public string PosicaoTransacao { get; set; }

        [XmlElement]
        public string Intervalo { get; set; }

        [XmlElement]
        public Empresa Empresa { get; set; }

        [XmlElement]
        public bool ExportarProdutos { get; set; }

        [XmlElement]
        public bool ImportarPedidos { get; set; }

        [XmlElement]
        public bool ImportarClientes { get; set; }

        [XmlElement]
        public string CodeAuth { get; set; }

        [XmlElement]
        public string URLApi { get; set; }

        [XmlElement]
        public string Emails { get; set; }

        [XmlElement]
        public bool IniciarAutomaticamente { get; set; }

        [XmlElement]
        public ConfiguracaoProduto ConfigProduto { get; set; }

        [XmlElement]
        public ConfiguracaoPedido ConfigPedido { get; set; }

        [XmlElement]
        public ConfiguracaoCliente ConfigCliente { get; set; }

        [XmlElement]
        public ChaveAcessoWebAPI ChaveAcesso { get; set; }

        /// <summary>
        /// This is a public field rather than a property. XmlSerializer handles both, writing each
        /// entry as a string child under ListaStatusProduto.
        /// </summary>
        [XmlArray(ElementName = "ListaStatusProduto")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> ListaStatusProduto;

        /// <summary>
        /// Passing a namespace set with one empty prefix keeps the serializer from adding its
        /// default xsi and xsd declarations to the root element. The default writer settings apply,
        /// so the text starts with an XML declaration.
        /// </summary>
        public string ToXmlString()
        {
            XmlSerializer xmlSerializerrializer = new XmlSerializer(typeof(ConfiguracaoGeral));
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWriterter = XmlWriter.Create(sb);
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            xmlSerializerrializer.Serialize(xmlWriterter, this, ns);

            return sb.ToString();
        }

        /// <summary>
        /// XDocument.Parse rejects malformed text with an XmlException before any deserialization
        /// happens. Well-formed XML whose root is not a ConfiguracaoGeral element makes Deserialize
        /// throw InvalidOperationException. Elements missing from the XML keep their constructor or
        /// default values.
        /// </summary>
        public static ConfiguracaoGeral ObterConfiguracaoDoXml(string xmlConfiguracao)
        {
            XmlSerializer xmlSerializerrializer = new XmlSerializer(typeof(ConfiguracaoGeral));
            XDocument xDoc = XDocument.Parse(xmlConfiguracao);
            ConfiguracaoGeral configuracao = xmlSerializerrializer.Deserialize(xDoc.CreateReader()) as ConfiguracaoGeral;
            return configuracao;
        }
    }

    [XmlRoot]
    public class ConfiguracaoProduto
    {
        public enum Tipo
        {
            [XmlEnum]
            Produtos,
            [XmlEnum]
            Marcas,
            [XmlEnum]
            Grupos,
            [XmlEnum]
            Todos,
            [XmlEnum]
            Api,
            [XmlEnum]
            Detalhado,
        }

        [XmlElement]
        public bool AtualizarPreco {get;set;}

        [XmlElement]
        public bool AtualizarEstoque {get;set;}

        [XmlElement]
        public bool ListaPromocao {get;set;}

        [XmlElement]
        public int CodLista {get;set;}

        /// <summary>
        /// A DateTime left unset holds DateTime.MinValue and is written in XML date-time form.
        /// </summary>
        [XmlElement]
        public DateTime DataValInicial {get;set;}

        [XmlElement]
        public DateTime DataValFinal {get;set;}

        [XmlElement]
        public Tipo TipoExportacao {get;set;}

        [XmlElement]
        public int IdCategoriaPromocional { get;set;}

        [XmlElement]
        public bool ForcarAtualizacao { get; set; }
        
        [XmlElement]
        public bool ForcarAtualizacaoVariacaoes { get; set; }

        [XmlElement]
        public int PrecoVenda { get; set; }

        [XmlElement]
        public bool EnviarImagens { get; set; }

        [XmlElement]
        public string UrlImagem { get; set; }

        [XmlElement]
        public bool AtualizarCusto { get; set; }
        
        [XmlElement]
        public int TipoCusto { get; set; }

        [XmlElement]
        public bool SomarEstoque { get; set; }

        /// <summary>
        /// Unlike the lists in ConfiguracoesAdicionais, this one is not created by a constructor,
        /// so it is null when the XML lacks the Empresas element.
        /// </summary>
        [XmlArray(ElementName = "Empresas")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> Empresas { get; set; }

        [XmlElement]
        public bool SomenteProdutoPrincipal { get; set; }

        [XmlElement]
        public int TipoDeGarantia { get; set; }

        [XmlElement]
        public bool UsarNumFabricanteComoModelo { get; set; }

        [XmlElement]
        public decimal AjustePreco { get; set; }

        [XmlElement]
        public bool IgnorarCodigoBarrasPrincipal { get; set; }

        [XmlElement]
        public bool NaoEnviarPrazoGarantia { get; set; }

        /// <summary>
        /// The nullable flags from here on stay null when the XML omits them, which lets callers
        /// tell an unset option from an explicit false.
        /// </summary>
        [XmlElement]
        public bool? IgnorarCodListaPromocao { get; set; }

        [XmlElement]
        public bool? ConsiderarReservaEntrada { get; set; }

        [XmlElement]
        public bool? NaoEnviarDescricaoDetalhada { get; set; }

        [XmlElement]
        public bool? NaoAbaterPendenciaDoEstoque { get; set; }

        [XmlElement]
        public bool? NaoEnviarMedidasDoProduto { get; set; }

        [XmlElement]
        public bool? AssumirPrecoPromocionalComoPrincipalSeValido { get; set; }

        [XmlElement]
        public bool? ConverterEstoquePrecoPorEmbVenda { get; set; }

        [XmlElement]
        public int ListaPrecoPreferencial { get; set; }
    }

    [XmlRoot]
    public class ConfiguracaoPedido
    {
        /// <summary>
        /// Creates ConfigAdicionais so an order section read from XML without that element still
        /// has its lists and defaults.
        /// </summary>
        public ConfiguracaoPedido()
        {
            this.ConfigAdicionais = new ConfiguracoesAdicionais();
        }

        [XmlElement]
        public DateTime DataInicial { get; set; }

        [XmlElement]
        public DateTime DataFinal { get; set; }

        [XmlElement]
        public string HoraInicial { get; set; }

        [XmlElement]
        public string HoraFinal { get; set; }

        [XmlElement]
        public string StatusPedido { get; set; }

        [XmlElement]
        public int CodStatusPedImp { get; set; }

        [XmlElement]
        public ConfiguracoesAdicionais ConfigAdicionais { get; set; }

        [XmlElement]
        public int CodStatusPedIxvinia { get; set; }

        [XmlElement]
        public int CodOperacaoFiscal { get; set; }

        [XmlElement]
        public bool ExpandirProdutoComposto { get; set; }

        [XmlElement]
        public int TipoPedidoGerado { get; set; }
    }

    [XmlRoot]
    public class ConfiguracaoCliente
    {
        [XmlElement]
        public DateTime DataInicial { get; set; }

        [XmlElement]
        public DateTime DataFinal { get; set; }

        [XmlElement]
        public string StatusPed { get; set; }

        /// <summary>
        /// No constructor in this file creates this object, so it is null unless the XML contains a
        /// ConfigAdicionais element under ConfiguracaoCliente.
        /// </summary>
        [XmlElement]
        public ConfiguracoesAdicionaisCliente ConfigAdicionais { get; set; }
    }

    public class ConfiguracoesAdicionaisCliente
    {
        [XmlElement]
        public string TipoCli { get; set; }

        [XmlElement]
        public int CodSituacao { get; set; }

        [XmlElement]
        public int CodAtividade { get; set; }

        [XmlElement]
        public bool AtualizarCliente { get; set; }

        [XmlElement]
        public bool SomenteEntidadeDoTipoEspecificado { get; set; }

        [XmlElement]
        public bool NaoRegistarInfoPagamento { get; set; }

        [XmlElement]
        public bool NaoRegistrarEmailEntidade { get; set; }

        /// <summary>
        /// Nullable, so a missing element reads as null instead of zero.
        /// </summary>
        [XmlElement]
        public int? CodAtividadeFisica { get; set; }

        [XmlElement]
        public int? CodAtividadeJuridica { get; set; }
    }

    public class ConfiguracoesAdicionais
    {
        /// <summary>
        /// Starts every list empty, ModFrete at 0 and CodDepartamento as an empty string. Code
        /// reading a fresh object or sparse XML can therefore iterate and compare these members
        /// without null checks.
        /// </summary>
        public ConfiguracoesAdicionais()
        {
            this.Transportadoras = new List<string>();
            this.CondPagto = new List<string>();
            this.VendInterno = new List<string>();
            this.VendExterno = new List<string>();
            this.Bancos = new List<string>();
            this.Status = new List<string>();
            this.Marketplaces = new List<string>();
            this.StatusPersonalizados = new List<string>();
            this.ModFrete = 0;
            this.CodDepartamento = string.Empty;
        }

        /// <summary>
        /// Each list below is written as an element holding one string child per entry.
        /// </summary>
        [XmlArray(ElementName = "Transportadoras")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> Transportadoras { get; set; }

        [XmlArray(ElementName = "CondPagto")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> CondPagto { get; set; }

        /// <summary>
        /// Stored under the element name Vendedores, not VendInterno, so the XML name and the
        /// property name differ here.
        /// </summary>
        [XmlArray(ElementName = "Vendedores")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> VendInterno { get; set; }

        [XmlArray(ElementName = "Bancos")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> Bancos { get; set; }

        [XmlArray(ElementName = "Status")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> Status { get; set; }

        [XmlArray(ElementName = "VendExterno")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> VendExterno { get; set; }

        [XmlArray(ElementName = "Marketplaces")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> Marketplaces { get; set; }

        [XmlArray(ElementName = "StatusPersonalizados")]
        [XmlArrayItem(ElementName = "string")]
        public List<string> StatusPersonalizados { get; set; }

        [XmlElement]
        public int ModFrete { get; set; }

        [XmlElement]
        public string CodDepartamento { get; set; }

        [XmlElement]
        public bool SemFreteTaxasPedido { get; set; }

        [XmlElement]
        public bool IdOrdemNaDuplicata { get; set; }

        [XmlElement]
        public bool? GerarEmbalagemPedido { get; set; }

        [XmlElement]
        public bool? NaoConsiderarQtdPendente { get; set; }

        [XmlElement]
        public bool? SetarVendaPresencial { get; set; }

        [XmlElement]
        public bool? ZerarEstoqueVendaBloqueada { get; set; }

        [XmlElement]
        public bool? ImportarEnderecoEntrega { get; set; }

        [XmlElement]
        public bool? ImportarEntidadePedidosMercadoFull { get; set; }

        /// <summary>
        /// Nullable int, so a value absent from the XML can be told apart from a value of 0.
        /// </summary>
        [XmlElement]
        public int? StatusTrayPedidoMercadoFull { get; set; }

        [XmlElement]
        public bool? GerarPedidoMercadoFull { get; set; }

        [XmlElement]
        public bool? GerarVolumeUnico { get; set; }

        [XmlElement]
        public bool? CaracteristicaNaoAlteraMovEstoqueLote { get; set; }

        [XmlElement]
        public bool? GerarTarifaComoValorComplementarNegativo { get; set; }
    }
}
