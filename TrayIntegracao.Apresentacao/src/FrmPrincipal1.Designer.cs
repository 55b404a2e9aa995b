using System.Windows.Forms;
using System.Drawing;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmPrincipal1 : Form
    {
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrincipal1));
            this.PanBotoes = new System.Windows.Forms.Panel();
            this.GbxDadosExec = new System.Windows.Forms.GroupBox();
            this.PbProcessos = new System.Windows.Forms.ProgressBar();
            this.LblProcessos = new System.Windows.Forms.Label();
            this.LblUltimaTentativa = new System.Windows.Forms.Label();
            this.LblUltimaExec = new System.Windows.Forms.Label();
            this.LblHora = new System.Windows.Forms.Label();
            this.LblDataAtual = new System.Windows.Forms.Label();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.PagPrincipal = new System.Windows.Forms.TabPage();
            this.PanClientes = new System.Windows.Forms.Panel();
            this.TxtCliStatusPed = new System.Windows.Forms.TextBox();
            this.LblCliStatusPed = new System.Windows.Forms.Label();
            this.LblDataFim = new System.Windows.Forms.Label();
            this.MskDtCliFim = new System.Windows.Forms.MaskedTextBox();
            this.MskDtCliIni = new System.Windows.Forms.MaskedTextBox();
            this.LblDataIni = new System.Windows.Forms.Label();
            this.ChkClientes = new System.Windows.Forms.CheckBox();
            this.PanTitCli = new System.Windows.Forms.Panel();
            this.PanPedidos = new System.Windows.Forms.Panel();
            this.CbxTipoPedido = new System.Windows.Forms.ComboBox();
            this.LblTipoPedido = new System.Windows.Forms.Label();
            this.ChkExpandirItensComposto = new System.Windows.Forms.CheckBox();
            this.TxtCodOperacao = new System.Windows.Forms.TextBox();
            this.LblCodOperacaoFiscal = new System.Windows.Forms.Label();
            this.TxtCodStatusPedIxvinia = new System.Windows.Forms.TextBox();
            this.LblCodStatusPedIxvinia = new System.Windows.Forms.Label();
            this.TxtCodStatusPedImp = new System.Windows.Forms.TextBox();
            this.LblCodStatusPedTray = new System.Windows.Forms.Label();
            this.LblDtPedFim = new System.Windows.Forms.Label();
            this.MskDtPedFim = new System.Windows.Forms.MaskedTextBox();
            this.MskDtPedIni = new System.Windows.Forms.MaskedTextBox();
            this.LblDtPedIni = new System.Windows.Forms.Label();
            this.TxtStatusPed = new System.Windows.Forms.TextBox();
            this.ChkPedidos = new System.Windows.Forms.CheckBox();
            this.PanTitPed = new System.Windows.Forms.Panel();
            this.LblTitPed = new System.Windows.Forms.Label();
            this.PanProdutos = new System.Windows.Forms.Panel();
            this.TxtFatorMultiplicador = new System.Windows.Forms.TextBox();
            this.LblFatorMult = new System.Windows.Forms.Label();
            this.CbxTipoGarantia = new System.Windows.Forms.ComboBox();
            this.LblTipoGarantia = new System.Windows.Forms.Label();
            this.ChkSomentePrincipal = new System.Windows.Forms.CheckBox();
            this.ChkSomarEstoques = new System.Windows.Forms.CheckBox();
            this.ChkForcarVariacoes = new System.Windows.Forms.CheckBox();
            this.ChkForcarProdutos = new System.Windows.Forms.CheckBox();
            this.TxtUrlImagens = new System.Windows.Forms.TextBox();
            this.ChkImagem = new System.Windows.Forms.CheckBox();
            this.TxtCatPromocao = new System.Windows.Forms.TextBox();
            this.LblCatPromocao = new System.Windows.Forms.Label();
            this.MskValFim = new System.Windows.Forms.MaskedTextBox();
            this.MskValIni = new System.Windows.Forms.MaskedTextBox();
            this.LblValidade = new System.Windows.Forms.Label();
            this.TxtLista = new System.Windows.Forms.TextBox();
            this.CbxCusto = new System.Windows.Forms.ComboBox();
            this.ChkIgnorarCodListaPromocao = new System.Windows.Forms.CheckBox();
            this.ChkPromocao = new System.Windows.Forms.CheckBox();
            this.ChkAtualizarCusto = new System.Windows.Forms.CheckBox();
            this.CbxPreco = new System.Windows.Forms.ComboBox();
            this.ChkAtualizarPrecos = new System.Windows.Forms.CheckBox();
            this.ChkAtualizarEstoque = new System.Windows.Forms.CheckBox();
            this.ChkExpProdutos = new System.Windows.Forms.CheckBox();
            this.PanTitPro = new System.Windows.Forms.Panel();
            this.LblTitPro = new System.Windows.Forms.Label();
            this.PanLojaVirtual = new System.Windows.Forms.Panel();
            this.ChkIniciarAutomaticamente = new System.Windows.Forms.CheckBox();
            this.TxtEmail = new System.Windows.Forms.TextBox();
            this.LblEmail = new System.Windows.Forms.Label();
            this.LblDebug = new System.Windows.Forms.Label();
            this.TxtCodeAuth = new System.Windows.Forms.TextBox();
            this.TxtUrlApi = new System.Windows.Forms.TextBox();
            this.TxtIdLoja = new System.Windows.Forms.TextBox();
            this.LblCodAuth = new System.Windows.Forms.Label();
            this.LblUrlApi = new System.Windows.Forms.Label();
            this.LblIdLoja = new System.Windows.Forms.Label();
            this.PanTitLoja = new System.Windows.Forms.Panel();
            this.LblTitLoja = new System.Windows.Forms.Label();
            this.PanSistema = new System.Windows.Forms.Panel();
            this.CbxPlataforma = new System.Windows.Forms.ComboBox();
            this.LblPlataforma = new System.Windows.Forms.Label();
            this.TxtIntervalo = new System.Windows.Forms.TextBox();
            this.LblIntervalo = new System.Windows.Forms.Label();
            this.TxtPosicao = new System.Windows.Forms.TextBox();
            this.LblPosicao = new System.Windows.Forms.Label();
            this.CbxEmpresas = new System.Windows.Forms.ComboBox();
            this.LblEmpresa = new System.Windows.Forms.Label();
            this.CbxConexoes = new System.Windows.Forms.ComboBox();
            this.LblConexao = new System.Windows.Forms.Label();
            this.PanTitSistema = new System.Windows.Forms.Panel();
            this.LblInfoIxvinia2003 = new System.Windows.Forms.Label();
            this.PagOpcoes = new System.Windows.Forms.TabPage();
            this.BtnProcOpcoes = new System.Windows.Forms.Button();
            this.GbxProdutos = new System.Windows.Forms.GroupBox();
            this.RbIdProdutoSite = new System.Windows.Forms.RadioButton();
            this.RbChecarEstoque = new System.Windows.Forms.RadioButton();
            this.ChkImpProdutos = new System.Windows.Forms.CheckBox();
            this.RbNumOri = new System.Windows.Forms.RadioButton();
            this.RbNumFab = new System.Windows.Forms.RadioButton();
            this.RbCodigo = new System.Windows.Forms.RadioButton();
            this.GbxMercadoLivre = new System.Windows.Forms.GroupBox();
            this.ChkMercadoLivre = new System.Windows.Forms.CheckBox();
            this.RbEtiqML = new System.Windows.Forms.RadioButton();
            this.GbxStatusPed = new System.Windows.Forms.GroupBox();
            this.ChkStatusPed = new System.Windows.Forms.CheckBox();
            this.TxtDescStatus = new System.Windows.Forms.TextBox();
            this.LblStatus = new System.Windows.Forms.Label();
            this.TxtIdStatus = new System.Windows.Forms.TextBox();
            this.LblIdStatus = new System.Windows.Forms.Label();
            this.RbCadastrarSta = new System.Windows.Forms.RadioButton();
            this.RbConsultaDadosSta = new System.Windows.Forms.RadioButton();
            this.RbListagemSta = new System.Windows.Forms.RadioButton();
            this.GbxNotasFiscais = new System.Windows.Forms.GroupBox();
            this.ChkNotasFiscais = new System.Windows.Forms.CheckBox();
            this.RbConsultarNF = new System.Windows.Forms.RadioButton();
            this.RbListagemNF = new System.Windows.Forms.RadioButton();
            this.GbxClientes = new System.Windows.Forms.GroupBox();
            this.ChkListaClientes = new System.Windows.Forms.CheckBox();
            this.RbListaEnd = new System.Windows.Forms.RadioButton();
            this.RbListaCli = new System.Windows.Forms.RadioButton();
            this.GbxMarcas = new System.Windows.Forms.GroupBox();
            this.ChkMarcas = new System.Windows.Forms.CheckBox();
            this.RbListagemMar = new System.Windows.Forms.RadioButton();
            this.GbxVariacoes = new System.Windows.Forms.GroupBox();
            this.ChkVariacoes = new System.Windows.Forms.CheckBox();
            this.RbListagemVar = new System.Windows.Forms.RadioButton();
            this.GbxCaracteristicas = new System.Windows.Forms.GroupBox();
            this.ChkCaract = new System.Windows.Forms.CheckBox();
            this.TxtIdCaract = new System.Windows.Forms.TextBox();
            this.RbDadosCaract = new System.Windows.Forms.RadioButton();
            this.GbxCategorias = new System.Windows.Forms.GroupBox();
            this.ChkCategorias = new System.Windows.Forms.CheckBox();
            this.TxtIdCat = new System.Windows.Forms.TextBox();
            this.RbExluirCat = new System.Windows.Forms.RadioButton();
            this.RbDadosCatId = new System.Windows.Forms.RadioButton();
            this.RbDadosCat = new System.Windows.Forms.RadioButton();
            this.RbCatArvore = new System.Windows.Forms.RadioButton();
            this.PagAnuncios = new System.Windows.Forms.TabPage();
            this.BtnProcArq = new System.Windows.Forms.Button();
            this.DgvAnuncios = new System.Windows.Forms.DataGridView();
            this.ColCodProduto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCodAnuncio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCodPlataforma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRefProdutoSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDescricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRefTecnica = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRefComercial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColNumFabricante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIdCategoriaSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEmbalagem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAjustePreco = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStatusAtivoSite = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColTipoAtivacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColUnidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTipoConversao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFatorConversao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GbxTipoArquivos = new System.Windows.Forms.GroupBox();
            this.ChkCabecalho = new System.Windows.Forms.CheckBox();
            this.BtnCarregar = new System.Windows.Forms.Button();
            this.TxtArquivo = new System.Windows.Forms.TextBox();
            this.TxtPastaExcel = new System.Windows.Forms.TextBox();
            this.LblNomeArquivo = new System.Windows.Forms.Label();
            this.LblNomePasta = new System.Windows.Forms.Label();
            this.RbArquivoCSV = new System.Windows.Forms.RadioButton();
            this.RbExcel = new System.Windows.Forms.RadioButton();
            this.PagLogProdutos = new System.Windows.Forms.TabPage();
            this.LbxLogProdutos = new System.Windows.Forms.ListBox();
            this.PagLogPedidos = new System.Windows.Forms.TabPage();
            this.LbxLogPedidos = new System.Windows.Forms.ListBox();
            this.PagLogIntegracao = new System.Windows.Forms.TabPage();
            this.DgvLogInt = new System.Windows.Forms.DataGridView();
            this.ColDataLog = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColHoraLog = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOperacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTabela = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColChave = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColObs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanObs = new System.Windows.Forms.Panel();
            this.TxtObs = new System.Windows.Forms.TextBox();
            this.LblObs = new System.Windows.Forms.Label();
            this.PanFiltros = new System.Windows.Forms.Panel();
            this.TxtChave = new System.Windows.Forms.TextBox();
            this.LblChave = new System.Windows.Forms.Label();
            this.TxtTabela = new System.Windows.Forms.TextBox();
            this.LblTabela = new System.Windows.Forms.Label();
            this.CbxTipoOperacao = new System.Windows.Forms.ComboBox();
            this.LblTipoOpr = new System.Windows.Forms.Label();
            this.DtpLogDtFim = new System.Windows.Forms.DateTimePicker();
            this.LblLogDtFim = new System.Windows.Forms.Label();
            this.DtpLogDtIni = new System.Windows.Forms.DateTimePicker();
            this.LblDtLogIni = new System.Windows.Forms.Label();
            this.PagStatusPed = new System.Windows.Forms.TabPage();
            this.DgvListaStatusPed = new System.Windows.Forms.DataGridView();
            this.ColIdStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAtivo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PagListaCli = new System.Windows.Forms.TabPage();
            this.GbxListaCli = new System.Windows.Forms.GroupBox();
            this.DgvListaCli = new System.Windows.Forms.DataGridView();
            this.PagImagens = new System.Windows.Forms.TabPage();
            this.BtnImgProcessar = new System.Windows.Forms.Button();
            this.DgvImagens = new System.Windows.Forms.DataGridView();
            this.ColImgIdTray = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColImgProduto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColImgUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColResultado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GbxArquivoImg = new System.Windows.Forms.GroupBox();
            this.ChkImgCabec = new System.Windows.Forms.CheckBox();
            this.BtnImgCarregar = new System.Windows.Forms.Button();
            this.TxtImgArquivo = new System.Windows.Forms.TextBox();
            this.LblImgArquivo = new System.Windows.Forms.Label();
            this.PagEstoque = new System.Windows.Forms.TabPage();
            this.DgvEstoquePendente = new System.Windows.Forms.DataGridView();
            this.ColCodIxvinia = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColIdTray = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDescProduto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStatusSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEhKitTray = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColQtdIXVINIA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColQtdTray = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColUltAtu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.NIcon = new System.Windows.Forms.NotifyIcon();
            this.TxtListaPrecoPreferencial = new System.Windows.Forms.TextBox();
            this.LblListaPreferencial = new System.Windows.Forms.Label();
            this.GbxStatus = new System.Windows.Forms.GroupBox();
            this.BtnCondigAddCli = new System.Windows.Forms.Button();
            this.BtnStatusExtras = new System.Windows.Forms.Button();
            this.BtnConfigAdd = new System.Windows.Forms.Button();
            this.BtnAddEmpEstoque = new System.Windows.Forms.Button();
            this.BtnOpcExtras = new System.Windows.Forms.Button();
            this.BtnSalvar = new System.Windows.Forms.Button();
            this.BtnConexoes = new System.Windows.Forms.Button();
            this.BtnArquivo = new System.Windows.Forms.Button();
            this.BtnFiltrar = new System.Windows.Forms.Button();
            this.BtnImgArquivo = new System.Windows.Forms.Button();
            this.BtnSalvarLista = new System.Windows.Forms.Button();
            this.BtnAtuEstoque = new System.Windows.Forms.Button();
            this.BtnFechar = new System.Windows.Forms.Button();
            this.BtnParar = new System.Windows.Forms.Button();
            this.BtnExecutar = new System.Windows.Forms.Button();
            this.PanBotoes.SuspendLayout();
            this.GbxDadosExec.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.PagPrincipal.SuspendLayout();
            this.PanClientes.SuspendLayout();
            this.PanTitCli.SuspendLayout();
            this.PanPedidos.SuspendLayout();
            this.PanTitPed.SuspendLayout();
            this.PanProdutos.SuspendLayout();
            this.PanTitPro.SuspendLayout();
            this.PanLojaVirtual.SuspendLayout();
            this.PanTitLoja.SuspendLayout();
            this.PanSistema.SuspendLayout();
            this.PanTitSistema.SuspendLayout();
            this.PagOpcoes.SuspendLayout();
            this.GbxProdutos.SuspendLayout();
            this.GbxMercadoLivre.SuspendLayout();
            this.GbxStatusPed.SuspendLayout();
            this.GbxNotasFiscais.SuspendLayout();
            this.GbxClientes.SuspendLayout();
            this.GbxMarcas.SuspendLayout();
            this.GbxVariacoes.SuspendLayout();
            this.GbxCaracteristicas.SuspendLayout();
            this.GbxCategorias.SuspendLayout();
            this.PagAnuncios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvAnuncios)).BeginInit();
            this.GbxTipoArquivos.SuspendLayout();
            this.PagLogProdutos.SuspendLayout();
            this.PagLogPedidos.SuspendLayout();
            this.PagLogIntegracao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvLogInt)).BeginInit();
            this.PanObs.SuspendLayout();
            this.PanFiltros.SuspendLayout();
            this.PagStatusPed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvListaStatusPed)).BeginInit();
            this.PagListaCli.SuspendLayout();
            this.GbxListaCli.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvListaCli)).BeginInit();
            this.PagImagens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvImagens)).BeginInit();
            this.GbxArquivoImg.SuspendLayout();
            this.PagEstoque.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvEstoquePendente)).BeginInit();
            this.panel1.SuspendLayout();
            this.GbxStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanBotoes
            // 
            this.PanBotoes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.PanBotoes.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PanBotoes.Controls.Add(this.BtnFechar);
            this.PanBotoes.Controls.Add(this.GbxDadosExec);
            this.PanBotoes.Controls.Add(this.LblHora);
            this.PanBotoes.Controls.Add(this.LblDebug);
            this.PanBotoes.Controls.Add(this.LblDataAtual);
            this.PanBotoes.Controls.Add(this.BtnParar);
            this.PanBotoes.Controls.Add(this.BtnExecutar);
            this.PanBotoes.Location = new System.Drawing.Point(12, 558);
            this.PanBotoes.Name = "PanBotoes";
            this.PanBotoes.Size = new System.Drawing.Size(830, 95);
            this.PanBotoes.TabIndex = 1;
            // 
            // GbxDadosExec
            // 
            this.GbxDadosExec.Controls.Add(this.PbProcessos);
            this.GbxDadosExec.Controls.Add(this.LblProcessos);
            this.GbxDadosExec.Controls.Add(this.LblUltimaTentativa);
            this.GbxDadosExec.Controls.Add(this.LblUltimaExec);
            this.GbxDadosExec.Location = new System.Drawing.Point(315, 10);
            this.GbxDadosExec.Name = "GbxDadosExec";
            this.GbxDadosExec.Size = new System.Drawing.Size(501, 76);
            this.GbxDadosExec.TabIndex = 5;
            this.GbxDadosExec.TabStop = false;
            this.GbxDadosExec.Text = "Dados da Execução";
            // 
            // PbProcessos
            // 
            this.PbProcessos.Location = new System.Drawing.Point(179, 38);
            this.PbProcessos.Name = "PbProcessos";
            this.PbProcessos.Size = new System.Drawing.Size(311, 9);
            this.PbProcessos.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.PbProcessos.TabIndex = 3;
            // 
            // LblProcessos
            // 
            this.LblProcessos.AutoSize = true;
            this.LblProcessos.Location = new System.Drawing.Point(176, 20);
            this.LblProcessos.Name = "LblProcessos";
            this.LblProcessos.Size = new System.Drawing.Size(141, 13);
            this.LblProcessos.TabIndex = 2;
            this.LblProcessos.Text = "Aguardando Processamento";
            // 
            // LblUltimaTentativa
            // 
            this.LblUltimaTentativa.Location = new System.Drawing.Point(10, 41);
            this.LblUltimaTentativa.Name = "LblUltimaTentativa";
            this.LblUltimaTentativa.Size = new System.Drawing.Size(156, 31);
            this.LblUltimaTentativa.TabIndex = 1;
            this.LblUltimaTentativa.Text = "Última Tentativa às 12:15:00 - Processo Ativo: Sim";
            // 
            // LblUltimaExec
            // 
            this.LblUltimaExec.AutoSize = true;
            this.LblUltimaExec.Location = new System.Drawing.Point(10, 20);
            this.LblUltimaExec.Name = "LblUltimaExec";
            this.LblUltimaExec.Size = new System.Drawing.Size(149, 13);
            this.LblUltimaExec.TabIndex = 0;
            this.LblUltimaExec.Text = "Última Execução às: 12:15:00";
            // 
            // LblHora
            // 
            this.LblHora.AutoSize = true;
            this.LblHora.Location = new System.Drawing.Point(196, 48);
            this.LblHora.Name = "LblHora";
            this.LblHora.Size = new System.Drawing.Size(105, 13);
            this.LblHora.TabIndex = 4;
            this.LblHora.Text = "Hora Atual: 12:15:00";
            // 
            // LblDataAtual
            // 
            this.LblDataAtual.AutoSize = true;
            this.LblDataAtual.Location = new System.Drawing.Point(13, 48);
            this.LblDataAtual.Name = "LblDataAtual";
            this.LblDataAtual.Size = new System.Drawing.Size(121, 13);
            this.LblDataAtual.TabIndex = 3;
            this.LblDataAtual.Text = "Data Atual: 09/10/2020";
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.PagPrincipal);
            this.TabControl.Controls.Add(this.PagOpcoes);
            this.TabControl.Controls.Add(this.PagAnuncios);
            this.TabControl.Controls.Add(this.PagLogProdutos);
            this.TabControl.Controls.Add(this.PagLogPedidos);
            this.TabControl.Controls.Add(this.PagLogIntegracao);
            this.TabControl.Controls.Add(this.PagStatusPed);
            this.TabControl.Controls.Add(this.PagListaCli);
            this.TabControl.Controls.Add(this.PagImagens);
            this.TabControl.Controls.Add(this.PagEstoque);
            this.TabControl.Location = new System.Drawing.Point(12, 12);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(834, 540);
            this.TabControl.TabIndex = 0;
            // 
            // PagPrincipal
            // 
            this.PagPrincipal.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagPrincipal.Controls.Add(this.PanClientes);
            this.PagPrincipal.Controls.Add(this.PanPedidos);
            this.PagPrincipal.Controls.Add(this.PanProdutos);
            this.PagPrincipal.Controls.Add(this.PanLojaVirtual);
            this.PagPrincipal.Controls.Add(this.PanSistema);
            this.PagPrincipal.Location = new System.Drawing.Point(4, 22);
            this.PagPrincipal.Name = "PagPrincipal";
            this.PagPrincipal.Padding = new System.Windows.Forms.Padding(3);
            this.PagPrincipal.Size = new System.Drawing.Size(826, 514);
            this.PagPrincipal.TabIndex = 0;
            this.PagPrincipal.Text = "Principal";
            // 
            // PanClientes
            // 
            this.PanClientes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanClientes.Controls.Add(this.BtnCondigAddCli);
            this.PanClientes.Controls.Add(this.TxtCliStatusPed);
            this.PanClientes.Controls.Add(this.LblCliStatusPed);
            this.PanClientes.Controls.Add(this.LblDataFim);
            this.PanClientes.Controls.Add(this.MskDtCliFim);
            this.PanClientes.Controls.Add(this.MskDtCliIni);
            this.PanClientes.Controls.Add(this.LblDataIni);
            this.PanClientes.Controls.Add(this.PanTitCli);
            this.PanClientes.Location = new System.Drawing.Point(6, 356);
            this.PanClientes.Name = "PanClientes";
            this.PanClientes.Size = new System.Drawing.Size(400, 148);
            this.PanClientes.TabIndex = 2;
            // 
            // TxtCliStatusPed
            // 
            this.TxtCliStatusPed.Location = new System.Drawing.Point(79, 84);
            this.TxtCliStatusPed.Name = "TxtCliStatusPed";
            this.TxtCliStatusPed.Size = new System.Drawing.Size(113, 20);
            this.TxtCliStatusPed.TabIndex = 6;
            this.TxtCliStatusPed.Tag = "";
            this.TxtCliStatusPed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblCliStatusPed
            // 
            this.LblCliStatusPed.AutoSize = true;
            this.LblCliStatusPed.Location = new System.Drawing.Point(3, 88);
            this.LblCliStatusPed.Name = "LblCliStatusPed";
            this.LblCliStatusPed.Size = new System.Drawing.Size(73, 13);
            this.LblCliStatusPed.TabIndex = 5;
            this.LblCliStatusPed.Text = "Status Pedido";
            // 
            // LblDataFim
            // 
            this.LblDataFim.AutoSize = true;
            this.LblDataFim.Location = new System.Drawing.Point(22, 63);
            this.LblDataFim.Name = "LblDataFim";
            this.LblDataFim.Size = new System.Drawing.Size(55, 13);
            this.LblDataFim.TabIndex = 3;
            this.LblDataFim.Text = "Data Final";
            // 
            // MskDtCliFim
            // 
            this.MskDtCliFim.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtCliFim.Location = new System.Drawing.Point(79, 60);
            this.MskDtCliFim.Mask = "00/00/0000";
            this.MskDtCliFim.Name = "MskDtCliFim";
            this.MskDtCliFim.Size = new System.Drawing.Size(68, 20);
            this.MskDtCliFim.TabIndex = 4;
            this.MskDtCliFim.Tag = "DataFim";
            this.MskDtCliFim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtCliFim.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtCliFim.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // MskDtCliIni
            // 
            this.MskDtCliIni.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtCliIni.Location = new System.Drawing.Point(79, 34);
            this.MskDtCliIni.Mask = "00/00/0000";
            this.MskDtCliIni.Name = "MskDtCliIni";
            this.MskDtCliIni.Size = new System.Drawing.Size(68, 20);
            this.MskDtCliIni.TabIndex = 2;
            this.MskDtCliIni.Tag = "DataIni";
            this.MskDtCliIni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtCliIni.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtCliIni.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblDataIni
            // 
            this.LblDataIni.AutoSize = true;
            this.LblDataIni.Location = new System.Drawing.Point(17, 38);
            this.LblDataIni.Name = "LblDataIni";
            this.LblDataIni.Size = new System.Drawing.Size(60, 13);
            this.LblDataIni.TabIndex = 1;
            this.LblDataIni.Text = "Data Inicial";
            // 
            // ChkClientes
            // 
            this.ChkClientes.AutoSize = true;
            this.ChkClientes.Location = new System.Drawing.Point(5, 3);
            this.ChkClientes.Name = "ChkClientes";
            this.ChkClientes.Size = new System.Drawing.Size(104, 17);
            this.ChkClientes.TabIndex = 0;
            this.ChkClientes.Tag = "Clientes";
            this.ChkClientes.Text = "Importar &Clientes";
            this.ChkClientes.UseVisualStyleBackColor = true;
            this.ChkClientes.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            this.ChkClientes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // PanTitCli
            // 
            this.PanTitCli.BackColor = System.Drawing.Color.Silver;
            this.PanTitCli.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTitCli.Controls.Add(this.ChkClientes);
            this.PanTitCli.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTitCli.Location = new System.Drawing.Point(0, 0);
            this.PanTitCli.Name = "PanTitCli";
            this.PanTitCli.Size = new System.Drawing.Size(396, 24);
            this.PanTitCli.TabIndex = 0;
            // 
            // PanPedidos
            // 
            this.PanPedidos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanPedidos.Controls.Add(this.GbxStatus);
            this.PanPedidos.Controls.Add(this.LblTitPed);
            this.PanPedidos.Controls.Add(this.CbxTipoPedido);
            this.PanPedidos.Controls.Add(this.LblTipoPedido);
            this.PanPedidos.Controls.Add(this.BtnStatusExtras);
            this.PanPedidos.Controls.Add(this.BtnConfigAdd);
            this.PanPedidos.Controls.Add(this.ChkExpandirItensComposto);
            this.PanPedidos.Controls.Add(this.TxtCodOperacao);
            this.PanPedidos.Controls.Add(this.LblCodOperacaoFiscal);
            this.PanPedidos.Controls.Add(this.LblDtPedFim);
            this.PanPedidos.Controls.Add(this.MskDtPedFim);
            this.PanPedidos.Controls.Add(this.MskDtPedIni);
            this.PanPedidos.Controls.Add(this.LblDtPedIni);
            this.PanPedidos.Controls.Add(this.TxtStatusPed);
            this.PanPedidos.Controls.Add(this.PanTitPed);
            this.PanPedidos.Location = new System.Drawing.Point(412, 293);
            this.PanPedidos.Name = "PanPedidos";
            this.PanPedidos.Size = new System.Drawing.Size(401, 211);
            this.PanPedidos.TabIndex = 4;
            // 
            // CbxTipoPedido
            // 
            this.CbxTipoPedido.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxTipoPedido.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxTipoPedido.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxTipoPedido.FormattingEnabled = true;
            this.CbxTipoPedido.Items.AddRange(new object[] {
            "Pedido",
            "Cotação",
            "Pendência"});
            this.CbxTipoPedido.Location = new System.Drawing.Point(295, 60);
            this.CbxTipoPedido.Name = "CbxTipoPedido";
            this.CbxTipoPedido.Size = new System.Drawing.Size(89, 21);
            this.CbxTipoPedido.TabIndex = 7;
            this.CbxTipoPedido.Tag = "Custo";
            // 
            // LblTipoPedido
            // 
            this.LblTipoPedido.AutoSize = true;
            this.LblTipoPedido.Location = new System.Drawing.Point(229, 64);
            this.LblTipoPedido.Name = "LblTipoPedido";
            this.LblTipoPedido.Size = new System.Drawing.Size(64, 13);
            this.LblTipoPedido.TabIndex = 6;
            this.LblTipoPedido.Text = "Tipo Pedido";
            this.LblTipoPedido.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ChkExpandirItensComposto
            // 
            this.ChkExpandirItensComposto.AutoSize = true;
            this.ChkExpandirItensComposto.Location = new System.Drawing.Point(14, 179);
            this.ChkExpandirItensComposto.Name = "ChkExpandirItensComposto";
            this.ChkExpandirItensComposto.Size = new System.Drawing.Size(175, 17);
            this.ChkExpandirItensComposto.TabIndex = 13;
            this.ChkExpandirItensComposto.Tag = "ExpandirItems";
            this.ChkExpandirItensComposto.Text = "Expandir Componentes dos Kits";
            this.ChkExpandirItensComposto.UseVisualStyleBackColor = true;
            // 
            // TxtCodOperacao
            // 
            this.TxtCodOperacao.Location = new System.Drawing.Point(326, 87);
            this.TxtCodOperacao.Name = "TxtCodOperacao";
            this.TxtCodOperacao.Size = new System.Drawing.Size(58, 20);
            this.TxtCodOperacao.TabIndex = 11;
            this.TxtCodOperacao.Tag = "CodOperacao";
            this.TxtCodOperacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblCodOperacaoFiscal
            // 
            this.LblCodOperacaoFiscal.AutoSize = true;
            this.LblCodOperacaoFiscal.Location = new System.Drawing.Point(187, 90);
            this.LblCodOperacaoFiscal.Name = "LblCodOperacaoFiscal";
            this.LblCodOperacaoFiscal.Size = new System.Drawing.Size(135, 13);
            this.LblCodOperacaoFiscal.TabIndex = 10;
            this.LblCodOperacaoFiscal.Text = "Operação Fiscal no Pedido";
            this.LblCodOperacaoFiscal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtCodStatusPedIxvinia
            // 
            this.TxtCodStatusPedIxvinia.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtCodStatusPedIxvinia.Location = new System.Drawing.Point(301, 22);
            this.TxtCodStatusPedIxvinia.Name = "TxtCodStatusPedIxvinia";
            this.TxtCodStatusPedIxvinia.Size = new System.Drawing.Size(58, 20);
            this.TxtCodStatusPedIxvinia.TabIndex = 3;
            this.TxtCodStatusPedIxvinia.Tag = "CodStatusPedIxvinia";
            this.TxtCodStatusPedIxvinia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtCodStatusPedIxvinia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblCodStatusPedIxvinia
            // 
            this.LblCodStatusPedIxvinia.AutoSize = true;
            this.LblCodStatusPedIxvinia.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblCodStatusPedIxvinia.Location = new System.Drawing.Point(209, 25);
            this.LblCodStatusPedIxvinia.Name = "LblCodStatusPedIxvinia";
            this.LblCodStatusPedIxvinia.Size = new System.Drawing.Size(89, 13);
            this.LblCodStatusPedIxvinia.TabIndex = 2;
            this.LblCodStatusPedIxvinia.Text = "Gerado no IXVINIA";
            this.LblCodStatusPedIxvinia.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtCodStatusPedImp
            // 
            this.TxtCodStatusPedImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtCodStatusPedImp.Location = new System.Drawing.Point(107, 22);
            this.TxtCodStatusPedImp.Name = "TxtCodStatusPedImp";
            this.TxtCodStatusPedImp.Size = new System.Drawing.Size(58, 20);
            this.TxtCodStatusPedImp.TabIndex = 1;
            this.TxtCodStatusPedImp.Tag = "CodStatusPedImp";
            this.TxtCodStatusPedImp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtCodStatusPedImp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblCodStatusPedTray
            // 
            this.LblCodStatusPedTray.AutoSize = true;
            this.LblCodStatusPedTray.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblCodStatusPedTray.Location = new System.Drawing.Point(11, 25);
            this.LblCodStatusPedTray.Name = "LblCodStatusPedTray";
            this.LblCodStatusPedTray.Size = new System.Drawing.Size(93, 13);
            this.LblCodStatusPedTray.TabIndex = 0;
            this.LblCodStatusPedTray.Text = "Importado na Tray";
            this.LblCodStatusPedTray.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblDtPedFim
            // 
            this.LblDtPedFim.AutoSize = true;
            this.LblDtPedFim.Location = new System.Drawing.Point(16, 87);
            this.LblDtPedFim.Name = "LblDtPedFim";
            this.LblDtPedFim.Size = new System.Drawing.Size(55, 13);
            this.LblDtPedFim.TabIndex = 8;
            this.LblDtPedFim.Text = "Data Final";
            // 
            // MskDtPedFim
            // 
            this.MskDtPedFim.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtPedFim.Location = new System.Drawing.Point(77, 83);
            this.MskDtPedFim.Mask = "00/00/0000";
            this.MskDtPedFim.Name = "MskDtPedFim";
            this.MskDtPedFim.Size = new System.Drawing.Size(68, 20);
            this.MskDtPedFim.TabIndex = 9;
            this.MskDtPedFim.Tag = "PedFim";
            this.MskDtPedFim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtPedFim.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtPedFim.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // MskDtPedIni
            // 
            this.MskDtPedIni.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtPedIni.Location = new System.Drawing.Point(77, 57);
            this.MskDtPedIni.Mask = "00/00/0000";
            this.MskDtPedIni.Name = "MskDtPedIni";
            this.MskDtPedIni.Size = new System.Drawing.Size(68, 20);
            this.MskDtPedIni.TabIndex = 5;
            this.MskDtPedIni.Tag = "PedIni";
            this.MskDtPedIni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtPedIni.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtPedIni.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblDtPedIni
            // 
            this.LblDtPedIni.AutoSize = true;
            this.LblDtPedIni.Location = new System.Drawing.Point(11, 61);
            this.LblDtPedIni.Name = "LblDtPedIni";
            this.LblDtPedIni.Size = new System.Drawing.Size(60, 13);
            this.LblDtPedIni.TabIndex = 4;
            this.LblDtPedIni.Text = "Data Inicial";
            // 
            // TxtStatusPed
            // 
            this.TxtStatusPed.Location = new System.Drawing.Point(89, 33);
            this.TxtStatusPed.Name = "TxtStatusPed";
            this.TxtStatusPed.Size = new System.Drawing.Size(172, 20);
            this.TxtStatusPed.TabIndex = 2;
            this.TxtStatusPed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkPedidos
            // 
            this.ChkPedidos.AutoSize = true;
            this.ChkPedidos.Location = new System.Drawing.Point(8, 3);
            this.ChkPedidos.Name = "ChkPedidos";
            this.ChkPedidos.Size = new System.Drawing.Size(105, 17);
            this.ChkPedidos.TabIndex = 0;
            this.ChkPedidos.Tag = "Pedidos";
            this.ChkPedidos.Text = "&Importar Pedidos";
            this.ChkPedidos.UseVisualStyleBackColor = true;
            this.ChkPedidos.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            this.ChkPedidos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // PanTitPed
            // 
            this.PanTitPed.BackColor = System.Drawing.Color.Silver;
            this.PanTitPed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTitPed.Controls.Add(this.ChkPedidos);
            this.PanTitPed.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTitPed.Location = new System.Drawing.Point(0, 0);
            this.PanTitPed.Name = "PanTitPed";
            this.PanTitPed.Size = new System.Drawing.Size(397, 24);
            this.PanTitPed.TabIndex = 0;
            // 
            // LblTitPed
            // 
            this.LblTitPed.AutoSize = true;
            this.LblTitPed.Location = new System.Drawing.Point(6, 36);
            this.LblTitPed.Name = "LblTitPed";
            this.LblTitPed.Size = new System.Drawing.Size(77, 13);
            this.LblTitPed.TabIndex = 1;
            this.LblTitPed.Text = "Lista de Status";
            // 
            // PanProdutos
            // 
            this.PanProdutos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanProdutos.Controls.Add(this.TxtListaPrecoPreferencial);
            this.PanProdutos.Controls.Add(this.LblListaPreferencial);
            this.PanProdutos.Controls.Add(this.BtnAddEmpEstoque);
            this.PanProdutos.Controls.Add(this.TxtFatorMultiplicador);
            this.PanProdutos.Controls.Add(this.LblFatorMult);
            this.PanProdutos.Controls.Add(this.BtnOpcExtras);
            this.PanProdutos.Controls.Add(this.CbxTipoGarantia);
            this.PanProdutos.Controls.Add(this.LblTipoGarantia);
            this.PanProdutos.Controls.Add(this.ChkSomentePrincipal);
            this.PanProdutos.Controls.Add(this.ChkSomarEstoques);
            this.PanProdutos.Controls.Add(this.ChkForcarVariacoes);
            this.PanProdutos.Controls.Add(this.ChkForcarProdutos);
            this.PanProdutos.Controls.Add(this.TxtUrlImagens);
            this.PanProdutos.Controls.Add(this.ChkImagem);
            this.PanProdutos.Controls.Add(this.TxtCatPromocao);
            this.PanProdutos.Controls.Add(this.LblCatPromocao);
            this.PanProdutos.Controls.Add(this.MskValFim);
            this.PanProdutos.Controls.Add(this.MskValIni);
            this.PanProdutos.Controls.Add(this.LblValidade);
            this.PanProdutos.Controls.Add(this.TxtLista);
            this.PanProdutos.Controls.Add(this.CbxCusto);
            this.PanProdutos.Controls.Add(this.ChkIgnorarCodListaPromocao);
            this.PanProdutos.Controls.Add(this.ChkPromocao);
            this.PanProdutos.Controls.Add(this.ChkAtualizarCusto);
            this.PanProdutos.Controls.Add(this.CbxPreco);
            this.PanProdutos.Controls.Add(this.ChkAtualizarPrecos);
            this.PanProdutos.Controls.Add(this.ChkAtualizarEstoque);
            this.PanProdutos.Controls.Add(this.PanTitPro);
            this.PanProdutos.Location = new System.Drawing.Point(412, 6);
            this.PanProdutos.Name = "PanProdutos";
            this.PanProdutos.Size = new System.Drawing.Size(401, 281);
            this.PanProdutos.TabIndex = 3;
            // 
            // TxtFatorMultiplicador
            // 
            this.TxtFatorMultiplicador.Location = new System.Drawing.Point(327, 108);
            this.TxtFatorMultiplicador.Name = "TxtFatorMultiplicador";
            this.TxtFatorMultiplicador.Size = new System.Drawing.Size(57, 20);
            this.TxtFatorMultiplicador.TabIndex = 14;
            this.TxtFatorMultiplicador.Tag = "IdSubCat";
            this.TxtFatorMultiplicador.Text = "0";
            this.TxtFatorMultiplicador.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtFatorMultiplicador.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblFatorMult
            // 
            this.LblFatorMult.AutoSize = true;
            this.LblFatorMult.Location = new System.Drawing.Point(259, 111);
            this.LblFatorMult.Name = "LblFatorMult";
            this.LblFatorMult.Size = new System.Drawing.Size(66, 13);
            this.LblFatorMult.TabIndex = 13;
            this.LblFatorMult.Text = "Multiplicador";
            // 
            // CbxTipoGarantia
            // 
            this.CbxTipoGarantia.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxTipoGarantia.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxTipoGarantia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxTipoGarantia.FormattingEnabled = true;
            this.CbxTipoGarantia.Items.AddRange(new object[] {
            "Dias",
            "Meses"});
            this.CbxTipoGarantia.Location = new System.Drawing.Point(327, 30);
            this.CbxTipoGarantia.Name = "CbxTipoGarantia";
            this.CbxTipoGarantia.Size = new System.Drawing.Size(57, 21);
            this.CbxTipoGarantia.TabIndex = 3;
            this.CbxTipoGarantia.TabStop = false;
            this.CbxTipoGarantia.Tag = "TiposProduto";
            // 
            // LblTipoGarantia
            // 
            this.LblTipoGarantia.AutoSize = true;
            this.LblTipoGarantia.Location = new System.Drawing.Point(261, 34);
            this.LblTipoGarantia.Name = "LblTipoGarantia";
            this.LblTipoGarantia.Size = new System.Drawing.Size(64, 13);
            this.LblTipoGarantia.TabIndex = 2;
            this.LblTipoGarantia.Text = "Garantia em";
            // 
            // ChkSomentePrincipal
            // 
            this.ChkSomentePrincipal.AutoSize = true;
            this.ChkSomentePrincipal.Location = new System.Drawing.Point(9, 32);
            this.ChkSomentePrincipal.Name = "ChkSomentePrincipal";
            this.ChkSomentePrincipal.Size = new System.Drawing.Size(151, 17);
            this.ChkSomentePrincipal.TabIndex = 1;
            this.ChkSomentePrincipal.Tag = "SomentePrincipal";
            this.ChkSomentePrincipal.Text = "Somente Produto Principal";
            this.ChkSomentePrincipal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ChkSomentePrincipal.UseVisualStyleBackColor = true;
            // 
            // ChkSomarEstoques
            // 
            this.ChkSomarEstoques.AutoSize = true;
            this.ChkSomarEstoques.Location = new System.Drawing.Point(119, 58);
            this.ChkSomarEstoques.Name = "ChkSomarEstoques";
            this.ChkSomarEstoques.Size = new System.Drawing.Size(103, 17);
            this.ChkSomarEstoques.TabIndex = 5;
            this.ChkSomarEstoques.Tag = "SomarEstoques";
            this.ChkSomarEstoques.Text = "&Somar Estoques";
            this.ChkSomarEstoques.UseVisualStyleBackColor = true;
            // 
            // ChkForcarVariacoes
            // 
            this.ChkForcarVariacoes.AutoSize = true;
            this.ChkForcarVariacoes.Location = new System.Drawing.Point(9, 253);
            this.ChkForcarVariacoes.Name = "ChkForcarVariacoes";
            this.ChkForcarVariacoes.Size = new System.Drawing.Size(164, 17);
            this.ChkForcarVariacoes.TabIndex = 26;
            this.ChkForcarVariacoes.Tag = "Variacoes";
            this.ChkForcarVariacoes.Text = "Forçar Atualização &Variações";
            this.ChkForcarVariacoes.UseVisualStyleBackColor = true;
            this.ChkForcarVariacoes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkForcarProdutos
            // 
            this.ChkForcarProdutos.AutoSize = true;
            this.ChkForcarProdutos.Location = new System.Drawing.Point(9, 234);
            this.ChkForcarProdutos.Name = "ChkForcarProdutos";
            this.ChkForcarProdutos.Size = new System.Drawing.Size(159, 17);
            this.ChkForcarProdutos.TabIndex = 25;
            this.ChkForcarProdutos.Tag = "Todos";
            this.ChkForcarProdutos.Text = "&Forçar Atualização Produtos";
            this.ChkForcarProdutos.UseVisualStyleBackColor = true;
            this.ChkForcarProdutos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // TxtUrlImagens
            // 
            this.TxtUrlImagens.Location = new System.Drawing.Point(8, 204);
            this.TxtUrlImagens.Name = "TxtUrlImagens";
            this.TxtUrlImagens.Size = new System.Drawing.Size(376, 20);
            this.TxtUrlImagens.TabIndex = 24;
            this.TxtUrlImagens.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkImagem
            // 
            this.ChkImagem.AutoSize = true;
            this.ChkImagem.Location = new System.Drawing.Point(9, 185);
            this.ChkImagem.Name = "ChkImagem";
            this.ChkImagem.Size = new System.Drawing.Size(154, 17);
            this.ChkImagem.TabIndex = 23;
            this.ChkImagem.Tag = "Imagens";
            this.ChkImagem.Text = "Enviar Imagens do Produto";
            this.ChkImagem.UseVisualStyleBackColor = true;
            this.ChkImagem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // TxtCatPromocao
            // 
            this.TxtCatPromocao.Location = new System.Drawing.Point(112, 159);
            this.TxtCatPromocao.Name = "TxtCatPromocao";
            this.TxtCatPromocao.Size = new System.Drawing.Size(38, 20);
            this.TxtCatPromocao.TabIndex = 20;
            this.TxtCatPromocao.Tag = "IdCatPromocao";
            this.TxtCatPromocao.Text = "0";
            this.TxtCatPromocao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtCatPromocao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblCatPromocao
            // 
            this.LblCatPromocao.AutoSize = true;
            this.LblCatPromocao.Location = new System.Drawing.Point(8, 162);
            this.LblCatPromocao.Name = "LblCatPromocao";
            this.LblCatPromocao.Size = new System.Drawing.Size(103, 13);
            this.LblCatPromocao.TabIndex = 19;
            this.LblCatPromocao.Text = "Categoria Promoção";
            // 
            // MskValFim
            // 
            this.MskValFim.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskValFim.Location = new System.Drawing.Point(316, 134);
            this.MskValFim.Mask = "00/00/0000";
            this.MskValFim.Name = "MskValFim";
            this.MskValFim.Size = new System.Drawing.Size(68, 20);
            this.MskValFim.TabIndex = 18;
            this.MskValFim.Tag = "ValFim";
            this.MskValFim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskValFim.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskValFim.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // MskValIni
            // 
            this.MskValIni.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskValIni.Location = new System.Drawing.Point(244, 134);
            this.MskValIni.Mask = "00/00/0000";
            this.MskValIni.Name = "MskValIni";
            this.MskValIni.Size = new System.Drawing.Size(68, 20);
            this.MskValIni.TabIndex = 17;
            this.MskValIni.Tag = "ValIni";
            this.MskValIni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskValIni.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskValIni.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblValidade
            // 
            this.LblValidade.AutoSize = true;
            this.LblValidade.Location = new System.Drawing.Point(143, 138);
            this.LblValidade.Name = "LblValidade";
            this.LblValidade.Size = new System.Drawing.Size(99, 13);
            this.LblValidade.TabIndex = 16;
            this.LblValidade.Text = "Validade Promoção";
            // 
            // TxtLista
            // 
            this.TxtLista.Location = new System.Drawing.Point(346, 159);
            this.TxtLista.Name = "TxtLista";
            this.TxtLista.Size = new System.Drawing.Size(38, 20);
            this.TxtLista.TabIndex = 22;
            this.TxtLista.Tag = "CodLista";
            this.TxtLista.Text = "0";
            this.TxtLista.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtLista.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // CbxCusto
            // 
            this.CbxCusto.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxCusto.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxCusto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxCusto.FormattingEnabled = true;
            this.CbxCusto.Items.AddRange(new object[] {
            "Custo Atual",
            "Custo Médio",
            "Últ. Compra"});
            this.CbxCusto.Location = new System.Drawing.Point(295, 81);
            this.CbxCusto.Name = "CbxCusto";
            this.CbxCusto.Size = new System.Drawing.Size(89, 21);
            this.CbxCusto.TabIndex = 10;
            this.CbxCusto.Tag = "Custo";
            this.CbxCusto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkIgnorarCodListaPromocao
            // 
            this.ChkIgnorarCodListaPromocao.AutoSize = true;
            this.ChkIgnorarCodListaPromocao.Location = new System.Drawing.Point(184, 161);
            this.ChkIgnorarCodListaPromocao.Name = "ChkIgnorarCodListaPromocao";
            this.ChkIgnorarCodListaPromocao.Size = new System.Drawing.Size(160, 17);
            this.ChkIgnorarCodListaPromocao.TabIndex = 21;
            this.ChkIgnorarCodListaPromocao.Tag = "IgnorarLista";
            this.ChkIgnorarCodListaPromocao.Text = "Ignorar Cód. Lista Promoção";
            this.ChkIgnorarCodListaPromocao.UseVisualStyleBackColor = true;
            this.ChkIgnorarCodListaPromocao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkPromocao
            // 
            this.ChkPromocao.AutoSize = true;
            this.ChkPromocao.Location = new System.Drawing.Point(9, 137);
            this.ChkPromocao.Name = "ChkPromocao";
            this.ChkPromocao.Size = new System.Drawing.Size(114, 17);
            this.ChkPromocao.TabIndex = 15;
            this.ChkPromocao.Tag = "Promocao";
            this.ChkPromocao.Text = "&Lista de Promoção";
            this.ChkPromocao.UseVisualStyleBackColor = true;
            this.ChkPromocao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkAtualizarCusto
            // 
            this.ChkAtualizarCusto.AutoSize = true;
            this.ChkAtualizarCusto.Location = new System.Drawing.Point(197, 84);
            this.ChkAtualizarCusto.Name = "ChkAtualizarCusto";
            this.ChkAtualizarCusto.Size = new System.Drawing.Size(96, 17);
            this.ChkAtualizarCusto.TabIndex = 9;
            this.ChkAtualizarCusto.Tag = "AtualizarCusto";
            this.ChkAtualizarCusto.Text = "Atualizar Custo";
            this.ChkAtualizarCusto.UseVisualStyleBackColor = true;
            this.ChkAtualizarCusto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // CbxPreco
            // 
            this.CbxPreco.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxPreco.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxPreco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxPreco.FormattingEnabled = true;
            this.CbxPreco.Items.AddRange(new object[] {
            "Nenhum",
            "Preço 1",
            "Preço 2",
            "Preço 3",
            "Preço 4",
            "Preço 5"});
            this.CbxPreco.Location = new System.Drawing.Point(112, 81);
            this.CbxPreco.Name = "CbxPreco";
            this.CbxPreco.Size = new System.Drawing.Size(72, 21);
            this.CbxPreco.TabIndex = 8;
            this.CbxPreco.Tag = "Preco";
            this.CbxPreco.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkAtualizarPrecos
            // 
            this.ChkAtualizarPrecos.AutoSize = true;
            this.ChkAtualizarPrecos.Location = new System.Drawing.Point(9, 84);
            this.ChkAtualizarPrecos.Name = "ChkAtualizarPrecos";
            this.ChkAtualizarPrecos.Size = new System.Drawing.Size(102, 17);
            this.ChkAtualizarPrecos.TabIndex = 7;
            this.ChkAtualizarPrecos.Tag = "AtualizarPrecos";
            this.ChkAtualizarPrecos.Text = "Atuali&zar Preços";
            this.ChkAtualizarPrecos.UseVisualStyleBackColor = true;
            this.ChkAtualizarPrecos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkAtualizarEstoque
            // 
            this.ChkAtualizarEstoque.AutoSize = true;
            this.ChkAtualizarEstoque.Location = new System.Drawing.Point(9, 58);
            this.ChkAtualizarEstoque.Name = "ChkAtualizarEstoque";
            this.ChkAtualizarEstoque.Size = new System.Drawing.Size(108, 17);
            this.ChkAtualizarEstoque.TabIndex = 4;
            this.ChkAtualizarEstoque.Tag = "AtualizarEstoque";
            this.ChkAtualizarEstoque.Text = "&Atualizar Estoque";
            this.ChkAtualizarEstoque.UseVisualStyleBackColor = true;
            this.ChkAtualizarEstoque.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // ChkExpProdutos
            // 
            this.ChkExpProdutos.AutoSize = true;
            this.ChkExpProdutos.Location = new System.Drawing.Point(9, 3);
            this.ChkExpProdutos.Name = "ChkExpProdutos";
            this.ChkExpProdutos.Size = new System.Drawing.Size(110, 17);
            this.ChkExpProdutos.TabIndex = 0;
            this.ChkExpProdutos.Tag = "Produtos";
            this.ChkExpProdutos.Text = "E&xportar Produtos";
            this.ChkExpProdutos.UseVisualStyleBackColor = true;
            this.ChkExpProdutos.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            this.ChkExpProdutos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // PanTitPro
            // 
            this.PanTitPro.BackColor = System.Drawing.Color.Silver;
            this.PanTitPro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTitPro.Controls.Add(this.LblTitPro);
            this.PanTitPro.Controls.Add(this.ChkExpProdutos);
            this.PanTitPro.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTitPro.Location = new System.Drawing.Point(0, 0);
            this.PanTitPro.Name = "PanTitPro";
            this.PanTitPro.Size = new System.Drawing.Size(397, 24);
            this.PanTitPro.TabIndex = 0;
            // 
            // LblTitPro
            // 
            this.LblTitPro.AutoSize = true;
            this.LblTitPro.Location = new System.Drawing.Point(249, 4);
            this.LblTitPro.Name = "LblTitPro";
            this.LblTitPro.Size = new System.Drawing.Size(122, 13);
            this.LblTitPro.TabIndex = 1;
            this.LblTitPro.Text = "Operações com Produto";
            this.LblTitPro.Visible = false;
            // 
            // PanLojaVirtual
            // 
            this.PanLojaVirtual.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanLojaVirtual.Controls.Add(this.ChkIniciarAutomaticamente);
            this.PanLojaVirtual.Controls.Add(this.TxtEmail);
            this.PanLojaVirtual.Controls.Add(this.LblEmail);
            this.PanLojaVirtual.Controls.Add(this.BtnSalvar);
            this.PanLojaVirtual.Controls.Add(this.TxtCodeAuth);
            this.PanLojaVirtual.Controls.Add(this.TxtUrlApi);
            this.PanLojaVirtual.Controls.Add(this.TxtIdLoja);
            this.PanLojaVirtual.Controls.Add(this.LblCodAuth);
            this.PanLojaVirtual.Controls.Add(this.LblUrlApi);
            this.PanLojaVirtual.Controls.Add(this.LblIdLoja);
            this.PanLojaVirtual.Controls.Add(this.PanTitLoja);
            this.PanLojaVirtual.Location = new System.Drawing.Point(6, 153);
            this.PanLojaVirtual.Name = "PanLojaVirtual";
            this.PanLojaVirtual.Size = new System.Drawing.Size(400, 197);
            this.PanLojaVirtual.TabIndex = 1;
            // 
            // ChkIniciarAutomaticamente
            // 
            this.ChkIniciarAutomaticamente.AutoSize = true;
            this.ChkIniciarAutomaticamente.Location = new System.Drawing.Point(14, 159);
            this.ChkIniciarAutomaticamente.Name = "ChkIniciarAutomaticamente";
            this.ChkIniciarAutomaticamente.Size = new System.Drawing.Size(139, 17);
            this.ChkIniciarAutomaticamente.TabIndex = 9;
            this.ChkIniciarAutomaticamente.Text = "Iniciar Automaticamente";
            this.ChkIniciarAutomaticamente.UseVisualStyleBackColor = true;
            // 
            // TxtEmail
            // 
            this.TxtEmail.Location = new System.Drawing.Point(11, 124);
            this.TxtEmail.Name = "TxtEmail";
            this.TxtEmail.Size = new System.Drawing.Size(372, 20);
            this.TxtEmail.TabIndex = 8;
            this.TxtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblEmail
            // 
            this.LblEmail.AutoSize = true;
            this.LblEmail.Location = new System.Drawing.Point(11, 108);
            this.LblEmail.Name = "LblEmail";
            this.LblEmail.Size = new System.Drawing.Size(247, 13);
            this.LblEmail.TabIndex = 7;
            this.LblEmail.Text = "Endereço de e-mail para envio de relatório de erros";
            // 
            // LblDebug
            // 
            this.LblDebug.AutoSize = true;
            this.LblDebug.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDebug.ForeColor = System.Drawing.Color.Red;
            this.LblDebug.Location = new System.Drawing.Point(115, 73);
            this.LblDebug.Name = "LblDebug";
            this.LblDebug.Size = new System.Drawing.Size(91, 13);
            this.LblDebug.TabIndex = 6;
            this.LblDebug.Text = "Debug Ativado";
            this.LblDebug.Visible = false;
            // 
            // TxtCodeAuth
            // 
            this.TxtCodeAuth.Location = new System.Drawing.Point(71, 84);
            this.TxtCodeAuth.Name = "TxtCodeAuth";
            this.TxtCodeAuth.Size = new System.Drawing.Size(312, 20);
            this.TxtCodeAuth.TabIndex = 6;
            this.TxtCodeAuth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // TxtUrlApi
            // 
            this.TxtUrlApi.Location = new System.Drawing.Point(71, 58);
            this.TxtUrlApi.Name = "TxtUrlApi";
            this.TxtUrlApi.Size = new System.Drawing.Size(312, 20);
            this.TxtUrlApi.TabIndex = 4;
            this.TxtUrlApi.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // TxtIdLoja
            // 
            this.TxtIdLoja.Location = new System.Drawing.Point(71, 32);
            this.TxtIdLoja.Name = "TxtIdLoja";
            this.TxtIdLoja.Size = new System.Drawing.Size(100, 20);
            this.TxtIdLoja.TabIndex = 2;
            this.TxtIdLoja.Tag = "IdLoja";
            this.TxtIdLoja.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtIdLoja.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblCodAuth
            // 
            this.LblCodAuth.AutoSize = true;
            this.LblCodAuth.Location = new System.Drawing.Point(11, 88);
            this.LblCodAuth.Name = "LblCodAuth";
            this.LblCodAuth.Size = new System.Drawing.Size(57, 13);
            this.LblCodAuth.TabIndex = 5;
            this.LblCodAuth.Text = "Code Auth";
            // 
            // LblUrlApi
            // 
            this.LblUrlApi.AutoSize = true;
            this.LblUrlApi.Location = new System.Drawing.Point(30, 62);
            this.LblUrlApi.Name = "LblUrlApi";
            this.LblUrlApi.Size = new System.Drawing.Size(38, 13);
            this.LblUrlApi.TabIndex = 3;
            this.LblUrlApi.Text = "Url Api";
            // 
            // LblIdLoja
            // 
            this.LblIdLoja.AutoSize = true;
            this.LblIdLoja.Location = new System.Drawing.Point(29, 36);
            this.LblIdLoja.Name = "LblIdLoja";
            this.LblIdLoja.Size = new System.Drawing.Size(39, 13);
            this.LblIdLoja.TabIndex = 1;
            this.LblIdLoja.Text = "Id Loja";
            // 
            // PanTitLoja
            // 
            this.PanTitLoja.BackColor = System.Drawing.Color.Silver;
            this.PanTitLoja.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTitLoja.Controls.Add(this.LblTitLoja);
            this.PanTitLoja.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTitLoja.Location = new System.Drawing.Point(0, 0);
            this.PanTitLoja.Name = "PanTitLoja";
            this.PanTitLoja.Size = new System.Drawing.Size(396, 24);
            this.PanTitLoja.TabIndex = 0;
            // 
            // LblTitLoja
            // 
            this.LblTitLoja.AutoSize = true;
            this.LblTitLoja.Location = new System.Drawing.Point(7, 4);
            this.LblTitLoja.Name = "LblTitLoja";
            this.LblTitLoja.Size = new System.Drawing.Size(181, 13);
            this.LblTitLoja.TabIndex = 0;
            this.LblTitLoja.Text = "Conexão Loja Virtual - Configurações";
            // 
            // PanSistema
            // 
            this.PanSistema.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanSistema.Controls.Add(this.CbxPlataforma);
            this.PanSistema.Controls.Add(this.LblPlataforma);
            this.PanSistema.Controls.Add(this.TxtIntervalo);
            this.PanSistema.Controls.Add(this.LblIntervalo);
            this.PanSistema.Controls.Add(this.TxtPosicao);
            this.PanSistema.Controls.Add(this.LblPosicao);
            this.PanSistema.Controls.Add(this.CbxEmpresas);
            this.PanSistema.Controls.Add(this.LblEmpresa);
            this.PanSistema.Controls.Add(this.BtnConexoes);
            this.PanSistema.Controls.Add(this.CbxConexoes);
            this.PanSistema.Controls.Add(this.LblConexao);
            this.PanSistema.Controls.Add(this.PanTitSistema);
            this.PanSistema.Location = new System.Drawing.Point(6, 6);
            this.PanSistema.Name = "PanSistema";
            this.PanSistema.Size = new System.Drawing.Size(400, 141);
            this.PanSistema.TabIndex = 0;
            // 
            // CbxPlataforma
            // 
            this.CbxPlataforma.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxPlataforma.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxPlataforma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxPlataforma.FormattingEnabled = true;
            this.CbxPlataforma.Location = new System.Drawing.Point(66, 59);
            this.CbxPlataforma.Name = "CbxPlataforma";
            this.CbxPlataforma.Size = new System.Drawing.Size(317, 21);
            this.CbxPlataforma.TabIndex = 5;
            this.CbxPlataforma.Tag = "Plataformas";
            this.CbxPlataforma.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_Objeto);
            // 
            // LblPlataforma
            // 
            this.LblPlataforma.AutoSize = true;
            this.LblPlataforma.Location = new System.Drawing.Point(7, 62);
            this.LblPlataforma.Name = "LblPlataforma";
            this.LblPlataforma.Size = new System.Drawing.Size(57, 13);
            this.LblPlataforma.TabIndex = 4;
            this.LblPlataforma.Text = "Plataforma";
            // 
            // TxtIntervalo
            // 
            this.TxtIntervalo.Location = new System.Drawing.Point(344, 112);
            this.TxtIntervalo.Name = "TxtIntervalo";
            this.TxtIntervalo.Size = new System.Drawing.Size(39, 20);
            this.TxtIntervalo.TabIndex = 11;
            this.TxtIntervalo.Tag = "Intervalo";
            this.TxtIntervalo.Text = "1";
            this.TxtIntervalo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtIntervalo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblIntervalo
            // 
            this.LblIntervalo.AutoSize = true;
            this.LblIntervalo.Location = new System.Drawing.Point(236, 115);
            this.LblIntervalo.Name = "LblIntervalo";
            this.LblIntervalo.Size = new System.Drawing.Size(106, 13);
            this.LblIntervalo.TabIndex = 10;
            this.LblIntervalo.Text = "Verificar a cada (min)";
            // 
            // TxtPosicao
            // 
            this.TxtPosicao.Location = new System.Drawing.Point(66, 112);
            this.TxtPosicao.Name = "TxtPosicao";
            this.TxtPosicao.Size = new System.Drawing.Size(63, 20);
            this.TxtPosicao.TabIndex = 9;
            this.TxtPosicao.Tag = "Posicao";
            this.TxtPosicao.Text = "0";
            this.TxtPosicao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtPosicao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblPosicao
            // 
            this.LblPosicao.AutoSize = true;
            this.LblPosicao.Location = new System.Drawing.Point(19, 115);
            this.LblPosicao.Name = "LblPosicao";
            this.LblPosicao.Size = new System.Drawing.Size(45, 13);
            this.LblPosicao.TabIndex = 8;
            this.LblPosicao.Text = "Posição";
            // 
            // CbxEmpresas
            // 
            this.CbxEmpresas.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxEmpresas.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxEmpresas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxEmpresas.FormattingEnabled = true;
            this.CbxEmpresas.Location = new System.Drawing.Point(66, 86);
            this.CbxEmpresas.Name = "CbxEmpresas";
            this.CbxEmpresas.Size = new System.Drawing.Size(317, 21);
            this.CbxEmpresas.TabIndex = 7;
            this.CbxEmpresas.Tag = "Empresas";
            this.CbxEmpresas.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_Objeto);
            this.CbxEmpresas.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblEmpresa
            // 
            this.LblEmpresa.AutoSize = true;
            this.LblEmpresa.Location = new System.Drawing.Point(16, 90);
            this.LblEmpresa.Name = "LblEmpresa";
            this.LblEmpresa.Size = new System.Drawing.Size(48, 13);
            this.LblEmpresa.TabIndex = 6;
            this.LblEmpresa.Text = "Empresa";
            // 
            // CbxConexoes
            // 
            this.CbxConexoes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxConexoes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxConexoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxConexoes.FormattingEnabled = true;
            this.CbxConexoes.Location = new System.Drawing.Point(66, 32);
            this.CbxConexoes.Name = "CbxConexoes";
            this.CbxConexoes.Size = new System.Drawing.Size(289, 21);
            this.CbxConexoes.TabIndex = 2;
            this.CbxConexoes.Tag = "Conexoes";
            this.CbxConexoes.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_Objeto);
            this.CbxConexoes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblConexao
            // 
            this.LblConexao.AutoSize = true;
            this.LblConexao.Location = new System.Drawing.Point(15, 35);
            this.LblConexao.Name = "LblConexao";
            this.LblConexao.Size = new System.Drawing.Size(49, 13);
            this.LblConexao.TabIndex = 1;
            this.LblConexao.Text = "Conexão";
            // 
            // PanTitSistema
            // 
            this.PanTitSistema.BackColor = System.Drawing.Color.Silver;
            this.PanTitSistema.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTitSistema.Controls.Add(this.LblInfoIxvinia2003);
            this.PanTitSistema.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTitSistema.Location = new System.Drawing.Point(0, 0);
            this.PanTitSistema.Name = "PanTitSistema";
            this.PanTitSistema.Size = new System.Drawing.Size(396, 24);
            this.PanTitSistema.TabIndex = 0;
            // 
            // LblInfoIxvinia2003
            // 
            this.LblInfoIxvinia2003.AutoSize = true;
            this.LblInfoIxvinia2003.Location = new System.Drawing.Point(7, 4);
            this.LblInfoIxvinia2003.Name = "LblInfoIxvinia2003";
            this.LblInfoIxvinia2003.Size = new System.Drawing.Size(182, 13);
            this.LblInfoIxvinia2003.TabIndex = 0;
            this.LblInfoIxvinia2003.Text = "Conexão IXVINIA2003 - Configurações";
            // 
            // PagOpcoes
            // 
            this.PagOpcoes.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagOpcoes.Controls.Add(this.BtnProcOpcoes);
            this.PagOpcoes.Controls.Add(this.GbxProdutos);
            this.PagOpcoes.Controls.Add(this.GbxMercadoLivre);
            this.PagOpcoes.Controls.Add(this.GbxStatusPed);
            this.PagOpcoes.Controls.Add(this.GbxNotasFiscais);
            this.PagOpcoes.Controls.Add(this.GbxClientes);
            this.PagOpcoes.Controls.Add(this.GbxMarcas);
            this.PagOpcoes.Controls.Add(this.GbxVariacoes);
            this.PagOpcoes.Controls.Add(this.GbxCaracteristicas);
            this.PagOpcoes.Controls.Add(this.GbxCategorias);
            this.PagOpcoes.Location = new System.Drawing.Point(4, 22);
            this.PagOpcoes.Name = "PagOpcoes";
            this.PagOpcoes.Padding = new System.Windows.Forms.Padding(3);
            this.PagOpcoes.Size = new System.Drawing.Size(826, 514);
            this.PagOpcoes.TabIndex = 5;
            this.PagOpcoes.Text = "Outras Opções";
            // 
            // BtnProcOpcoes
            // 
            this.BtnProcOpcoes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnProcOpcoes.Location = new System.Drawing.Point(706, 476);
            this.BtnProcOpcoes.Name = "BtnProcOpcoes";
            this.BtnProcOpcoes.Size = new System.Drawing.Size(111, 32);
            this.BtnProcOpcoes.TabIndex = 9;
            this.BtnProcOpcoes.Tag = "ProcessarOpcoes";
            this.BtnProcOpcoes.Text = "Processar Opções";
            this.BtnProcOpcoes.UseVisualStyleBackColor = true;
            this.BtnProcOpcoes.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // GbxProdutos
            // 
            this.GbxProdutos.Controls.Add(this.RbIdProdutoSite);
            this.GbxProdutos.Controls.Add(this.RbChecarEstoque);
            this.GbxProdutos.Controls.Add(this.ChkImpProdutos);
            this.GbxProdutos.Controls.Add(this.RbNumOri);
            this.GbxProdutos.Controls.Add(this.RbNumFab);
            this.GbxProdutos.Controls.Add(this.RbCodigo);
            this.GbxProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxProdutos.Location = new System.Drawing.Point(18, 10);
            this.GbxProdutos.Name = "GbxProdutos";
            this.GbxProdutos.Size = new System.Drawing.Size(297, 116);
            this.GbxProdutos.TabIndex = 0;
            this.GbxProdutos.TabStop = false;
            this.GbxProdutos.Text = "     Produtos";
            // 
            // RbIdProdutoSite
            // 
            this.RbIdProdutoSite.AutoSize = true;
            this.RbIdProdutoSite.Location = new System.Drawing.Point(152, 49);
            this.RbIdProdutoSite.Name = "RbIdProdutoSite";
            this.RbIdProdutoSite.Size = new System.Drawing.Size(92, 17);
            this.RbIdProdutoSite.TabIndex = 4;
            this.RbIdProdutoSite.TabStop = true;
            this.RbIdProdutoSite.Tag = "IdProdutoSite";
            this.RbIdProdutoSite.Text = "Por Id da Tray";
            this.RbIdProdutoSite.UseVisualStyleBackColor = true;
            this.RbIdProdutoSite.CheckedChanged += new System.EventHandler(this.CheckedChanged_ImpProduto);
            // 
            // RbChecarEstoque
            // 
            this.RbChecarEstoque.AutoSize = true;
            this.RbChecarEstoque.Location = new System.Drawing.Point(16, 76);
            this.RbChecarEstoque.Name = "RbChecarEstoque";
            this.RbChecarEstoque.Size = new System.Drawing.Size(101, 17);
            this.RbChecarEstoque.TabIndex = 5;
            this.RbChecarEstoque.TabStop = true;
            this.RbChecarEstoque.Tag = "ChecarEstoque";
            this.RbChecarEstoque.Text = "Checar Estoque";
            this.RbChecarEstoque.UseVisualStyleBackColor = true;
            this.RbChecarEstoque.CheckedChanged += new System.EventHandler(this.CheckedChanged_ImpProduto);
            // 
            // ChkImpProdutos
            // 
            this.ChkImpProdutos.AutoSize = true;
            this.ChkImpProdutos.Location = new System.Drawing.Point(4, 2);
            this.ChkImpProdutos.Name = "ChkImpProdutos";
            this.ChkImpProdutos.Size = new System.Drawing.Size(15, 14);
            this.ChkImpProdutos.TabIndex = 0;
            this.ChkImpProdutos.Tag = "ImportarProdutos";
            this.ChkImpProdutos.UseVisualStyleBackColor = true;
            this.ChkImpProdutos.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbNumOri
            // 
            this.RbNumOri.AutoSize = true;
            this.RbNumOri.Location = new System.Drawing.Point(16, 49);
            this.RbNumOri.Name = "RbNumOri";
            this.RbNumOri.Size = new System.Drawing.Size(119, 17);
            this.RbNumOri.TabIndex = 3;
            this.RbNumOri.TabStop = true;
            this.RbNumOri.Tag = "NumOriginal";
            this.RbNumOri.Text = "Por Número Original";
            this.RbNumOri.UseVisualStyleBackColor = true;
            this.RbNumOri.CheckedChanged += new System.EventHandler(this.CheckedChanged_ImpProduto);
            // 
            // RbNumFab
            // 
            this.RbNumFab.AutoSize = true;
            this.RbNumFab.Location = new System.Drawing.Point(152, 22);
            this.RbNumFab.Name = "RbNumFab";
            this.RbNumFab.Size = new System.Drawing.Size(134, 17);
            this.RbNumFab.TabIndex = 2;
            this.RbNumFab.TabStop = true;
            this.RbNumFab.Tag = "NumFabricante";
            this.RbNumFab.Text = "Por Número Fabricante";
            this.RbNumFab.UseVisualStyleBackColor = true;
            this.RbNumFab.CheckedChanged += new System.EventHandler(this.CheckedChanged_ImpProduto);
            // 
            // RbCodigo
            // 
            this.RbCodigo.AutoSize = true;
            this.RbCodigo.Location = new System.Drawing.Point(16, 22);
            this.RbCodigo.Name = "RbCodigo";
            this.RbCodigo.Size = new System.Drawing.Size(113, 17);
            this.RbCodigo.TabIndex = 1;
            this.RbCodigo.TabStop = true;
            this.RbCodigo.Tag = "Codigo";
            this.RbCodigo.Text = "Por Código Interno";
            this.RbCodigo.UseVisualStyleBackColor = true;
            this.RbCodigo.CheckedChanged += new System.EventHandler(this.CheckedChanged_ImpProduto);
            // 
            // GbxMercadoLivre
            // 
            this.GbxMercadoLivre.Controls.Add(this.ChkMercadoLivre);
            this.GbxMercadoLivre.Controls.Add(this.RbEtiqML);
            this.GbxMercadoLivre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxMercadoLivre.Location = new System.Drawing.Point(596, 132);
            this.GbxMercadoLivre.Name = "GbxMercadoLivre";
            this.GbxMercadoLivre.Size = new System.Drawing.Size(118, 60);
            this.GbxMercadoLivre.TabIndex = 8;
            this.GbxMercadoLivre.TabStop = false;
            this.GbxMercadoLivre.Text = "     Mercado Livre";
            // 
            // ChkMercadoLivre
            // 
            this.ChkMercadoLivre.AutoSize = true;
            this.ChkMercadoLivre.Location = new System.Drawing.Point(3, 2);
            this.ChkMercadoLivre.Name = "ChkMercadoLivre";
            this.ChkMercadoLivre.Size = new System.Drawing.Size(15, 14);
            this.ChkMercadoLivre.TabIndex = 0;
            this.ChkMercadoLivre.Tag = "MercadoLivre";
            this.ChkMercadoLivre.UseVisualStyleBackColor = true;
            this.ChkMercadoLivre.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbEtiqML
            // 
            this.RbEtiqML.AutoSize = true;
            this.RbEtiqML.Location = new System.Drawing.Point(13, 28);
            this.RbEtiqML.Name = "RbEtiqML";
            this.RbEtiqML.Size = new System.Drawing.Size(97, 17);
            this.RbEtiqML.TabIndex = 1;
            this.RbEtiqML.TabStop = true;
            this.RbEtiqML.Tag = "ListagemEtqML";
            this.RbEtiqML.Text = "Listar Etiquetas";
            this.RbEtiqML.UseVisualStyleBackColor = true;
            // 
            // GbxStatusPed
            // 
            this.GbxStatusPed.Controls.Add(this.ChkStatusPed);
            this.GbxStatusPed.Controls.Add(this.TxtDescStatus);
            this.GbxStatusPed.Controls.Add(this.LblStatus);
            this.GbxStatusPed.Controls.Add(this.TxtIdStatus);
            this.GbxStatusPed.Controls.Add(this.LblIdStatus);
            this.GbxStatusPed.Controls.Add(this.RbCadastrarSta);
            this.GbxStatusPed.Controls.Add(this.RbConsultaDadosSta);
            this.GbxStatusPed.Controls.Add(this.RbListagemSta);
            this.GbxStatusPed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxStatusPed.Location = new System.Drawing.Point(18, 132);
            this.GbxStatusPed.Name = "GbxStatusPed";
            this.GbxStatusPed.Size = new System.Drawing.Size(277, 161);
            this.GbxStatusPed.TabIndex = 7;
            this.GbxStatusPed.TabStop = false;
            this.GbxStatusPed.Text = "     Status de Pedido";
            // 
            // ChkStatusPed
            // 
            this.ChkStatusPed.AutoSize = true;
            this.ChkStatusPed.Location = new System.Drawing.Point(4, 2);
            this.ChkStatusPed.Name = "ChkStatusPed";
            this.ChkStatusPed.Size = new System.Drawing.Size(15, 14);
            this.ChkStatusPed.TabIndex = 0;
            this.ChkStatusPed.Tag = "StatusPed";
            this.ChkStatusPed.UseVisualStyleBackColor = true;
            this.ChkStatusPed.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // TxtDescStatus
            // 
            this.TxtDescStatus.Location = new System.Drawing.Point(66, 130);
            this.TxtDescStatus.Name = "TxtDescStatus";
            this.TxtDescStatus.Size = new System.Drawing.Size(192, 20);
            this.TxtDescStatus.TabIndex = 7;
            this.TxtDescStatus.Tag = "IdStatus";
            // 
            // LblStatus
            // 
            this.LblStatus.AutoSize = true;
            this.LblStatus.Location = new System.Drawing.Point(12, 132);
            this.LblStatus.Name = "LblStatus";
            this.LblStatus.Size = new System.Drawing.Size(37, 13);
            this.LblStatus.TabIndex = 6;
            this.LblStatus.Text = "Status";
            // 
            // TxtIdStatus
            // 
            this.TxtIdStatus.Location = new System.Drawing.Point(66, 102);
            this.TxtIdStatus.Name = "TxtIdStatus";
            this.TxtIdStatus.Size = new System.Drawing.Size(68, 20);
            this.TxtIdStatus.TabIndex = 5;
            this.TxtIdStatus.Tag = "IdStatus";
            // 
            // LblIdStatus
            // 
            this.LblIdStatus.AutoSize = true;
            this.LblIdStatus.Location = new System.Drawing.Point(41, 105);
            this.LblIdStatus.Name = "LblIdStatus";
            this.LblIdStatus.Size = new System.Drawing.Size(16, 13);
            this.LblIdStatus.TabIndex = 4;
            this.LblIdStatus.Text = "Id";
            // 
            // RbCadastrarSta
            // 
            this.RbCadastrarSta.AutoSize = true;
            this.RbCadastrarSta.Location = new System.Drawing.Point(13, 78);
            this.RbCadastrarSta.Name = "RbCadastrarSta";
            this.RbCadastrarSta.Size = new System.Drawing.Size(103, 17);
            this.RbCadastrarSta.TabIndex = 3;
            this.RbCadastrarSta.TabStop = true;
            this.RbCadastrarSta.Tag = "CadastrarSta";
            this.RbCadastrarSta.Text = "Cadastrar Status";
            this.RbCadastrarSta.UseVisualStyleBackColor = true;
            this.RbCadastrarSta.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbConsultaDadosSta
            // 
            this.RbConsultaDadosSta.AutoSize = true;
            this.RbConsultaDadosSta.Location = new System.Drawing.Point(13, 51);
            this.RbConsultaDadosSta.Name = "RbConsultaDadosSta";
            this.RbConsultaDadosSta.Size = new System.Drawing.Size(151, 17);
            this.RbConsultaDadosSta.TabIndex = 2;
            this.RbConsultaDadosSta.TabStop = true;
            this.RbConsultaDadosSta.Tag = "ConsultarSta";
            this.RbConsultaDadosSta.Text = "Consultar Dados do Status";
            this.RbConsultaDadosSta.UseVisualStyleBackColor = true;
            this.RbConsultaDadosSta.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbListagemSta
            // 
            this.RbListagemSta.AutoSize = true;
            this.RbListagemSta.Location = new System.Drawing.Point(13, 24);
            this.RbListagemSta.Name = "RbListagemSta";
            this.RbListagemSta.Size = new System.Drawing.Size(83, 17);
            this.RbListagemSta.TabIndex = 1;
            this.RbListagemSta.TabStop = true;
            this.RbListagemSta.Tag = "ListagemSta";
            this.RbListagemSta.Text = "Listar Status";
            this.RbListagemSta.UseVisualStyleBackColor = true;
            this.RbListagemSta.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // GbxNotasFiscais
            // 
            this.GbxNotasFiscais.Controls.Add(this.ChkNotasFiscais);
            this.GbxNotasFiscais.Controls.Add(this.RbConsultarNF);
            this.GbxNotasFiscais.Controls.Add(this.RbListagemNF);
            this.GbxNotasFiscais.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxNotasFiscais.Location = new System.Drawing.Point(301, 132);
            this.GbxNotasFiscais.Name = "GbxNotasFiscais";
            this.GbxNotasFiscais.Size = new System.Drawing.Size(152, 108);
            this.GbxNotasFiscais.TabIndex = 6;
            this.GbxNotasFiscais.TabStop = false;
            this.GbxNotasFiscais.Text = "     Notas Fiscais";
            // 
            // ChkNotasFiscais
            // 
            this.ChkNotasFiscais.AutoSize = true;
            this.ChkNotasFiscais.Location = new System.Drawing.Point(3, 2);
            this.ChkNotasFiscais.Name = "ChkNotasFiscais";
            this.ChkNotasFiscais.Size = new System.Drawing.Size(15, 14);
            this.ChkNotasFiscais.TabIndex = 0;
            this.ChkNotasFiscais.Tag = "NotasFiscais";
            this.ChkNotasFiscais.UseVisualStyleBackColor = true;
            this.ChkNotasFiscais.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbConsultarNF
            // 
            this.RbConsultarNF.AutoSize = true;
            this.RbConsultarNF.Location = new System.Drawing.Point(13, 56);
            this.RbConsultarNF.Name = "RbConsultarNF";
            this.RbConsultarNF.Size = new System.Drawing.Size(129, 17);
            this.RbConsultarNF.TabIndex = 2;
            this.RbConsultarNF.TabStop = true;
            this.RbConsultarNF.Tag = "ConsultarNF";
            this.RbConsultarNF.Text = "Consultar Por Período";
            this.RbConsultarNF.UseVisualStyleBackColor = true;
            // 
            // RbListagemNF
            // 
            this.RbListagemNF.AutoSize = true;
            this.RbListagemNF.Location = new System.Drawing.Point(13, 28);
            this.RbListagemNF.Name = "RbListagemNF";
            this.RbListagemNF.Size = new System.Drawing.Size(116, 17);
            this.RbListagemNF.TabIndex = 1;
            this.RbListagemNF.TabStop = true;
            this.RbListagemNF.Tag = "ListagemNF";
            this.RbListagemNF.Text = "Listar Notas Fiscais";
            this.RbListagemNF.UseVisualStyleBackColor = true;
            // 
            // GbxClientes
            // 
            this.GbxClientes.Controls.Add(this.ChkListaClientes);
            this.GbxClientes.Controls.Add(this.RbListaEnd);
            this.GbxClientes.Controls.Add(this.RbListaCli);
            this.GbxClientes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxClientes.Location = new System.Drawing.Point(459, 132);
            this.GbxClientes.Name = "GbxClientes";
            this.GbxClientes.Size = new System.Drawing.Size(131, 87);
            this.GbxClientes.TabIndex = 5;
            this.GbxClientes.TabStop = false;
            this.GbxClientes.Text = "     Clientes";
            // 
            // ChkListaClientes
            // 
            this.ChkListaClientes.AutoSize = true;
            this.ChkListaClientes.Location = new System.Drawing.Point(3, 2);
            this.ChkListaClientes.Name = "ChkListaClientes";
            this.ChkListaClientes.Size = new System.Drawing.Size(15, 14);
            this.ChkListaClientes.TabIndex = 0;
            this.ChkListaClientes.Tag = "ListarClientes";
            this.ChkListaClientes.UseVisualStyleBackColor = true;
            this.ChkListaClientes.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbListaEnd
            // 
            this.RbListaEnd.AutoSize = true;
            this.RbListaEnd.Location = new System.Drawing.Point(13, 51);
            this.RbListaEnd.Name = "RbListaEnd";
            this.RbListaEnd.Size = new System.Drawing.Size(104, 17);
            this.RbListaEnd.TabIndex = 2;
            this.RbListaEnd.TabStop = true;
            this.RbListaEnd.Tag = "ListagemEnd";
            this.RbListaEnd.Text = "Listar Endereços";
            this.RbListaEnd.UseVisualStyleBackColor = true;
            // 
            // RbListaCli
            // 
            this.RbListaCli.AutoSize = true;
            this.RbListaCli.Location = new System.Drawing.Point(13, 24);
            this.RbListaCli.Name = "RbListaCli";
            this.RbListaCli.Size = new System.Drawing.Size(90, 17);
            this.RbListaCli.TabIndex = 1;
            this.RbListaCli.TabStop = true;
            this.RbListaCli.Tag = "ListagemCli";
            this.RbListaCli.Text = "Listar Clientes";
            this.RbListaCli.UseVisualStyleBackColor = true;
            // 
            // GbxMarcas
            // 
            this.GbxMarcas.Controls.Add(this.ChkMarcas);
            this.GbxMarcas.Controls.Add(this.RbListagemMar);
            this.GbxMarcas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxMarcas.Location = new System.Drawing.Point(573, 71);
            this.GbxMarcas.Name = "GbxMarcas";
            this.GbxMarcas.Size = new System.Drawing.Size(88, 53);
            this.GbxMarcas.TabIndex = 3;
            this.GbxMarcas.TabStop = false;
            this.GbxMarcas.Text = "     Marcas";
            // 
            // ChkMarcas
            // 
            this.ChkMarcas.AutoSize = true;
            this.ChkMarcas.Location = new System.Drawing.Point(3, 2);
            this.ChkMarcas.Name = "ChkMarcas";
            this.ChkMarcas.Size = new System.Drawing.Size(15, 14);
            this.ChkMarcas.TabIndex = 0;
            this.ChkMarcas.Tag = "Marcas";
            this.ChkMarcas.UseVisualStyleBackColor = true;
            this.ChkMarcas.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbListagemMar
            // 
            this.RbListagemMar.AutoSize = true;
            this.RbListagemMar.Location = new System.Drawing.Point(13, 24);
            this.RbListagemMar.Name = "RbListagemMar";
            this.RbListagemMar.Size = new System.Drawing.Size(50, 17);
            this.RbListagemMar.TabIndex = 1;
            this.RbListagemMar.TabStop = true;
            this.RbListagemMar.Tag = "ListagemMar";
            this.RbListagemMar.Text = "Listar";
            this.RbListagemMar.UseVisualStyleBackColor = true;
            // 
            // GbxVariacoes
            // 
            this.GbxVariacoes.Controls.Add(this.ChkVariacoes);
            this.GbxVariacoes.Controls.Add(this.RbListagemVar);
            this.GbxVariacoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxVariacoes.Location = new System.Drawing.Point(573, 10);
            this.GbxVariacoes.Name = "GbxVariacoes";
            this.GbxVariacoes.Size = new System.Drawing.Size(88, 53);
            this.GbxVariacoes.TabIndex = 2;
            this.GbxVariacoes.TabStop = false;
            this.GbxVariacoes.Text = "     Variações";
            // 
            // ChkVariacoes
            // 
            this.ChkVariacoes.AutoSize = true;
            this.ChkVariacoes.Location = new System.Drawing.Point(2, 2);
            this.ChkVariacoes.Name = "ChkVariacoes";
            this.ChkVariacoes.Size = new System.Drawing.Size(15, 14);
            this.ChkVariacoes.TabIndex = 0;
            this.ChkVariacoes.Tag = "Variacoes";
            this.ChkVariacoes.UseVisualStyleBackColor = true;
            this.ChkVariacoes.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // RbListagemVar
            // 
            this.RbListagemVar.AutoSize = true;
            this.RbListagemVar.Location = new System.Drawing.Point(13, 22);
            this.RbListagemVar.Name = "RbListagemVar";
            this.RbListagemVar.Size = new System.Drawing.Size(50, 17);
            this.RbListagemVar.TabIndex = 1;
            this.RbListagemVar.TabStop = true;
            this.RbListagemVar.Tag = "ListagemVar";
            this.RbListagemVar.Text = "Listar";
            this.RbListagemVar.UseVisualStyleBackColor = true;
            // 
            // GbxCaracteristicas
            // 
            this.GbxCaracteristicas.Controls.Add(this.ChkCaract);
            this.GbxCaracteristicas.Controls.Add(this.TxtIdCaract);
            this.GbxCaracteristicas.Controls.Add(this.RbDadosCaract);
            this.GbxCaracteristicas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxCaracteristicas.Location = new System.Drawing.Point(667, 10);
            this.GbxCaracteristicas.Name = "GbxCaracteristicas";
            this.GbxCaracteristicas.Size = new System.Drawing.Size(133, 116);
            this.GbxCaracteristicas.TabIndex = 4;
            this.GbxCaracteristicas.TabStop = false;
            this.GbxCaracteristicas.Text = "     Características";
            // 
            // ChkCaract
            // 
            this.ChkCaract.AutoSize = true;
            this.ChkCaract.Location = new System.Drawing.Point(4, 2);
            this.ChkCaract.Name = "ChkCaract";
            this.ChkCaract.Size = new System.Drawing.Size(15, 14);
            this.ChkCaract.TabIndex = 0;
            this.ChkCaract.Tag = "Caracteristicas";
            this.ChkCaract.UseVisualStyleBackColor = true;
            this.ChkCaract.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // TxtIdCaract
            // 
            this.TxtIdCaract.Location = new System.Drawing.Point(13, 63);
            this.TxtIdCaract.Name = "TxtIdCaract";
            this.TxtIdCaract.Size = new System.Drawing.Size(100, 20);
            this.TxtIdCaract.TabIndex = 2;
            this.TxtIdCaract.Tag = "IdCaract";
            // 
            // RbDadosCaract
            // 
            this.RbDadosCaract.AutoSize = true;
            this.RbDadosCaract.Location = new System.Drawing.Point(13, 26);
            this.RbDadosCaract.Name = "RbDadosCaract";
            this.RbDadosCaract.Size = new System.Drawing.Size(103, 17);
            this.RbDadosCaract.TabIndex = 1;
            this.RbDadosCaract.TabStop = true;
            this.RbDadosCaract.Tag = "DadosCaract";
            this.RbDadosCaract.Text = "Consultar Dados";
            this.RbDadosCaract.UseVisualStyleBackColor = true;
            // 
            // GbxCategorias
            // 
            this.GbxCategorias.Controls.Add(this.ChkCategorias);
            this.GbxCategorias.Controls.Add(this.TxtIdCat);
            this.GbxCategorias.Controls.Add(this.RbExluirCat);
            this.GbxCategorias.Controls.Add(this.RbDadosCatId);
            this.GbxCategorias.Controls.Add(this.RbDadosCat);
            this.GbxCategorias.Controls.Add(this.RbCatArvore);
            this.GbxCategorias.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxCategorias.Location = new System.Drawing.Point(319, 10);
            this.GbxCategorias.Name = "GbxCategorias";
            this.GbxCategorias.Size = new System.Drawing.Size(248, 116);
            this.GbxCategorias.TabIndex = 1;
            this.GbxCategorias.TabStop = false;
            this.GbxCategorias.Text = "     Categorias";
            // 
            // ChkCategorias
            // 
            this.ChkCategorias.AutoSize = true;
            this.ChkCategorias.Location = new System.Drawing.Point(3, 2);
            this.ChkCategorias.Name = "ChkCategorias";
            this.ChkCategorias.Size = new System.Drawing.Size(15, 14);
            this.ChkCategorias.TabIndex = 0;
            this.ChkCategorias.Tag = "Categorias";
            this.ChkCategorias.UseVisualStyleBackColor = true;
            this.ChkCategorias.CheckedChanged += new System.EventHandler(this.CheckedChanged_Objeto);
            // 
            // TxtIdCat
            // 
            this.TxtIdCat.Location = new System.Drawing.Point(129, 73);
            this.TxtIdCat.Name = "TxtIdCat";
            this.TxtIdCat.Size = new System.Drawing.Size(100, 20);
            this.TxtIdCat.TabIndex = 5;
            this.TxtIdCat.Tag = "IdCat";
            // 
            // RbExluirCat
            // 
            this.RbExluirCat.AutoSize = true;
            this.RbExluirCat.Location = new System.Drawing.Point(129, 51);
            this.RbExluirCat.Name = "RbExluirCat";
            this.RbExluirCat.Size = new System.Drawing.Size(87, 17);
            this.RbExluirCat.TabIndex = 4;
            this.RbExluirCat.TabStop = true;
            this.RbExluirCat.Tag = "ExcluirCat";
            this.RbExluirCat.Text = "Excluir Por Id";
            this.RbExluirCat.UseVisualStyleBackColor = true;
            // 
            // RbDadosCatId
            // 
            this.RbDadosCatId.AutoSize = true;
            this.RbDadosCatId.Location = new System.Drawing.Point(129, 24);
            this.RbDadosCatId.Name = "RbDadosCatId";
            this.RbDadosCatId.Size = new System.Drawing.Size(100, 17);
            this.RbDadosCatId.TabIndex = 3;
            this.RbDadosCatId.TabStop = true;
            this.RbDadosCatId.Tag = "DadosCatId";
            this.RbDadosCatId.Text = "Consultar Por Id";
            this.RbDadosCatId.UseVisualStyleBackColor = true;
            // 
            // RbDadosCat
            // 
            this.RbDadosCat.AutoSize = true;
            this.RbDadosCat.Location = new System.Drawing.Point(13, 51);
            this.RbDadosCat.Name = "RbDadosCat";
            this.RbDadosCat.Size = new System.Drawing.Size(103, 17);
            this.RbDadosCat.TabIndex = 2;
            this.RbDadosCat.TabStop = true;
            this.RbDadosCat.Tag = "DadosCat";
            this.RbDadosCat.Text = "Consultar Dados";
            this.RbDadosCat.UseVisualStyleBackColor = true;
            // 
            // RbCatArvore
            // 
            this.RbCatArvore.AutoSize = true;
            this.RbCatArvore.Location = new System.Drawing.Point(13, 24);
            this.RbCatArvore.Name = "RbCatArvore";
            this.RbCatArvore.Size = new System.Drawing.Size(103, 17);
            this.RbCatArvore.TabIndex = 1;
            this.RbCatArvore.TabStop = true;
            this.RbCatArvore.Tag = "Arvore";
            this.RbCatArvore.Text = "Consultar Árvore";
            this.RbCatArvore.UseVisualStyleBackColor = true;
            // 
            // PagAnuncios
            // 
            this.PagAnuncios.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagAnuncios.Controls.Add(this.BtnProcArq);
            this.PagAnuncios.Controls.Add(this.DgvAnuncios);
            this.PagAnuncios.Controls.Add(this.GbxTipoArquivos);
            this.PagAnuncios.Location = new System.Drawing.Point(4, 22);
            this.PagAnuncios.Name = "PagAnuncios";
            this.PagAnuncios.Padding = new System.Windows.Forms.Padding(3);
            this.PagAnuncios.Size = new System.Drawing.Size(826, 514);
            this.PagAnuncios.TabIndex = 4;
            this.PagAnuncios.Text = "Anúncios";
            // 
            // BtnProcArq
            // 
            this.BtnProcArq.AutoSize = true;
            this.BtnProcArq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnProcArq.Location = new System.Drawing.Point(324, 470);
            this.BtnProcArq.Name = "BtnProcArq";
            this.BtnProcArq.Size = new System.Drawing.Size(131, 32);
            this.BtnProcArq.TabIndex = 2;
            this.BtnProcArq.Tag = "ProcArq";
            this.BtnProcArq.Text = "&Processar Arquivo";
            this.BtnProcArq.UseVisualStyleBackColor = true;
            this.BtnProcArq.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // DgvAnuncios
            // 
            this.DgvAnuncios.AllowUserToAddRows = false;
            this.DgvAnuncios.AllowUserToDeleteRows = false;
            this.DgvAnuncios.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DgvAnuncios.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvAnuncios.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCodProduto,
            this.ColCodAnuncio,
            this.ColCodPlataforma,
            this.ColRefProdutoSite,
            this.ColDescricao,
            this.ColRefTecnica,
            this.ColRefComercial,
            this.ColNumFabricante,
            this.ColIdCategoriaSite,
            this.ColEmbalagem,
            this.ColAjustePreco,
            this.ColStatusAtivoSite,
            this.ColTipoAtivacao,
            this.ColUnidade,
            this.ColTipoConversao,
            this.ColFatorConversao});
            this.DgvAnuncios.Location = new System.Drawing.Point(14, 122);
            this.DgvAnuncios.MultiSelect = false;
            this.DgvAnuncios.Name = "DgvAnuncios";
            this.DgvAnuncios.ReadOnly = true;
            this.DgvAnuncios.RowHeadersVisible = false;
            this.DgvAnuncios.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvAnuncios.Size = new System.Drawing.Size(795, 342);
            this.DgvAnuncios.TabIndex = 1;
            // 
            // ColCodProduto
            // 
            this.ColCodProduto.DataPropertyName = "CodProduto";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N0";
            this.ColCodProduto.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColCodProduto.HeaderText = "Produto";
            this.ColCodProduto.Name = "ColCodProduto";
            this.ColCodProduto.ReadOnly = true;
            this.ColCodProduto.Width = 80;
            // 
            // ColCodAnuncio
            // 
            this.ColCodAnuncio.DataPropertyName = "CodAnuncio";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N0";
            this.ColCodAnuncio.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColCodAnuncio.HeaderText = "Anúncio";
            this.ColCodAnuncio.Name = "ColCodAnuncio";
            this.ColCodAnuncio.ReadOnly = true;
            this.ColCodAnuncio.Width = 80;
            // 
            // ColCodPlataforma
            // 
            this.ColCodPlataforma.DataPropertyName = "CodPlataforma";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N0";
            this.ColCodPlataforma.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColCodPlataforma.HeaderText = "Plataforma";
            this.ColCodPlataforma.Name = "ColCodPlataforma";
            this.ColCodPlataforma.ReadOnly = true;
            this.ColCodPlataforma.Width = 80;
            // 
            // ColRefProdutoSite
            // 
            this.ColRefProdutoSite.DataPropertyName = "RefProdutoSite";
            this.ColRefProdutoSite.HeaderText = "Id Site";
            this.ColRefProdutoSite.Name = "ColRefProdutoSite";
            this.ColRefProdutoSite.ReadOnly = true;
            this.ColRefProdutoSite.Width = 70;
            // 
            // ColDescricao
            // 
            this.ColDescricao.DataPropertyName = "Descricao";
            this.ColDescricao.HeaderText = "Descrição";
            this.ColDescricao.Name = "ColDescricao";
            this.ColDescricao.ReadOnly = true;
            this.ColDescricao.Width = 300;
            // 
            // ColRefTecnica
            // 
            this.ColRefTecnica.DataPropertyName = "RefTecnica";
            this.ColRefTecnica.HeaderText = "Ref. Técnica";
            this.ColRefTecnica.Name = "ColRefTecnica";
            this.ColRefTecnica.ReadOnly = true;
            this.ColRefTecnica.Width = 300;
            // 
            // ColRefComercial
            // 
            this.ColRefComercial.DataPropertyName = "RefComercial";
            this.ColRefComercial.HeaderText = "Ref. Comercial";
            this.ColRefComercial.Name = "ColRefComercial";
            this.ColRefComercial.ReadOnly = true;
            this.ColRefComercial.Width = 300;
            // 
            // ColNumFabricante
            // 
            this.ColNumFabricante.DataPropertyName = "NumFabricante";
            this.ColNumFabricante.HeaderText = "Num. Fabricante";
            this.ColNumFabricante.Name = "ColNumFabricante";
            this.ColNumFabricante.ReadOnly = true;
            this.ColNumFabricante.Width = 120;
            // 
            // ColIdCategoriaSite
            // 
            this.ColIdCategoriaSite.DataPropertyName = "IdCategoriaSite";
            this.ColIdCategoriaSite.HeaderText = "Categorias";
            this.ColIdCategoriaSite.Name = "ColIdCategoriaSite";
            this.ColIdCategoriaSite.ReadOnly = true;
            // 
            // ColEmbalagem
            // 
            this.ColEmbalagem.DataPropertyName = "Embalagem";
            this.ColEmbalagem.HeaderText = "Embalagem";
            this.ColEmbalagem.Name = "ColEmbalagem";
            this.ColEmbalagem.ReadOnly = true;
            // 
            // ColAjustePreco
            // 
            this.ColAjustePreco.DataPropertyName = "AjustePreco";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N4";
            this.ColAjustePreco.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColAjustePreco.HeaderText = "Ajuste Preço";
            this.ColAjustePreco.Name = "ColAjustePreco";
            this.ColAjustePreco.ReadOnly = true;
            // 
            // ColStatusAtivoSite
            // 
            this.ColStatusAtivoSite.DataPropertyName = "StatusAtivoSite";
            this.ColStatusAtivoSite.HeaderText = "Ativo Site";
            this.ColStatusAtivoSite.Name = "ColStatusAtivoSite";
            this.ColStatusAtivoSite.ReadOnly = true;
            this.ColStatusAtivoSite.Width = 80;
            // 
            // ColTipoAtivacao
            // 
            this.ColTipoAtivacao.DataPropertyName = "TipoAtivacao";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N0";
            this.ColTipoAtivacao.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColTipoAtivacao.HeaderText = "Tipo Ativação";
            this.ColTipoAtivacao.Name = "ColTipoAtivacao";
            this.ColTipoAtivacao.ReadOnly = true;
            this.ColTipoAtivacao.Width = 130;
            // 
            // ColUnidade
            // 
            this.ColUnidade.DataPropertyName = "Unidade";
            this.ColUnidade.HeaderText = "Unidade";
            this.ColUnidade.Name = "ColUnidade";
            this.ColUnidade.ReadOnly = true;
            // 
            // ColTipoConversao
            // 
            this.ColTipoConversao.DataPropertyName = "TipoConversao";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "N0";
            dataGridViewCellStyle13.NullValue = "0";
            this.ColTipoConversao.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColTipoConversao.HeaderText = "Tipo de Conversao";
            this.ColTipoConversao.Name = "ColTipoConversao";
            this.ColTipoConversao.ReadOnly = true;
            this.ColTipoConversao.Width = 130;
            // 
            // ColFatorConversao
            // 
            this.ColFatorConversao.DataPropertyName = "FatorConversao";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "N8";
            dataGridViewCellStyle15.NullValue = "0";
            this.ColFatorConversao.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColFatorConversao.HeaderText = "Fator de Conversão";
            this.ColFatorConversao.Name = "ColFatorConversao";
            this.ColFatorConversao.ReadOnly = true;
            this.ColFatorConversao.Width = 130;
            // 
            // GbxTipoArquivos
            // 
            this.GbxTipoArquivos.Controls.Add(this.ChkCabecalho);
            this.GbxTipoArquivos.Controls.Add(this.BtnCarregar);
            this.GbxTipoArquivos.Controls.Add(this.TxtArquivo);
            this.GbxTipoArquivos.Controls.Add(this.BtnArquivo);
            this.GbxTipoArquivos.Controls.Add(this.TxtPastaExcel);
            this.GbxTipoArquivos.Controls.Add(this.LblNomeArquivo);
            this.GbxTipoArquivos.Controls.Add(this.LblNomePasta);
            this.GbxTipoArquivos.Controls.Add(this.RbArquivoCSV);
            this.GbxTipoArquivos.Controls.Add(this.RbExcel);
            this.GbxTipoArquivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxTipoArquivos.Location = new System.Drawing.Point(14, 11);
            this.GbxTipoArquivos.Name = "GbxTipoArquivos";
            this.GbxTipoArquivos.Size = new System.Drawing.Size(795, 99);
            this.GbxTipoArquivos.TabIndex = 0;
            this.GbxTipoArquivos.TabStop = false;
            this.GbxTipoArquivos.Text = "Tipo de Arquivo";
            // 
            // ChkCabecalho
            // 
            this.ChkCabecalho.AutoSize = true;
            this.ChkCabecalho.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChkCabecalho.Location = new System.Drawing.Point(17, 67);
            this.ChkCabecalho.Name = "ChkCabecalho";
            this.ChkCabecalho.Size = new System.Drawing.Size(194, 17);
            this.ChkCabecalho.TabIndex = 4;
            this.ChkCabecalho.Text = "&Usar primeira linha como cabecalho";
            this.ChkCabecalho.UseVisualStyleBackColor = true;
            // 
            // BtnCarregar
            // 
            this.BtnCarregar.AutoSize = true;
            this.BtnCarregar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnCarregar.Location = new System.Drawing.Point(702, 57);
            this.BtnCarregar.Name = "BtnCarregar";
            this.BtnCarregar.Size = new System.Drawing.Size(84, 32);
            this.BtnCarregar.TabIndex = 8;
            this.BtnCarregar.Tag = "Carregar";
            this.BtnCarregar.Text = "&Carregar";
            this.BtnCarregar.UseVisualStyleBackColor = true;
            this.BtnCarregar.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // TxtArquivo
            // 
            this.TxtArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtArquivo.Location = new System.Drawing.Point(338, 63);
            this.TxtArquivo.Name = "TxtArquivo";
            this.TxtArquivo.Size = new System.Drawing.Size(359, 20);
            this.TxtArquivo.TabIndex = 7;
            this.TxtArquivo.Tag = "Arquivo";
            this.TxtArquivo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            this.TxtArquivo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            // 
            // TxtPastaExcel
            // 
            this.TxtPastaExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtPastaExcel.Location = new System.Drawing.Point(117, 36);
            this.TxtPastaExcel.Name = "TxtPastaExcel";
            this.TxtPastaExcel.Size = new System.Drawing.Size(180, 20);
            this.TxtPastaExcel.TabIndex = 3;
            // 
            // LblNomeArquivo
            // 
            this.LblNomeArquivo.AutoSize = true;
            this.LblNomeArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNomeArquivo.Location = new System.Drawing.Point(221, 67);
            this.LblNomeArquivo.Name = "LblNomeArquivo";
            this.LblNomeArquivo.Size = new System.Drawing.Size(89, 13);
            this.LblNomeArquivo.TabIndex = 5;
            this.LblNomeArquivo.Text = "Nome do Arquivo";
            // 
            // LblNomePasta
            // 
            this.LblNomePasta.AutoSize = true;
            this.LblNomePasta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNomePasta.Location = new System.Drawing.Point(118, 19);
            this.LblNomePasta.Name = "LblNomePasta";
            this.LblNomePasta.Size = new System.Drawing.Size(109, 13);
            this.LblNomePasta.TabIndex = 2;
            this.LblNomePasta.Text = "Nome da Pasta Excel";
            // 
            // RbArquivoCSV
            // 
            this.RbArquivoCSV.AutoSize = true;
            this.RbArquivoCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbArquivoCSV.Location = new System.Drawing.Point(17, 42);
            this.RbArquivoCSV.Name = "RbArquivoCSV";
            this.RbArquivoCSV.Size = new System.Drawing.Size(85, 17);
            this.RbArquivoCSV.TabIndex = 1;
            this.RbArquivoCSV.TabStop = true;
            this.RbArquivoCSV.Text = "&Arquivo CSV";
            this.RbArquivoCSV.UseVisualStyleBackColor = true;
            this.RbArquivoCSV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            // 
            // RbExcel
            // 
            this.RbExcel.AutoSize = true;
            this.RbExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbExcel.Location = new System.Drawing.Point(17, 19);
            this.RbExcel.Name = "RbExcel";
            this.RbExcel.Size = new System.Drawing.Size(91, 17);
            this.RbExcel.TabIndex = 0;
            this.RbExcel.TabStop = true;
            this.RbExcel.Text = "&Planilha Excel";
            this.RbExcel.UseVisualStyleBackColor = true;
            this.RbExcel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            // 
            // PagLogProdutos
            // 
            this.PagLogProdutos.Controls.Add(this.LbxLogProdutos);
            this.PagLogProdutos.Location = new System.Drawing.Point(4, 22);
            this.PagLogProdutos.Name = "PagLogProdutos";
            this.PagLogProdutos.Padding = new System.Windows.Forms.Padding(3);
            this.PagLogProdutos.Size = new System.Drawing.Size(826, 514);
            this.PagLogProdutos.TabIndex = 1;
            this.PagLogProdutos.Text = "Log Produtos";
            this.PagLogProdutos.UseVisualStyleBackColor = true;
            // 
            // LbxLogProdutos
            // 
            this.LbxLogProdutos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LbxLogProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbxLogProdutos.FormattingEnabled = true;
            this.LbxLogProdutos.HorizontalScrollbar = true;
            this.LbxLogProdutos.ItemHeight = 15;
            this.LbxLogProdutos.Location = new System.Drawing.Point(3, 3);
            this.LbxLogProdutos.Name = "LbxLogProdutos";
            this.LbxLogProdutos.ScrollAlwaysVisible = true;
            this.LbxLogProdutos.Size = new System.Drawing.Size(820, 508);
            this.LbxLogProdutos.TabIndex = 0;
            this.LbxLogProdutos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            // 
            // PagLogPedidos
            // 
            this.PagLogPedidos.Controls.Add(this.LbxLogPedidos);
            this.PagLogPedidos.Location = new System.Drawing.Point(4, 22);
            this.PagLogPedidos.Name = "PagLogPedidos";
            this.PagLogPedidos.Padding = new System.Windows.Forms.Padding(3);
            this.PagLogPedidos.Size = new System.Drawing.Size(826, 514);
            this.PagLogPedidos.TabIndex = 2;
            this.PagLogPedidos.Text = "Log Pedidos";
            this.PagLogPedidos.UseVisualStyleBackColor = true;
            // 
            // LbxLogPedidos
            // 
            this.LbxLogPedidos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LbxLogPedidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbxLogPedidos.FormattingEnabled = true;
            this.LbxLogPedidos.HorizontalScrollbar = true;
            this.LbxLogPedidos.ItemHeight = 15;
            this.LbxLogPedidos.Location = new System.Drawing.Point(3, 3);
            this.LbxLogPedidos.Name = "LbxLogPedidos";
            this.LbxLogPedidos.ScrollAlwaysVisible = true;
            this.LbxLogPedidos.Size = new System.Drawing.Size(820, 508);
            this.LbxLogPedidos.TabIndex = 1;
            this.LbxLogPedidos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            // 
            // PagLogIntegracao
            // 
            this.PagLogIntegracao.Controls.Add(this.DgvLogInt);
            this.PagLogIntegracao.Controls.Add(this.PanObs);
            this.PagLogIntegracao.Controls.Add(this.PanFiltros);
            this.PagLogIntegracao.Location = new System.Drawing.Point(4, 22);
            this.PagLogIntegracao.Name = "PagLogIntegracao";
            this.PagLogIntegracao.Padding = new System.Windows.Forms.Padding(3);
            this.PagLogIntegracao.Size = new System.Drawing.Size(826, 514);
            this.PagLogIntegracao.TabIndex = 3;
            this.PagLogIntegracao.Text = "Log Integração";
            this.PagLogIntegracao.UseVisualStyleBackColor = true;
            // 
            // DgvLogInt
            // 
            this.DgvLogInt.AllowUserToAddRows = false;
            this.DgvLogInt.AllowUserToDeleteRows = false;
            this.DgvLogInt.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DgvLogInt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvLogInt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColDataLog,
            this.ColHoraLog,
            this.ColOperacao,
            this.ColTabela,
            this.ColChave,
            this.ColObs});
            this.DgvLogInt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvLogInt.Location = new System.Drawing.Point(3, 66);
            this.DgvLogInt.Name = "DgvLogInt";
            this.DgvLogInt.ReadOnly = true;
            this.DgvLogInt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvLogInt.Size = new System.Drawing.Size(820, 345);
            this.DgvLogInt.TabIndex = 1;
            this.DgvLogInt.DoubleClick += new System.EventHandler(this.DoubleClick_Objeto);
            // 
            // ColDataLog
            // 
            this.ColDataLog.DataPropertyName = "DataLog";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "d";
            this.ColDataLog.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColDataLog.HeaderText = "Data";
            this.ColDataLog.Name = "ColDataLog";
            this.ColDataLog.ReadOnly = true;
            this.ColDataLog.Width = 70;
            // 
            // ColHoraLog
            // 
            this.ColHoraLog.DataPropertyName = "HoraLogEditada";
            this.ColHoraLog.HeaderText = "Hora";
            this.ColHoraLog.Name = "ColHoraLog";
            this.ColHoraLog.ReadOnly = true;
            this.ColHoraLog.Width = 60;
            // 
            // ColOperacao
            // 
            this.ColOperacao.DataPropertyName = "TipoOperacao";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColOperacao.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColOperacao.HeaderText = "Operação";
            this.ColOperacao.Name = "ColOperacao";
            this.ColOperacao.ReadOnly = true;
            // 
            // ColTabela
            // 
            this.ColTabela.DataPropertyName = "Tabela";
            this.ColTabela.HeaderText = "Tabela";
            this.ColTabela.Name = "ColTabela";
            this.ColTabela.ReadOnly = true;
            this.ColTabela.Width = 150;
            // 
            // ColChave
            // 
            this.ColChave.DataPropertyName = "Chave";
            this.ColChave.HeaderText = "Chave";
            this.ColChave.Name = "ColChave";
            this.ColChave.ReadOnly = true;
            // 
            // ColObs
            // 
            this.ColObs.DataPropertyName = "Observacoes";
            this.ColObs.HeaderText = "Observações";
            this.ColObs.Name = "ColObs";
            this.ColObs.ReadOnly = true;
            this.ColObs.Width = 260;
            // 
            // PanObs
            // 
            this.PanObs.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PanObs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanObs.Controls.Add(this.TxtObs);
            this.PanObs.Controls.Add(this.LblObs);
            this.PanObs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanObs.Location = new System.Drawing.Point(3, 411);
            this.PanObs.Name = "PanObs";
            this.PanObs.Size = new System.Drawing.Size(820, 100);
            this.PanObs.TabIndex = 2;
            // 
            // TxtObs
            // 
            this.TxtObs.Location = new System.Drawing.Point(11, 21);
            this.TxtObs.Multiline = true;
            this.TxtObs.Name = "TxtObs";
            this.TxtObs.ReadOnly = true;
            this.TxtObs.Size = new System.Drawing.Size(789, 65);
            this.TxtObs.TabIndex = 1;
            this.TxtObs.TabStop = false;
            // 
            // LblObs
            // 
            this.LblObs.AutoSize = true;
            this.LblObs.Location = new System.Drawing.Point(11, 5);
            this.LblObs.Name = "LblObs";
            this.LblObs.Size = new System.Drawing.Size(70, 13);
            this.LblObs.TabIndex = 0;
            this.LblObs.Text = "Observações";
            // 
            // PanFiltros
            // 
            this.PanFiltros.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PanFiltros.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanFiltros.Controls.Add(this.BtnFiltrar);
            this.PanFiltros.Controls.Add(this.TxtChave);
            this.PanFiltros.Controls.Add(this.LblChave);
            this.PanFiltros.Controls.Add(this.TxtTabela);
            this.PanFiltros.Controls.Add(this.LblTabela);
            this.PanFiltros.Controls.Add(this.CbxTipoOperacao);
            this.PanFiltros.Controls.Add(this.LblTipoOpr);
            this.PanFiltros.Controls.Add(this.DtpLogDtFim);
            this.PanFiltros.Controls.Add(this.LblLogDtFim);
            this.PanFiltros.Controls.Add(this.DtpLogDtIni);
            this.PanFiltros.Controls.Add(this.LblDtLogIni);
            this.PanFiltros.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanFiltros.Location = new System.Drawing.Point(3, 3);
            this.PanFiltros.Name = "PanFiltros";
            this.PanFiltros.Size = new System.Drawing.Size(820, 63);
            this.PanFiltros.TabIndex = 0;
            // 
            // TxtChave
            // 
            this.TxtChave.Location = new System.Drawing.Point(507, 24);
            this.TxtChave.Name = "TxtChave";
            this.TxtChave.Size = new System.Drawing.Size(178, 20);
            this.TxtChave.TabIndex = 9;
            this.TxtChave.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblChave
            // 
            this.LblChave.AutoSize = true;
            this.LblChave.Location = new System.Drawing.Point(507, 8);
            this.LblChave.Name = "LblChave";
            this.LblChave.Size = new System.Drawing.Size(80, 13);
            this.LblChave.TabIndex = 8;
            this.LblChave.Text = "Chave Registro";
            // 
            // TxtTabela
            // 
            this.TxtTabela.Location = new System.Drawing.Point(323, 24);
            this.TxtTabela.Name = "TxtTabela";
            this.TxtTabela.Size = new System.Drawing.Size(178, 20);
            this.TxtTabela.TabIndex = 7;
            this.TxtTabela.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblTabela
            // 
            this.LblTabela.AutoSize = true;
            this.LblTabela.Location = new System.Drawing.Point(323, 8);
            this.LblTabela.Name = "LblTabela";
            this.LblTabela.Size = new System.Drawing.Size(86, 13);
            this.LblTabela.TabIndex = 6;
            this.LblTabela.Text = "Nome da Tabela";
            // 
            // CbxTipoOperacao
            // 
            this.CbxTipoOperacao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxTipoOperacao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxTipoOperacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxTipoOperacao.FormattingEnabled = true;
            this.CbxTipoOperacao.Location = new System.Drawing.Point(193, 24);
            this.CbxTipoOperacao.Name = "CbxTipoOperacao";
            this.CbxTipoOperacao.Size = new System.Drawing.Size(124, 21);
            this.CbxTipoOperacao.TabIndex = 5;
            this.CbxTipoOperacao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblTipoOpr
            // 
            this.LblTipoOpr.AutoSize = true;
            this.LblTipoOpr.Location = new System.Drawing.Point(208, 8);
            this.LblTipoOpr.Name = "LblTipoOpr";
            this.LblTipoOpr.Size = new System.Drawing.Size(93, 13);
            this.LblTipoOpr.TabIndex = 4;
            this.LblTipoOpr.Text = "Tipo de Operação";
            // 
            // DtpLogDtFim
            // 
            this.DtpLogDtFim.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpLogDtFim.Location = new System.Drawing.Point(103, 24);
            this.DtpLogDtFim.Name = "DtpLogDtFim";
            this.DtpLogDtFim.Size = new System.Drawing.Size(84, 20);
            this.DtpLogDtFim.TabIndex = 3;
            this.DtpLogDtFim.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblLogDtFim
            // 
            this.LblLogDtFim.AutoSize = true;
            this.LblLogDtFim.Location = new System.Drawing.Point(115, 8);
            this.LblLogDtFim.Name = "LblLogDtFim";
            this.LblLogDtFim.Size = new System.Drawing.Size(55, 13);
            this.LblLogDtFim.TabIndex = 2;
            this.LblLogDtFim.Text = "Data Final";
            // 
            // DtpLogDtIni
            // 
            this.DtpLogDtIni.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpLogDtIni.Location = new System.Drawing.Point(13, 24);
            this.DtpLogDtIni.Name = "DtpLogDtIni";
            this.DtpLogDtIni.Size = new System.Drawing.Size(84, 20);
            this.DtpLogDtIni.TabIndex = 1;
            this.DtpLogDtIni.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objetos);
            // 
            // LblDtLogIni
            // 
            this.LblDtLogIni.AutoSize = true;
            this.LblDtLogIni.Location = new System.Drawing.Point(24, 8);
            this.LblDtLogIni.Name = "LblDtLogIni";
            this.LblDtLogIni.Size = new System.Drawing.Size(60, 13);
            this.LblDtLogIni.TabIndex = 0;
            this.LblDtLogIni.Text = "Data Inicial";
            // 
            // PagStatusPed
            // 
            this.PagStatusPed.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagStatusPed.Controls.Add(this.DgvListaStatusPed);
            this.PagStatusPed.Location = new System.Drawing.Point(4, 22);
            this.PagStatusPed.Name = "PagStatusPed";
            this.PagStatusPed.Padding = new System.Windows.Forms.Padding(3);
            this.PagStatusPed.Size = new System.Drawing.Size(826, 514);
            this.PagStatusPed.TabIndex = 6;
            this.PagStatusPed.Text = "Lista Status Pedido";
            // 
            // DgvListaStatusPed
            // 
            this.DgvListaStatusPed.AllowUserToAddRows = false;
            this.DgvListaStatusPed.AllowUserToDeleteRows = false;
            this.DgvListaStatusPed.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DgvListaStatusPed.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvListaStatusPed.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColIdStatus,
            this.ColStatus,
            this.ColAtivo});
            this.DgvListaStatusPed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvListaStatusPed.Location = new System.Drawing.Point(3, 3);
            this.DgvListaStatusPed.MultiSelect = false;
            this.DgvListaStatusPed.Name = "DgvListaStatusPed";
            this.DgvListaStatusPed.ReadOnly = true;
            this.DgvListaStatusPed.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvListaStatusPed.Size = new System.Drawing.Size(820, 508);
            this.DgvListaStatusPed.TabIndex = 1;
            // 
            // ColIdStatus
            // 
            this.ColIdStatus.DataPropertyName = "IdStatus";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "N0";
            this.ColIdStatus.DefaultCellStyle = dataGridViewCellStyle21;
            this.ColIdStatus.HeaderText = "Código";
            this.ColIdStatus.Name = "ColIdStatus";
            this.ColIdStatus.ReadOnly = true;
            this.ColIdStatus.Width = 50;
            // 
            // ColStatus
            // 
            this.ColStatus.DataPropertyName = "Nome";
            this.ColStatus.HeaderText = "Nome do Status";
            this.ColStatus.Name = "ColStatus";
            this.ColStatus.ReadOnly = true;
            this.ColStatus.Width = 400;
            // 
            // ColAtivo
            // 
            this.ColAtivo.DataPropertyName = "Ativo";
            this.ColAtivo.HeaderText = "Ativo";
            this.ColAtivo.Name = "ColAtivo";
            this.ColAtivo.ReadOnly = true;
            this.ColAtivo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColAtivo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColAtivo.Width = 50;
            // 
            // PagListaCli
            // 
            this.PagListaCli.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagListaCli.Controls.Add(this.GbxListaCli);
            this.PagListaCli.Location = new System.Drawing.Point(4, 22);
            this.PagListaCli.Name = "PagListaCli";
            this.PagListaCli.Padding = new System.Windows.Forms.Padding(3);
            this.PagListaCli.Size = new System.Drawing.Size(826, 514);
            this.PagListaCli.TabIndex = 7;
            this.PagListaCli.Text = "Lista Clientes";
            // 
            // GbxListaCli
            // 
            this.GbxListaCli.Controls.Add(this.DgvListaCli);
            this.GbxListaCli.Location = new System.Drawing.Point(12, 6);
            this.GbxListaCli.Name = "GbxListaCli";
            this.GbxListaCli.Size = new System.Drawing.Size(797, 329);
            this.GbxListaCli.TabIndex = 0;
            this.GbxListaCli.TabStop = false;
            this.GbxListaCli.Text = "Lista de Clientes";
            // 
            // DgvListaCli
            // 
            this.DgvListaCli.AllowUserToAddRows = false;
            this.DgvListaCli.AllowUserToDeleteRows = false;
            this.DgvListaCli.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DgvListaCli.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvListaCli.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvListaCli.Location = new System.Drawing.Point(3, 16);
            this.DgvListaCli.Name = "DgvListaCli";
            this.DgvListaCli.ReadOnly = true;
            this.DgvListaCli.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvListaCli.Size = new System.Drawing.Size(791, 310);
            this.DgvListaCli.TabIndex = 0;
            // 
            // PagImagens
            // 
            this.PagImagens.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagImagens.Controls.Add(this.BtnImgProcessar);
            this.PagImagens.Controls.Add(this.DgvImagens);
            this.PagImagens.Controls.Add(this.GbxArquivoImg);
            this.PagImagens.Location = new System.Drawing.Point(4, 22);
            this.PagImagens.Name = "PagImagens";
            this.PagImagens.Padding = new System.Windows.Forms.Padding(3);
            this.PagImagens.Size = new System.Drawing.Size(826, 514);
            this.PagImagens.TabIndex = 8;
            this.PagImagens.Text = "Imagens";
            // 
            // BtnImgProcessar
            // 
            this.BtnImgProcessar.AutoSize = true;
            this.BtnImgProcessar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnImgProcessar.Location = new System.Drawing.Point(322, 471);
            this.BtnImgProcessar.Name = "BtnImgProcessar";
            this.BtnImgProcessar.Size = new System.Drawing.Size(131, 32);
            this.BtnImgProcessar.TabIndex = 5;
            this.BtnImgProcessar.Tag = "ProcessarImg";
            this.BtnImgProcessar.Text = "&Processar Arquivo";
            this.BtnImgProcessar.UseVisualStyleBackColor = true;
            // 
            // DgvImagens
            // 
            this.DgvImagens.AllowUserToAddRows = false;
            this.DgvImagens.AllowUserToDeleteRows = false;
            this.DgvImagens.AllowUserToResizeRows = false;
            this.DgvImagens.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DgvImagens.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvImagens.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColImgIdTray,
            this.ColImgProduto,
            this.ColImgUrl,
            this.ColResultado});
            this.DgvImagens.Location = new System.Drawing.Point(12, 74);
            this.DgvImagens.MultiSelect = false;
            this.DgvImagens.Name = "DgvImagens";
            this.DgvImagens.ReadOnly = true;
            this.DgvImagens.RowHeadersVisible = false;
            this.DgvImagens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvImagens.Size = new System.Drawing.Size(795, 391);
            this.DgvImagens.TabIndex = 4;
            // 
            // ColImgIdTray
            // 
            this.ColImgIdTray.DataPropertyName = "IdTray";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "N0";
            this.ColImgIdTray.DefaultCellStyle = dataGridViewCellStyle23;
            this.ColImgIdTray.HeaderText = "Id Tray";
            this.ColImgIdTray.Name = "ColImgIdTray";
            this.ColImgIdTray.ReadOnly = true;
            this.ColImgIdTray.Width = 70;
            // 
            // ColImgProduto
            // 
            this.ColImgProduto.DataPropertyName = "CodProduto";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "N0";
            this.ColImgProduto.DefaultCellStyle = dataGridViewCellStyle24;
            this.ColImgProduto.HeaderText = "Produto";
            this.ColImgProduto.Name = "ColImgProduto";
            this.ColImgProduto.ReadOnly = true;
            this.ColImgProduto.Width = 70;
            // 
            // ColImgUrl
            // 
            this.ColImgUrl.DataPropertyName = "UrlImagem";
            this.ColImgUrl.HeaderText = "Imagem do Produto";
            this.ColImgUrl.Name = "ColImgUrl";
            this.ColImgUrl.ReadOnly = true;
            this.ColImgUrl.Width = 550;
            // 
            // ColResultado
            // 
            this.ColResultado.DataPropertyName = "Resultado";
            this.ColResultado.HeaderText = "Resultado";
            this.ColResultado.Name = "ColResultado";
            this.ColResultado.ReadOnly = true;
            this.ColResultado.Visible = false;
            this.ColResultado.Width = 500;
            // 
            // GbxArquivoImg
            // 
            this.GbxArquivoImg.Controls.Add(this.ChkImgCabec);
            this.GbxArquivoImg.Controls.Add(this.BtnImgCarregar);
            this.GbxArquivoImg.Controls.Add(this.TxtImgArquivo);
            this.GbxArquivoImg.Controls.Add(this.BtnImgArquivo);
            this.GbxArquivoImg.Controls.Add(this.LblImgArquivo);
            this.GbxArquivoImg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxArquivoImg.Location = new System.Drawing.Point(12, 12);
            this.GbxArquivoImg.Name = "GbxArquivoImg";
            this.GbxArquivoImg.Size = new System.Drawing.Size(795, 56);
            this.GbxArquivoImg.TabIndex = 3;
            this.GbxArquivoImg.TabStop = false;
            this.GbxArquivoImg.Text = "Seleção de Arquivo";
            // 
            // ChkImgCabec
            // 
            this.ChkImgCabec.AutoSize = true;
            this.ChkImgCabec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChkImgCabec.Location = new System.Drawing.Point(17, 24);
            this.ChkImgCabec.Name = "ChkImgCabec";
            this.ChkImgCabec.Size = new System.Drawing.Size(194, 17);
            this.ChkImgCabec.TabIndex = 4;
            this.ChkImgCabec.Text = "&Usar primeira linha como cabecalho";
            this.ChkImgCabec.UseVisualStyleBackColor = true;
            // 
            // BtnImgCarregar
            // 
            this.BtnImgCarregar.AutoSize = true;
            this.BtnImgCarregar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnImgCarregar.Location = new System.Drawing.Point(702, 16);
            this.BtnImgCarregar.Name = "BtnImgCarregar";
            this.BtnImgCarregar.Size = new System.Drawing.Size(84, 32);
            this.BtnImgCarregar.TabIndex = 8;
            this.BtnImgCarregar.Tag = "CarregarImg";
            this.BtnImgCarregar.Text = "&Carregar";
            this.BtnImgCarregar.UseVisualStyleBackColor = true;
            // 
            // TxtImgArquivo
            // 
            this.TxtImgArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtImgArquivo.Location = new System.Drawing.Point(338, 22);
            this.TxtImgArquivo.Name = "TxtImgArquivo";
            this.TxtImgArquivo.Size = new System.Drawing.Size(359, 20);
            this.TxtImgArquivo.TabIndex = 7;
            this.TxtImgArquivo.Tag = "BuscarImg";
            // 
            // LblImgArquivo
            // 
            this.LblImgArquivo.AutoSize = true;
            this.LblImgArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblImgArquivo.Location = new System.Drawing.Point(221, 26);
            this.LblImgArquivo.Name = "LblImgArquivo";
            this.LblImgArquivo.Size = new System.Drawing.Size(89, 13);
            this.LblImgArquivo.TabIndex = 5;
            this.LblImgArquivo.Text = "Nome do Arquivo";
            // 
            // PagEstoque
            // 
            this.PagEstoque.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.PagEstoque.Controls.Add(this.DgvEstoquePendente);
            this.PagEstoque.Controls.Add(this.panel1);
            this.PagEstoque.Location = new System.Drawing.Point(4, 22);
            this.PagEstoque.Name = "PagEstoque";
            this.PagEstoque.Padding = new System.Windows.Forms.Padding(3);
            this.PagEstoque.Size = new System.Drawing.Size(826, 514);
            this.PagEstoque.TabIndex = 9;
            this.PagEstoque.Text = "Estoque Divergente";
            // 
            // DgvEstoquePendente
            // 
            this.DgvEstoquePendente.AllowUserToAddRows = false;
            this.DgvEstoquePendente.AllowUserToDeleteRows = false;
            this.DgvEstoquePendente.BackgroundColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DgvEstoquePendente.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvEstoquePendente.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCodIxvinia,
            this.ColIdTray,
            this.ColDescProduto,
            this.ColStatusSite,
            this.ColEhKitTray,
            this.ColQtdIXVINIA,
            this.ColQtdTray,
            this.ColUltAtu});
            this.DgvEstoquePendente.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvEstoquePendente.Location = new System.Drawing.Point(3, 3);
            this.DgvEstoquePendente.MultiSelect = false;
            this.DgvEstoquePendente.Name = "DgvEstoquePendente";
            this.DgvEstoquePendente.ReadOnly = true;
            this.DgvEstoquePendente.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvEstoquePendente.Size = new System.Drawing.Size(820, 459);
            this.DgvEstoquePendente.TabIndex = 3;
            // 
            // ColCodIxvinia
            // 
            this.ColCodIxvinia.DataPropertyName = "CodigoIxvinia";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle25.Format = "N0";
            this.ColCodIxvinia.DefaultCellStyle = dataGridViewCellStyle25;
            this.ColCodIxvinia.HeaderText = "IXVINIA";
            this.ColCodIxvinia.Name = "ColCodIxvinia";
            this.ColCodIxvinia.ReadOnly = true;
            this.ColCodIxvinia.Width = 60;
            // 
            // ColIdTray
            // 
            this.ColIdTray.DataPropertyName = "IdTray";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle26.Format = "N0";
            this.ColIdTray.DefaultCellStyle = dataGridViewCellStyle26;
            this.ColIdTray.HeaderText = "Tray";
            this.ColIdTray.Name = "ColIdTray";
            this.ColIdTray.ReadOnly = true;
            this.ColIdTray.Width = 60;
            // 
            // ColDescProduto
            // 
            this.ColDescProduto.DataPropertyName = "Descricao";
            this.ColDescProduto.HeaderText = "Descrição Produto";
            this.ColDescProduto.Name = "ColDescProduto";
            this.ColDescProduto.ReadOnly = true;
            this.ColDescProduto.Width = 250;
            // 
            // ColStatusSite
            // 
            this.ColStatusSite.DataPropertyName = "Status";
            this.ColStatusSite.HeaderText = "Status";
            this.ColStatusSite.Name = "ColStatusSite";
            this.ColStatusSite.ReadOnly = true;
            this.ColStatusSite.Width = 70;
            // 
            // ColEhKitTray
            // 
            this.ColEhKitTray.DataPropertyName = "EhKitTray";
            this.ColEhKitTray.HeaderText = "KitTray";
            this.ColEhKitTray.Name = "ColEhKitTray";
            this.ColEhKitTray.ReadOnly = true;
            this.ColEhKitTray.Width = 50;
            // 
            // ColQtdIXVINIA
            // 
            this.ColQtdIXVINIA.DataPropertyName = "QuantIxvinia";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "N0";
            this.ColQtdIXVINIA.DefaultCellStyle = dataGridViewCellStyle27;
            this.ColQtdIXVINIA.HeaderText = "Quant Ixvinia";
            this.ColQtdIXVINIA.Name = "ColQtdIXVINIA";
            this.ColQtdIXVINIA.ReadOnly = true;
            this.ColQtdIXVINIA.Width = 85;
            // 
            // ColQtdTray
            // 
            this.ColQtdTray.DataPropertyName = "QuantTray";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N0";
            this.ColQtdTray.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColQtdTray.HeaderText = "Quant Tray";
            this.ColQtdTray.Name = "ColQtdTray";
            this.ColQtdTray.ReadOnly = true;
            this.ColQtdTray.Width = 85;
            // 
            // ColUltAtu
            // 
            this.ColUltAtu.DataPropertyName = "UltimaAtu";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "d";
            this.ColUltAtu.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColUltAtu.HeaderText = "Atualização";
            this.ColUltAtu.Name = "ColUltAtu";
            this.ColUltAtu.ReadOnly = true;
            this.ColUltAtu.Width = 90;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BtnSalvarLista);
            this.panel1.Controls.Add(this.BtnAtuEstoque);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 462);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(820, 49);
            this.panel1.TabIndex = 0;
            // 
            // NIcon
            // 
            this.NIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("NIcon.Icon")));
            this.NIcon.Tag = "Notificacao";
            this.NIcon.Text = "TrayIntegração";
            this.NIcon.Visible = true;
            this.NIcon.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // TxtListaPrecoPreferencial
            // 
            this.TxtListaPrecoPreferencial.Location = new System.Drawing.Point(138, 108);
            this.TxtListaPrecoPreferencial.Name = "TxtListaPrecoPreferencial";
            this.TxtListaPrecoPreferencial.Size = new System.Drawing.Size(46, 20);
            this.TxtListaPrecoPreferencial.TabIndex = 12;
            this.TxtListaPrecoPreferencial.Tag = "ListaPrecoPreferencial";
            this.TxtListaPrecoPreferencial.Text = "0";
            this.TxtListaPrecoPreferencial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblListaPreferencial
            // 
            this.LblListaPreferencial.AutoSize = true;
            this.LblListaPreferencial.Location = new System.Drawing.Point(17, 112);
            this.LblListaPreferencial.Name = "LblListaPreferencial";
            this.LblListaPreferencial.Size = new System.Drawing.Size(119, 13);
            this.LblListaPreferencial.TabIndex = 11;
            this.LblListaPreferencial.Text = "Lista Preço Preferencial";
            // 
            // GbxStatus
            // 
            this.GbxStatus.Controls.Add(this.TxtCodStatusPedImp);
            this.GbxStatus.Controls.Add(this.TxtCodStatusPedIxvinia);
            this.GbxStatus.Controls.Add(this.LblCodStatusPedTray);
            this.GbxStatus.Controls.Add(this.LblCodStatusPedIxvinia);
            this.GbxStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbxStatus.Location = new System.Drawing.Point(13, 110);
            this.GbxStatus.Name = "GbxStatus";
            this.GbxStatus.Size = new System.Drawing.Size(371, 53);
            this.GbxStatus.TabIndex = 12;
            this.GbxStatus.TabStop = false;
            this.GbxStatus.Text = "Códigos de Status";
            // 
            // BtnCondigAddCli
            // 
            this.BtnCondigAddCli.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.gear_preferences;
            this.BtnCondigAddCli.Location = new System.Drawing.Point(261, 60);
            this.BtnCondigAddCli.Name = "BtnCondigAddCli";
            this.BtnCondigAddCli.Size = new System.Drawing.Size(122, 66);
            this.BtnCondigAddCli.TabIndex = 7;
            this.BtnCondigAddCli.Tag = "ConfigAddCli";
            this.BtnCondigAddCli.Text = "Mais Opções";
            this.BtnCondigAddCli.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtnCondigAddCli.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BtnCondigAddCli.UseVisualStyleBackColor = true;
            this.BtnCondigAddCli.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnStatusExtras
            // 
            this.BtnStatusExtras.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.gear_preferences1;
            this.BtnStatusExtras.Location = new System.Drawing.Point(267, 30);
            this.BtnStatusExtras.Name = "BtnStatusExtras";
            this.BtnStatusExtras.Size = new System.Drawing.Size(117, 24);
            this.BtnStatusExtras.TabIndex = 3;
            this.BtnStatusExtras.Tag = "StatusExtras";
            this.BtnStatusExtras.Text = "Status Extras";
            this.BtnStatusExtras.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnStatusExtras.UseVisualStyleBackColor = true;
            this.BtnStatusExtras.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnConfigAdd
            // 
            this.BtnConfigAdd.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.gear_preferences;
            this.BtnConfigAdd.Location = new System.Drawing.Point(197, 169);
            this.BtnConfigAdd.Name = "BtnConfigAdd";
            this.BtnConfigAdd.Size = new System.Drawing.Size(187, 32);
            this.BtnConfigAdd.TabIndex = 14;
            this.BtnConfigAdd.Tag = "ConfigAdd";
            this.BtnConfigAdd.Text = "Configurações Adicionais";
            this.BtnConfigAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnConfigAdd.UseVisualStyleBackColor = true;
            this.BtnConfigAdd.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnAddEmpEstoque
            // 
            this.BtnAddEmpEstoque.AutoSize = true;
            this.BtnAddEmpEstoque.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnAddEmpEstoque.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.add;
            this.BtnAddEmpEstoque.Location = new System.Drawing.Point(223, 55);
            this.BtnAddEmpEstoque.Name = "BtnAddEmpEstoque";
            this.BtnAddEmpEstoque.Size = new System.Drawing.Size(22, 22);
            this.BtnAddEmpEstoque.TabIndex = 6;
            this.BtnAddEmpEstoque.Tag = "AddEmpEstoque";
            this.BtnAddEmpEstoque.UseVisualStyleBackColor = true;
            this.BtnAddEmpEstoque.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnOpcExtras
            // 
            this.BtnOpcExtras.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.gear_preferences;
            this.BtnOpcExtras.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BtnOpcExtras.Location = new System.Drawing.Point(273, 227);
            this.BtnOpcExtras.Name = "BtnOpcExtras";
            this.BtnOpcExtras.Size = new System.Drawing.Size(111, 46);
            this.BtnOpcExtras.TabIndex = 27;
            this.BtnOpcExtras.Tag = "OpcExtras";
            this.BtnOpcExtras.Text = "Opções Extras";
            this.BtnOpcExtras.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtnOpcExtras.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BtnOpcExtras.UseVisualStyleBackColor = true;
            this.BtnOpcExtras.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnSalvar
            // 
            this.BtnSalvar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.disk_blue;
            this.BtnSalvar.Location = new System.Drawing.Point(288, 150);
            this.BtnSalvar.Name = "BtnSalvar";
            this.BtnSalvar.Size = new System.Drawing.Size(95, 32);
            this.BtnSalvar.TabIndex = 10;
            this.BtnSalvar.Tag = "Salvar";
            this.BtnSalvar.Text = "&Salvar";
            this.BtnSalvar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalvar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnSalvar.UseVisualStyleBackColor = true;
            this.BtnSalvar.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnConexoes
            // 
            this.BtnConexoes.AutoSize = true;
            this.BtnConexoes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnConexoes.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.clients2;
            this.BtnConexoes.Location = new System.Drawing.Point(361, 31);
            this.BtnConexoes.Name = "BtnConexoes";
            this.BtnConexoes.Size = new System.Drawing.Size(22, 22);
            this.BtnConexoes.TabIndex = 3;
            this.BtnConexoes.Tag = "Conexoes";
            this.BtnConexoes.UseVisualStyleBackColor = true;
            this.BtnConexoes.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnArquivo
            // 
            this.BtnArquivo.AutoSize = true;
            this.BtnArquivo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnArquivo.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.folder;
            this.BtnArquivo.Location = new System.Drawing.Point(312, 62);
            this.BtnArquivo.Name = "BtnArquivo";
            this.BtnArquivo.Size = new System.Drawing.Size(22, 22);
            this.BtnArquivo.TabIndex = 6;
            this.BtnArquivo.TabStop = false;
            this.BtnArquivo.Tag = "Arquivo";
            this.BtnArquivo.UseVisualStyleBackColor = true;
            this.BtnArquivo.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnFiltrar
            // 
            this.BtnFiltrar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.funnel_preferences;
            this.BtnFiltrar.Location = new System.Drawing.Point(705, 17);
            this.BtnFiltrar.Name = "BtnFiltrar";
            this.BtnFiltrar.Size = new System.Drawing.Size(95, 32);
            this.BtnFiltrar.TabIndex = 18;
            this.BtnFiltrar.Tag = "Filtrar";
            this.BtnFiltrar.Text = "&Filtrar";
            this.BtnFiltrar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnFiltrar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnFiltrar.UseVisualStyleBackColor = true;
            this.BtnFiltrar.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnImgArquivo
            // 
            this.BtnImgArquivo.AutoSize = true;
            this.BtnImgArquivo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnImgArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnImgArquivo.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.folder;
            this.BtnImgArquivo.Location = new System.Drawing.Point(312, 21);
            this.BtnImgArquivo.Name = "BtnImgArquivo";
            this.BtnImgArquivo.Size = new System.Drawing.Size(22, 22);
            this.BtnImgArquivo.TabIndex = 6;
            this.BtnImgArquivo.TabStop = false;
            this.BtnImgArquivo.Tag = "BuscarImg";
            this.BtnImgArquivo.UseVisualStyleBackColor = true;
            // 
            // BtnSalvarLista
            // 
            this.BtnSalvarLista.Enabled = false;
            this.BtnSalvarLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSalvarLista.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.disk_blue;
            this.BtnSalvarLista.Location = new System.Drawing.Point(9, 9);
            this.BtnSalvarLista.Name = "BtnSalvarLista";
            this.BtnSalvarLista.Size = new System.Drawing.Size(130, 30);
            this.BtnSalvarLista.TabIndex = 1;
            this.BtnSalvarLista.Tag = "SalvarLista";
            this.BtnSalvarLista.Text = "&Salvar Lista";
            this.BtnSalvarLista.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalvarLista.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnSalvarLista.UseVisualStyleBackColor = true;
            this.BtnSalvarLista.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnAtuEstoque
            // 
            this.BtnAtuEstoque.Enabled = false;
            this.BtnAtuEstoque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAtuEstoque.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.gear_run;
            this.BtnAtuEstoque.Location = new System.Drawing.Point(665, 9);
            this.BtnAtuEstoque.Name = "BtnAtuEstoque";
            this.BtnAtuEstoque.Size = new System.Drawing.Size(130, 30);
            this.BtnAtuEstoque.TabIndex = 0;
            this.BtnAtuEstoque.Tag = "AjustarEstoque";
            this.BtnAtuEstoque.Text = "&Ajustar Estoque";
            this.BtnAtuEstoque.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAtuEstoque.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnAtuEstoque.UseVisualStyleBackColor = true;
            this.BtnAtuEstoque.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnFechar
            // 
            this.BtnFechar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.exit;
            this.BtnFechar.Location = new System.Drawing.Point(212, 10);
            this.BtnFechar.Name = "BtnFechar";
            this.BtnFechar.Size = new System.Drawing.Size(95, 32);
            this.BtnFechar.TabIndex = 2;
            this.BtnFechar.Tag = "Fechar";
            this.BtnFechar.Text = "Fec&har";
            this.BtnFechar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnFechar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnFechar.UseVisualStyleBackColor = true;
            this.BtnFechar.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnParar
            // 
            this.BtnParar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.media_stop;
            this.BtnParar.Location = new System.Drawing.Point(111, 10);
            this.BtnParar.Name = "BtnParar";
            this.BtnParar.Size = new System.Drawing.Size(95, 32);
            this.BtnParar.TabIndex = 1;
            this.BtnParar.Tag = "Parar";
            this.BtnParar.Text = "&Parar";
            this.BtnParar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnParar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnParar.UseVisualStyleBackColor = true;
            this.BtnParar.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // BtnExecutar
            // 
            this.BtnExecutar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.media_play;
            this.BtnExecutar.Location = new System.Drawing.Point(10, 10);
            this.BtnExecutar.Name = "BtnExecutar";
            this.BtnExecutar.Size = new System.Drawing.Size(95, 32);
            this.BtnExecutar.TabIndex = 0;
            this.BtnExecutar.Tag = "Executar";
            this.BtnExecutar.Text = "&Executar";
            this.BtnExecutar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnExecutar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnExecutar.UseVisualStyleBackColor = true;
            this.BtnExecutar.Click += new System.EventHandler(this.Click_Objetos);
            // 
            // FrmPrincipal1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(859, 660);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.PanBotoes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FrmPrincipal1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Integração Loja Virtual";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPrincipal_FormClosing);
            this.Load += new System.EventHandler(this.FrmPrincipal_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            this.Resize += new System.EventHandler(this.FrmPrincipal_Resize);
            this.PanBotoes.ResumeLayout(false);
            this.PanBotoes.PerformLayout();
            this.GbxDadosExec.ResumeLayout(false);
            this.GbxDadosExec.PerformLayout();
            this.TabControl.ResumeLayout(false);
            this.PagPrincipal.ResumeLayout(false);
            this.PanClientes.ResumeLayout(false);
            this.PanClientes.PerformLayout();
            this.PanTitCli.ResumeLayout(false);
            this.PanTitCli.PerformLayout();
            this.PanPedidos.ResumeLayout(false);
            this.PanPedidos.PerformLayout();
            this.PanTitPed.ResumeLayout(false);
            this.PanTitPed.PerformLayout();
            this.PanProdutos.ResumeLayout(false);
            this.PanProdutos.PerformLayout();
            this.PanTitPro.ResumeLayout(false);
            this.PanTitPro.PerformLayout();
            this.PanLojaVirtual.ResumeLayout(false);
            this.PanLojaVirtual.PerformLayout();
            this.PanTitLoja.ResumeLayout(false);
            this.PanTitLoja.PerformLayout();
            this.PanSistema.ResumeLayout(false);
            this.PanSistema.PerformLayout();
            this.PanTitSistema.ResumeLayout(false);
            this.PanTitSistema.PerformLayout();
            this.PagOpcoes.ResumeLayout(false);
            this.GbxProdutos.ResumeLayout(false);
            this.GbxProdutos.PerformLayout();
            this.GbxMercadoLivre.ResumeLayout(false);
            this.GbxMercadoLivre.PerformLayout();
            this.GbxStatusPed.ResumeLayout(false);
            this.GbxStatusPed.PerformLayout();
            this.GbxNotasFiscais.ResumeLayout(false);
            this.GbxNotasFiscais.PerformLayout();
            this.GbxClientes.ResumeLayout(false);
            this.GbxClientes.PerformLayout();
            this.GbxMarcas.ResumeLayout(false);
            this.GbxMarcas.PerformLayout();
            this.GbxVariacoes.ResumeLayout(false);
            this.GbxVariacoes.PerformLayout();
            this.GbxCaracteristicas.ResumeLayout(false);
            this.GbxCaracteristicas.PerformLayout();
            this.GbxCategorias.ResumeLayout(false);
            this.GbxCategorias.PerformLayout();
            this.PagAnuncios.ResumeLayout(false);
            this.PagAnuncios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvAnuncios)).EndInit();
            this.GbxTipoArquivos.ResumeLayout(false);
            this.GbxTipoArquivos.PerformLayout();
            this.PagLogProdutos.ResumeLayout(false);
            this.PagLogPedidos.ResumeLayout(false);
            this.PagLogIntegracao.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvLogInt)).EndInit();
            this.PanObs.ResumeLayout(false);
            this.PanObs.PerformLayout();
            this.PanFiltros.ResumeLayout(false);
            this.PanFiltros.PerformLayout();
            this.PagStatusPed.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvListaStatusPed)).EndInit();
            this.PagListaCli.ResumeLayout(false);
            this.GbxListaCli.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvListaCli)).EndInit();
            this.PagImagens.ResumeLayout(false);
            this.PagImagens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvImagens)).EndInit();
            this.GbxArquivoImg.ResumeLayout(false);
            this.GbxArquivoImg.PerformLayout();
            this.PagEstoque.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvEstoquePendente)).EndInit();
            this.panel1.ResumeLayout(false);
            this.GbxStatus.ResumeLayout(false);
            this.GbxStatus.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
