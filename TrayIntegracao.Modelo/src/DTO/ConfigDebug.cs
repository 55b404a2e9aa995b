/*
 * Process-wide switches with no logic of their own: every property is static, so a value set
 * anywhere is seen by all code in the process until it is set again, and each starts as false
 * (bool) or null (string) until something assigns it.
 */
namespace TrayIntegracao.Modelo.DTO
{
    /// <summary>
    /// Debug and development switches set in the debug dialog (F12) for the current process only.
    /// </summary>
    public static class ConfigDebug
    {
        public static bool Fl_Debug { get; set; }
        public static bool Fl_Desenvolvimento { get; set; }
        public static bool Fl_Produtos { get; set; }
        public static bool Fl_Pedidos { get; set; }
        public static bool Fl_Clientes { get; set; }
        public static bool Fl_ForcarProdutos { get; set; }
        public static bool Fl_ForcarVariacoes { get; set; }
        public static bool ForcarAtualizacaoProduto { get; set; }
        public static bool ForcarAtualizacaoVariacao { get; set; }
        public static bool Fl_ProcessarArquivosPedidos { get; set; }
        public static string PastaArquivosProcessar { get; set; }
        public static bool Fl_ProdutosSelecionados { get; set; }
        public static string ProdutosSelecionados { get; set; }
    }
}
