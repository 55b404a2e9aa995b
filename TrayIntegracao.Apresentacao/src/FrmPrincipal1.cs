/*
 * Main window of the integration tool. The constructor builds a ProcessadorSincronizacao and
 * subscribes the form's handlers to its progress, log, status-list, brand-list and stock events
 * before the window appears. On load the form hides four tabs, adds many bindings that tie each
 * option control's Enabled to a checkbox or radio button's Checked, starts a clock timer, creates
 * the process timer and error provider, loads the saved settings, and may start the sync at once.
 * Minimizing hides the window, and closing it deletes the lock file in the application folder.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using TrayIntegracao.Modelo;
using TrayIntegracao.Processador;
using TrayIntegracao.Modelo.JSON;
using TrayIntegracao.Repositorio;
using Brand = TrayIntegracao.Modelo.JSON.Brand;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmPrincipal1 : Form
    {
        /// <summary>
        /// Read at the end of FrmPrincipal_Load: automatic start needs this to be non-null with its
        /// IniciarAutomaticamente set, and it must already be filled when CarregarConfiguracoes
        /// returns.
        /// </summary>
        private ConfiguracaoGeral Configuracao;
        /// <summary>
        /// Created once in the constructor; the form keeps this one instance and its event
        /// subscriptions for the form's whole life.
        /// </summary>
        private ProcessadorSincronizacao processador;
        /// <summary>
        /// Public delegate-typed property of type ProcessadorSincronizacao.Log; no code here
        /// assigns or invokes it.
        /// </summary>
        public ProcessadorSincronizacao.Log FimProcesso { get; set; }
        /// <summary>
        /// Created inline, so it already exists before the constructor body and InitializeComponent
        /// run.
        /// </summary>
        private Conexoes Con = new Conexoes();
        private int intervalo;
        private DateTime UltimaTentativa, UltimaExecucao;
        private List<string> Mensagens = new List<string>();
        private string URLApi = string.Empty;
        private ChaveAcessoWebAPI ChaveAcesso;
        private int opcoesMarcadas = 0;
        private ConfiguracoesAdicionais ConfigAdd;
        private ConfiguracoesAdicionaisCliente ConfigAddCli;
        private string opcao = string.Empty;
        private string TituloJanela = string.Empty;
        private List<string> ListaStatusExtras;
        /// <summary>
        /// Created in FrmPrincipal_Load with its Tick handler attached, but neither Interval nor
        /// Enabled is set there, so it does not tick until other code starts it.
        /// </summary>
        private Timer TimerProcessos;
        /// <summary>
        /// Created in FrmPrincipal_Load with ContainerControl set to this form, so it is null until
        /// Load runs.
        /// </summary>
        private ErrorProvider ProviderError;
        private List<ListaStatus> StatusCadastrados;
        private List<Brand> MarcasCadastradas;
        /// <summary>
        /// One of three flags that must all hold for the automatic start at the end of
        /// FrmPrincipal_Load; it starts false, so a run that never sets it skips auto-start.
        /// </summary>
        private bool isIniatilized = false;
        private List<ListaEstoque> EstoqueDivergentes;
        /// <summary>
        /// Stays null unless InitializeComponent assigns it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The controls below are only declared here; every one must be created by
        /// InitializeComponent before the constructor and Load touch them.
        /// </summary>
        private Panel PanBotoes;
        private TabControl TabControl;
        private TabPage PagPrincipal;
        private TabPage PagLogProdutos;
        private TabPage PagLogPedidos;
        private TabPage PagLogIntegracao;
        private Panel PanSistema;
        private Panel PanTitSistema;
        private Label LblInfoIxvinia2003;
        private Label LblConexao;
        private ComboBox CbxConexoes;
        private Button BtnConexoes;
        private ComboBox CbxEmpresas;
        private Label LblEmpresa;
        private TextBox TxtPosicao;
        private Label LblPosicao;
        private TextBox TxtIntervalo;
        private Label LblIntervalo;
        private Panel PanLojaVirtual;
        private Panel PanTitLoja;
        private Label LblTitLoja;
        private Label LblCodAuth;
        private Label LblUrlApi;
        private Label LblIdLoja;
        private TextBox TxtCodeAuth;
        private TextBox TxtUrlApi;
        private TextBox TxtIdLoja;
        private Button BtnSalvar;
        private Panel PanClientes;
        private Panel PanTitCli;
        private Panel PanPedidos;
        private Panel PanTitPed;
        private Label LblTitPed;
        private Panel PanProdutos;
        private Panel PanTitPro;
        private Label LblTitPro;
        private CheckBox ChkExpProdutos;
        private CheckBox ChkAtualizarEstoque;
        private CheckBox ChkAtualizarPrecos;
        private ComboBox CbxPreco;
        private ComboBox CbxCusto;
        private CheckBox ChkAtualizarCusto;
        private CheckBox ChkPromocao;
        private TextBox TxtLista;
        private MaskedTextBox MskValIni;
        private Label LblValidade;
        private MaskedTextBox MskValFim;
        private Label LblCatPromocao;
        private TextBox TxtCatPromocao;
        private CheckBox ChkImagem;
        private TextBox TxtUrlImagens;
        private CheckBox ChkForcarProdutos;
        private CheckBox ChkForcarVariacoes;
        private CheckBox ChkPedidos;
        private TextBox TxtStatusPed;
        private Label LblDtPedFim;
        private MaskedTextBox MskDtPedFim;
        private MaskedTextBox MskDtPedIni;
        private Label LblDtPedIni;
        private TextBox TxtCodStatusPedImp;
        private Label LblCodStatusPedTray;
        private Button BtnConfigAdd;
        private CheckBox ChkClientes;
        private Label LblDataFim;
        private MaskedTextBox MskDtCliFim;
        private MaskedTextBox MskDtCliIni;
        private Label LblDataIni;
        private TextBox TxtCliStatusPed;
        private Label LblCliStatusPed;
        private Button BtnExecutar;
        private Button BtnParar;
        private Label LblDataAtual;
        private Label LblHora;
        private GroupBox GbxDadosExec;
        private Label LblUltimaTentativa;
        private Label LblUltimaExec;
        private Label LblProcessos;
        private ProgressBar PbProcessos;
        private ListBox LbxLogProdutos;
        private TabPage PagAnuncios;
        private ListBox LbxLogPedidos;
        private DataGridView DgvLogInt;
        private DataGridViewTextBoxColumn ColDataLog;
        private DataGridViewTextBoxColumn ColHoraLog;
        private DataGridViewTextBoxColumn ColOperacao;
        private DataGridViewTextBoxColumn ColTabela;
        private DataGridViewTextBoxColumn ColChave;
        private DataGridViewTextBoxColumn ColObs;
        private Panel PanObs;
        private TextBox TxtObs;
        private Label LblObs;
        private Panel PanFiltros;
        private TextBox TxtChave;
        private Label LblChave;
        private TextBox TxtTabela;
        private Label LblTabela;
        private ComboBox CbxTipoOperacao;
        private Label LblTipoOpr;
        private DateTimePicker DtpLogDtFim;
        private Label LblLogDtFim;
        private DateTimePicker DtpLogDtIni;
        private Label LblDtLogIni;
        private Button BtnFiltrar;
        private Button BtnFechar;
        private CheckBox ChkSomarEstoques;
        private CheckBox ChkSomentePrincipal;
        private TabPage PagOpcoes;
        private GroupBox GbxCategorias;
        private TextBox TxtIdCat;
        private RadioButton RbExluirCat;
        private RadioButton RbDadosCatId;
        private RadioButton RbDadosCat;
        private RadioButton RbCatArvore;
        private GroupBox GbxCaracteristicas;
        private TextBox TxtIdCaract;
        private RadioButton RbDadosCaract;
        private GroupBox GbxStatusPed;
        private TextBox TxtDescStatus;
        private Label LblStatus;
        private TextBox TxtIdStatus;
        private Label LblIdStatus;
        private RadioButton RbCadastrarSta;
        private RadioButton RbConsultaDadosSta;
        private RadioButton RbListagemSta;
        private GroupBox GbxNotasFiscais;
        private RadioButton RbConsultarNF;
        private RadioButton RbListagemNF;
        private GroupBox GbxClientes;
        private RadioButton RbListaEnd;
        private RadioButton RbListaCli;
        private GroupBox GbxMarcas;
        private RadioButton RbListagemMar;
        private GroupBox GbxVariacoes;
        private RadioButton RbListagemVar;
        private GroupBox GbxMercadoLivre;
        private RadioButton RbEtiqML;
        private ComboBox CbxTipoGarantia;
        private Label LblTipoGarantia;
        private Button BtnOpcExtras;
        private TextBox TxtCodStatusPedIxvinia;
        private Label LblCodStatusPedIxvinia;
        private TextBox TxtCodOperacao;
        private Label LblCodOperacaoFiscal;
        private GroupBox GbxProdutos;
        private RadioButton RbNumOri;
        private RadioButton RbNumFab;
        private RadioButton RbCodigo;
        private Button BtnProcOpcoes;
        private CheckBox ChkMercadoLivre;
        private CheckBox ChkMarcas;
        private CheckBox ChkVariacoes;
        private CheckBox ChkCaract;
        private CheckBox ChkCategorias;
        private CheckBox ChkListaClientes;
        private CheckBox ChkImpProdutos;
        private CheckBox ChkStatusPed;
        private CheckBox ChkNotasFiscais;
        private CheckBox ChkExpandirItensComposto;
        private TabPage PagStatusPed;
        private DataGridView DgvListaStatusPed;
        private DataGridViewTextBoxColumn ColIdStatus;
        private DataGridViewTextBoxColumn ColStatus;
        private DataGridViewCheckBoxColumn ColAtivo;
        private Button BtnStatusExtras;
        private ComboBox CbxPlataforma;
        private Label LblPlataforma;
        private TextBox TxtFatorMultiplicador;
        private Label LblFatorMult;
        private NotifyIcon NIcon;
        private Label LblTipoPedido;
        private ComboBox CbxTipoPedido;
        private TabPage PagListaCli;
        private GroupBox GbxListaCli;
        private DataGridView DgvListaCli;
        private Button BtnCondigAddCli;
        private RadioButton RbChecarEstoque;
        private TextBox TxtEmail;
        private Label LblEmail;
        private GroupBox GbxTipoArquivos;
        private RadioButton RbArquivoCSV;
        private RadioButton RbExcel;
        private TextBox TxtPastaExcel;
        private Label LblNomePasta;
        private Label LblNomeArquivo;
        private Button BtnArquivo;
        private TextBox TxtArquivo;
        private Button BtnCarregar;
        private Button BtnProcArq;
        private DataGridView DgvAnuncios;
        private CheckBox ChkCabecalho;
        private RadioButton RbIdProdutoSite;
        private CheckBox ChkIniciarAutomaticamente;
        private CheckBox ChkIgnorarCodListaPromocao;
        private Label LblDebug;
        private Button BtnAddEmpEstoque;
        private TabPage PagImagens;
        private Button BtnImgProcessar;
        private DataGridView DgvImagens;
        private GroupBox GbxArquivoImg;
        private CheckBox ChkImgCabec;
        private Button BtnImgCarregar;
        private TextBox TxtImgArquivo;
        private Button BtnImgArquivo;
        private Label LblImgArquivo;
        private DataGridViewTextBoxColumn ColImgIdTray;
        private DataGridViewTextBoxColumn ColImgProduto;
        private DataGridViewTextBoxColumn ColImgUrl;
        private DataGridViewTextBoxColumn ColResultado;
        private DataGridViewTextBoxColumn ColCodProduto;
        private DataGridViewTextBoxColumn ColCodAnuncio;
        private DataGridViewTextBoxColumn ColCodPlataforma;
        private DataGridViewTextBoxColumn ColRefProdutoSite;
        private DataGridViewTextBoxColumn ColDescricao;
        private DataGridViewTextBoxColumn ColRefTecnica;
        private DataGridViewTextBoxColumn ColRefComercial;
        private DataGridViewTextBoxColumn ColNumFabricante;
        private DataGridViewTextBoxColumn ColIdCategoriaSite;
        private DataGridViewTextBoxColumn ColEmbalagem;
        private DataGridViewTextBoxColumn ColAjustePreco;
        private DataGridViewCheckBoxColumn ColStatusAtivoSite;
        private DataGridViewTextBoxColumn ColTipoAtivacao;
        private DataGridViewTextBoxColumn ColUnidade;
        private DataGridViewTextBoxColumn ColTipoConversao;
        private DataGridViewTextBoxColumn ColFatorConversao;
        private TabPage PagEstoque;
        private DataGridView DgvEstoquePendente;
        private Panel panel1;
        private Button BtnAtuEstoque;
        private DataGridViewTextBoxColumn ColCodIxvinia;
        private DataGridViewTextBoxColumn ColIdTray;
        private DataGridViewTextBoxColumn ColDescProduto;
        private DataGridViewTextBoxColumn ColStatusSite;
        private DataGridViewCheckBoxColumn ColEhKitTray;
        private DataGridViewTextBoxColumn ColQtdIXVINIA;
        private DataGridViewTextBoxColumn ColQtdTray;
        private DataGridViewTextBoxColumn ColUltAtu;
        private Button BtnSalvarLista;
        private TextBox TxtListaPrecoPreferencial;
        private Label LblListaPreferencial;
        private GroupBox GbxStatus;

        public FrmPrincipal1()
        {
            // Must run first: the subscriptions below dereference BtnImgArquivo and the group
            // boxes, which are null until InitializeComponent creates them, so moving it down
            // throws NullReferenceException.
            InitializeComponent();
            processador = new ProcessadorSincronizacao();
            // Subscribing in the constructor, before the form is shown, means events raised during
            // the first run in Load already reach these handlers.
            processador.OnProgresso += ProgressoProcessamento;
            processador.OnLog += ProcessadorOnLog;
            processador.OnLogImagem += ProcessadorLogImagem;
            processador.OnProcessoPed += ProgressoPed;
            processador.OnLogPed += OnLogPed;
            processador.OnProcessoCli += ProgressoCli;
            processador.OnLogCli += OnLogCli;
            processador.OnFimProcesso += OnFimProcesso;
            processador.OnListaStatusPed += OnListaStatusPed;
            processador.OnListaMarcas += OnListaMarca;
            processador.OnListaEstoque += OnListaEstoque;

            // The three image-tab buttons share one handler, so Click_Objetos has to tell them
            // apart by its sender argument.
            BtnImgArquivo.Click += Click_Objetos;
            BtnImgCarregar.Click += Click_Objetos;
            BtnImgProcessar.Click += Click_Objetos;

            // Eleven group boxes share one Paint handler, so a change to Object_Paint affects all
            // of them at once.
            GbxProdutos.Paint += Object_Paint;
            GbxNotasFiscais.Paint += Object_Paint;
            GbxCategorias.Paint += Object_Paint;
            GbxVariacoes.Paint += Object_Paint;
            GbxStatusPed.Paint += Object_Paint;
            GbxMarcas.Paint += Object_Paint;
            GbxCaracteristicas.Paint += Object_Paint;
            GbxClientes.Paint += Object_Paint;
            GbxMercadoLivre.Paint += Object_Paint;
            GbxTipoArquivos.Paint += Object_Paint;
            GbxArquivoImg.Paint += Object_Paint;
        }

        /// <summary>
        /// Order matters here: bindings are set up before the defaults that drive them, and
        /// settings load before the auto-start check.
        /// </summary>
        private void FrmPrincipal_Load(object sender, EventArgs e)
        {
            ExibirProcesso(false);

            // The title is only kept in TituloJanela here and is not assigned to Text in this
            // method.
            TituloJanela = "Integração Loja Virtual - Versão: " + Geral.Versao + " - " + Geral.DataAtual;

            LblDataAtual.Text = "Data Atual: " + DateTime.Now.ToShortDateString();
            LblHora.Text = "Hora Atual: " + DateTime.Now.ToLongTimeString();
            // Removing the pages hides them but the TabPage objects stay in their fields, so they
            // can later be put back with TabPages.Add.
            TabControl.TabPages.Remove(PagLogIntegracao);
            TabControl.TabPages.Remove(PagStatusPed);
            TabControl.TabPages.Remove(PagListaCli);
            TabControl.TabPages.Remove(PagEstoque);
            HabilitarOpcoes();
            // Enum.GetNames returns the names sorted by underlying value, so index 0 below is the
            // member with the lowest value. If the enum had no members, setting SelectedIndex to 0
            // would throw ArgumentOutOfRangeException.
            CbxTipoOperacao.Items.AddRange(Enum.GetNames(typeof(EnumTipoOperacao)));
            CbxTipoOperacao.SelectedIndex = 0;
            // With AutoGenerateColumns off, the grid only shows the columns already declared for
            // it, whatever properties the bound objects have.
            DgvLogInt.AutoGenerateColumns = false;
            TxtTabela.Clear();
            TxtChave.Clear();
            DgvLogInt.DataSource = null;
            TxtObs.Clear();
            // Each binding makes the first control's Enabled follow the named control's Checked,
            // so unchecking a box disables its dependent options. Chains follow Checked, not
            // Enabled: if ChkExpProdutos is unchecked while ChkPromocao is still checked,
            // ChkPromocao turns grey yet TxtLista, MskValIni and MskValFim stay enabled, because
            // they track ChkPromocao.Checked. Adding the same bindings a second time would throw,
            // so this block must run only once.
            ChkSomentePrincipal.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            ChkSomarEstoques.DataBindings.Add("Enabled", ChkAtualizarEstoque, "Checked");
            TxtCatPromocao.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            ChkImagem.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            ChkForcarProdutos.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            ChkForcarVariacoes.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            CbxPreco.DataBindings.Add("Enabled", ChkAtualizarPrecos, "Checked");
            CbxCusto.DataBindings.Add("Enabled", ChkAtualizarCusto, "Checked");
            ChkPromocao.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            TxtLista.DataBindings.Add("Enabled", ChkPromocao, "Checked");
            MskValIni.DataBindings.Add("Enabled", ChkPromocao, "Checked");
            MskValFim.DataBindings.Add("Enabled", ChkPromocao, "Checked");
            TxtUrlImagens.DataBindings.Add("Enabled", ChkImagem, "Checked");
            CbxTipoGarantia.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            BtnOpcExtras.DataBindings.Add("Enabled", ChkExpProdutos, "Checked");
            TxtFatorMultiplicador.DataBindings.Add("Enabled", ChkAtualizarPrecos, "Checked");
            ChkIgnorarCodListaPromocao.DataBindings.Add("Enabled", ChkPromocao, "Checked");
            BtnAddEmpEstoque.DataBindings.Add("Enabled", ChkSomarEstoques, "Checked");
            TxtListaPrecoPreferencial.DataBindings.Add("Enabled", ChkAtualizarPrecos, "Checked");
            TxtStatusPed.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            MskDtPedIni.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            MskDtPedFim.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            TxtCodStatusPedImp.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            BtnConfigAdd.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            TxtCodStatusPedIxvinia.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            TxtCodOperacao.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            ChkExpandirItensComposto.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            BtnStatusExtras.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            CbxTipoPedido.DataBindings.Add("Enabled", ChkPedidos, "Checked");
            MskDtCliIni.DataBindings.Add("Enabled", ChkClientes, "Checked");
            MskDtCliFim.DataBindings.Add("Enabled", ChkClientes, "Checked");
            TxtCliStatusPed.DataBindings.Add("Enabled", ChkClientes, "Checked");
            RbCodigo.DataBindings.Add("Enabled", ChkImpProdutos, "Checked");
            RbNumFab.DataBindings.Add("Enabled", ChkImpProdutos, "Checked");
            RbNumOri.DataBindings.Add("Enabled", ChkImpProdutos, "Checked");
            RbChecarEstoque.DataBindings.Add("Enabled", ChkImpProdutos, "Checked");
            RbIdProdutoSite.DataBindings.Add("Enabled", ChkImpProdutos, "Checked");
            RbCatArvore.DataBindings.Add("Enabled", ChkCategorias, "Checked");
            RbDadosCat.DataBindings.Add("Enabled", ChkCategorias, "Checked");
            RbDadosCatId.DataBindings.Add("Enabled", ChkCategorias, "Checked");
            RbExluirCat.DataBindings.Add("Enabled", ChkCategorias, "Checked");
            TxtIdCat.DataBindings.Add("Enabled", ChkCategorias, "Checked");
            RbDadosCaract.DataBindings.Add("Enabled", ChkCaract, "Checked");
            TxtIdCaract.DataBindings.Add("Enabled", ChkCaract, "Checked");
            RbListagemVar.DataBindings.Add("Enabled", ChkVariacoes, "Checked");
            RbListagemMar.DataBindings.Add("Enabled", ChkMarcas, "Checked");
            RbEtiqML.DataBindings.Add("Enabled", ChkMercadoLivre, "Checked");
            RbListagemNF.DataBindings.Add("Enabled", ChkNotasFiscais, "Checked");
            RbConsultarNF.DataBindings.Add("Enabled", ChkNotasFiscais, "Checked");
            RbListagemSta.DataBindings.Add("Enabled", ChkStatusPed, "Checked");
            RbConsultaDadosSta.DataBindings.Add("Enabled", ChkStatusPed, "Checked");
            RbCadastrarSta.DataBindings.Add("Enabled", ChkStatusPed, "Checked");
            // Bound to the register radio button, so the description box is editable only while
            // that option is selected.
            TxtDescStatus.DataBindings.Add("Enabled", RbCadastrarSta, "Checked");
            // Set directly rather than bound, so the status id box starts disabled whatever the
            // status radio buttons show.
            TxtIdStatus.Enabled = false;
            RbListaCli.DataBindings.Add("Enabled", ChkListaClientes, "Checked");
            RbListaEnd.DataBindings.Add("Enabled", ChkListaClientes, "Checked");
            DgvListaStatusPed.AutoGenerateColumns = false;
            DgvAnuncios.AutoGenerateColumns = false;
            // The binding is added before RbExcel is checked, so setting Checked on the next line
            // also enables the folder box through it.
            TxtPastaExcel.DataBindings.Add("Enabled", RbExcel, "Checked");
            RbExcel.Checked = true;
            ChkCabecalho.Checked = true;
            DgvImagens.AutoGenerateColumns = false;
            ChkImgCabec.Checked = true;
            DgvEstoquePendente.AutoGenerateColumns = false;

            // Kept only in a local variable, so no other method can stop it. Interval is never
            // set, so it ticks at the WinForms Timer default of 100 ms.
            Timer TimerAtual = new Timer();
            TimerAtual.Tick += TimerAtual_Tick;
            TimerAtual.Enabled = true;

            // ContainerControl tells the provider which form hosts the controls it marks with
            // error icons.
            ProviderError = new ErrorProvider {ContainerControl = this};
            TimerProcessos = new Timer();
            TimerProcessos.Tick += TimerProcessos_Tick;
            // This call must come before the checks below, since they read Configuracao and
            // isIniatilized.
            CarregarConfiguracoes();
            // Set after CarregarConfiguracoes, so Stop starts disabled whatever that call did to
            // it.
            BtnParar.Enabled = false;

            // Three conditions must all hold to start at once: the global Modelo.Geral flag,
            // isIniatilized, and the flag in the loaded Configuracao. For example, with the global
            // flag true and isIniatilized false, the method returns here and nothing runs.
            if (!Modelo.Geral.IniciarAutomaticamente || !isIniatilized)
                return;

            // The null check keeps the flag read from throwing if CarregarConfiguracoes left
            // Configuracao unset.
            if (Configuracao != null && Configuracao.IniciarAutomaticamente)
                ExecutarProcessos();
        }

        private void FrmPrincipal_Resize(object sender, EventArgs e)
        {
            // Hiding removes the window from the taskbar as well as the screen, so after this only
            // code that calls Show can bring it back.
            if (WindowState == FormWindowState.Minimized)
                Hide();
        }

        private void FrmPrincipal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // BaseDirectory normally ends in a separator, so the path gets a double backslash,
            // which Windows accepts. File.Delete does not throw when the file is already gone, but
            // it does throw if the file is locked or access is denied, and this handler does not
            // catch that.
            System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"\TrayIntegracaoLock.lck");
        }
    }
}
