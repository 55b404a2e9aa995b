/*
 * Enumerations used as kind and mode flags across the model. None declares explicit values, so
 * each member's number is its position counting from zero. Inserting or reordering members
 * therefore shifts the numbers of the members after it wherever those numbers are stored or
 * compared.
 */
namespace TrayIntegracao.Modelo
{
    public enum TipoDeArquivo
    {
        Completo,
        Versao,
        Data,
        Invalido
    }

    public enum EnumTipoGeracaoChaveAcesso
    {
        Valida,
        Atualizar,
        Gerar
    }

    public enum EnumTipoConversao
    {
        Divisor,
        Multiplicador,
        NaoConverter
    }

    public enum EnumTipoVariacao
    {
        Informada,
        PorEstoqueDoLote,
        Normal
    }

    public enum TipoBanco
    {
        SqlServer,
        Firebird
    }

    /// <summary>
    /// Each member carries a System.ComponentModel Description attribute with Portuguese display
    /// text, so a label read through reflection can differ from the member name: CondPagto shows as
    /// "Condições de Pagamento".
    /// </summary>
    public enum EnumTipoOpcoes
    {
        [System.ComponentModel.Description("Transportadoras")]
        Transportadora,
        [System.ComponentModel.Description("Condições de Pagamento")]
        CondPagto,
        [System.ComponentModel.Description("Vendedores Internos")]
        VendInterno,
        [System.ComponentModel.Description("Vendedores Externos")]
        VendExterno,
        [System.ComponentModel.Description("Bancos")]
        Banco,
        [System.ComponentModel.Description("Status do Pedido")]
        StatusPed,
        [System.ComponentModel.Description("Marketplaces Conveniados")]
        Marketplace,
        [System.ComponentModel.Description("Status Por Previsão de Entrega")]
        StatusPersonalizados
    }

    public enum EnumTipoOperacao
    {
        Todos,
        Leitura,
        Gravacao,
        Inclusao,
        Alteracao,
        Exclusao,
        Consulta,
        Atualizacao,
        Importacao,
        Processing,
        SalvarOperacao
    }
    public enum EnumTipoOpcoesProduto
    {
        Codigo,
        NumOriginal,
        ChecarEstoque,
        NumFabricante,
        IdProdutoSite
    }
    /// <summary>
    /// Codigo, NumOriginal, NumFabricante and IdProdutoSite also appear in EnumTipoOpcoesProduto,
    /// but at other positions, so a numeric cast between the two types does not match them: Codigo
    /// is 0 there and 4 here.
    /// </summary>
    public enum EnumTipoSelectProduto
    {
        Produto,
        Estoque,
        ListaPreco,
        Kit,
        Codigo,
        NumFabricante,
        NumOriginal,
        Componente,
        IdProdutoSite,
        Normal,
        OutroPadrao,
        Todos,
        IxviniaOuSite,
        SomenteNumFabricante,
        SomenteIdProdutoSite
    }
}
