using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TrayApi;
using TrayIntegracao.Apresentacao;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;
using TrayIntegracao.Processador;

namespace TrayIntegracao.Tests.Infra
{
    /// <summary>
    /// The main window as a user has it after choosing the connection: a database of its own with
    /// the tests' ERP data, reached as SQL Server through the stand-in, and a store stand-in of its
    /// own with the tests' store data, whose address is typed into the window.
    /// </summary>
    public sealed class JanelaPrincipal : IDisposable
    {
        private static int contador;

        public BancoSqlServer Banco { get; }
        public ServidorHttp Loja { get; }
        public FrmPrincipal1 Tela { get; }
        public CaixasDeMensagem Caixas { get; } = new CaixasDeMensagem();

        /// <param name="configurada">false: the platform has no saved configuration, and nothing is typed or saved.</param>
        public JanelaPrincipal(bool configurada = true)
        {
            Banco = new BancoSqlServer("testes_janela_" + Interlocked.Increment(ref contador));
            Loja = new ServidorHttp(LojaTray.PortaLivre(), 0, null);
            Loja.Loja.Carregar(Ambiente.Dados("loja.json"));
            Loja.Iniciar();

            var banco = Banco.Banco();
            banco.Criptografar();
            var conexoes = new Conexoes { UltimaConexao = banco.NomeConexao, UltimaPlataforma = 1 };
            conexoes.ListaBancos.Add(banco);
            Configuracoes.SalvarConfiguracoes(conexoes);
            DesligarDepuracao();
            if (!configurada) Banco.Executar("Delete from Filtros");

            Tela = new FrmPrincipal1();
            Tela.Show();
            Infra.Tela.Processar();
            if (!configurada) return;
            Campo<TextBox>("TxtUrlApi").Text = Loja.UrlApi;
            Campo<Button>("BtnSalvar").PerformClick();
        }

        public T Campo<T>(string nome)
        {
            return Infra.Tela.Campo<T>(Tela, nome);
        }

        public ProcessadorSincronizacao Processador
        {
            get { return Campo<ProcessadorSincronizacao>("processador"); }
        }

        /// <summary>Ticks exactly the given boxes among the window's job boxes.</summary>
        public void Marcar(params string[] caixas)
        {
            foreach (var nome in new[] { "ChkClientes", "ChkPedidos", "ChkExpProdutos", "ChkAtualizarPrecos", "ChkAtualizarEstoque" })
                Campo<CheckBox>(nome).Checked = false;
            foreach (var nome in caixas)
                Campo<CheckBox>(nome).Checked = true;
        }

        /// <summary>Clicks a button and waits for the worker it starts to end.</summary>
        public void Clicar(string botao)
        {
            var anterior = Infra.Tela.Campo<Thread>(Processador, "ThreadPrincipal");
            var controle = Campo<Button>(botao);
            // A button is clicked on its own tab, as a user sees it.
            for (Control pai = controle.Parent; pai != null; pai = pai.Parent)
                if (pai is TabPage)
                    Campo<TabControl>("TabControl").SelectedTab = (TabPage)pai;
            controle.PerformClick();
            var trabalho = Infra.Tela.Campo<Thread>(Processador, "ThreadPrincipal");
            if (trabalho != null && trabalho != anterior && !Infra.Tela.Esperar(() => !trabalho.IsAlive, 120))
                throw new TimeoutException(botao + " did not end");
            Infra.Tela.Processar();
        }

        /// <summary>Executar, one cycle to its end, then Parar.</summary>
        public void Executar()
        {
            Clicar("BtnExecutar");
            Campo<Button>("BtnParar").PerformClick();
        }

        public string LogProdutos
        {
            get { return string.Join("\n", Campo<ListBox>("LbxLogProdutos").Items.Cast<object>()); }
        }

        /// <summary>The debug switches are static: each window starts, and leaves, with them off.</summary>
        private static void DesligarDepuracao()
        {
            ConfigDebug.Fl_Debug = ConfigDebug.Fl_Desenvolvimento = ConfigDebug.Fl_Pedidos = ConfigDebug.Fl_Clientes = ConfigDebug.Fl_Produtos = false;
            Configuracoes.Fl_Debug = false;
        }

        public void Dispose()
        {
            DesligarDepuracao();
            Tela.Dispose();
            Caixas.Dispose();
            Loja.Dispose();
        }
    }
}
