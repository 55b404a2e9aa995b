/*
 * Reads connection records from a JSON file beside the executable into a list and a list box kept
 * in the same order, and shows the selected record's decrypted connection parts in read-only
 * boxes. Executar or a one-minute timer starts a BackgroundWorker that, for each connection,
 * builds a Banco, sets the shared platform code, reads a filter record, parses its Registro into
 * settings and hands them to the processor. Processor events arrive on the worker thread and are
 * marshalled back with BeginInvoke to update the label, progress bar and log. The progress panel
 * is shown or hidden by resizing the window, and minimizing hides the window behind the tray icon.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Unificada.Modelos;
using TrayIntegracao.Unificada.Processadores;
using TrayIntegracao.Unificada.Utilitarios;

namespace TrayIntegracao.Unificada
{
    /// <summary>
    /// Tray form that lists connections from Conexoes.json, shows the selected one's decrypted
    /// details and runs the integration for every connection on a worker thread.
    /// </summary>
    public class FrmUnificado : Form
    {
        /// <summary>
        /// Null until CarregarConexoes finds at least one connection; IniciarProcesso passes this
        /// same list object to the worker, and the UI indexes it by list box position.
        /// </summary>
        private List<Conexao> listaConexoes;
        /// <summary>
        /// ExibirTela adds or removes this amount to show or hide the progress panel, e.g. 339 +
        /// 214 = 553 when a run starts.
        /// </summary>
        private const int AlturaEmProcesso = 214;
        /// <summary>
        /// Replaced at the start of every run in BgWorker_DoWork, on the worker thread.
        /// </summary>
        private ProcessadorUnificado processador;
        /// <summary>
        /// Holds the last connection string decrypted by PreencherDados for the selected entry; the
        /// worker declares its own local instead.
        /// </summary>
        private string stringConnection = string.Empty;

        /// <summary>
        /// Resolved against the executable's folder, so the working directory does not matter.
        /// </summary>
        readonly string ArquivoConexoes = System.AppDomain.CurrentDomain.BaseDirectory + "Conexoes.json";

        /// <summary>
        /// Only builds the controls; connections and the timer are set up later in the Load
        /// handler.
        /// </summary>
        public FrmUnificado()
        {
            // Wires every event handler and sets the Tag strings that Object_Click and
            // Object_SelectedIndexChanged switch on.
            InitializeComponent();
        }

        #region Eventos da tela

        private void FrmUnificado_Load(object sender, EventArgs e)
        {
            try
            {
                CarregarConexoes();
                // Collapses the panel at start: the designer's client height is 514 and the panel
                // bottom is 306 + 194 = 500, so 514 >= 500 and the height drops by 214.
                ExibirTela(false);

                // Created disabled and enabled only in BgWorker_RunWorkerCompleted, so automatic
                // runs begin after the first run ends. Each run then starts 60000 ms (one minute)
                // after the previous one finished.
                this.temporizador = new Timer() { Enabled = false, Interval = 60000 };
                this.temporizador.Tick += Temporizador_Tick;

                // The date is read once here and is not refreshed while the form stays open.
                this.Text = "Integração Tray Unificada - Data: " + Geral.DataAtual + " - Lojas Virtuais Tray";
                // No run exists yet, so there is nothing to stop.
                this.BtnParar.Enabled = false;
            }
            catch (Exception ex)
            {
                // Shows any load error, including the prefixed message rethrown by
                // CarregarConexoes.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed load closes the form, which ends Application.Run.
                Close();
            }
        }

        /// <summary>
        /// Runs on closes from Sair or the window's close box; it does not wait for a background
        /// run to end.
        /// </summary>
        private void FrmUnificado_FormClosing(object sender, FormClosingEventArgs e)
        {
            // File.Delete does nothing when the lock file is absent, so closing twice or without
            // the file does not throw.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"\TrayIntegracaoLock.lck");
        }

        /// <summary>
        /// Also fires when ExibirTela changes the height; only the minimized state acts here.
        /// </summary>
        private void FrmUnificado_Resize(object sender, EventArgs e)
        {
            // When minimized, only the tray icon remains; AbrirJanela brings the window back.
            if (this.WindowState == FormWindowState.Minimized)
                this.Hide();
        }

        private void Temporizador_Tick(object sender, EventArgs e)
        {
            // Guards against a tick starting a second worker while one is still busy.
            if (BgWorker != null && BgWorker.IsBusy)
                return;

            // IniciarProcesso disables the timer again, so ticks stop for the length of the run.
            IniciarProcesso();
        }

        /// <summary>
        /// One handler for every button: the case strings must match the Tag values set in
        /// InitializeComponent.
        /// </summary>
        private void Object_Click(object sender, EventArgs e)
        {
            // NIcon.Click is wired here too, so a single click on the tray icon restores the
            // window.
            if (sender is Button btn)
            {
                if (btn.Tag != null)
                {
                    // Tags with no matching case fall through and do nothing.
                    switch (btn.Tag.ToString())
                    {
                        case "VerConfig":
                            VisualizarConfiguracoesIntegracao();
                            break;
                        case "Executar":
                            IniciarProcesso();
                            break;
                        case "Parar":
                            PararProcesso();
                            break;
                        case "Sair":
                            FecharTela();
                            break;
                    }
                }
            }
            else if (sender is NotifyIcon)
            {
                AbrirJanela();
            }
        }

        private void Object_DoubleClick(object sender, EventArgs e)
        {
            if (sender is NotifyIcon)
            {
                // Restores the window the same way as a single click on the icon.
                AbrirJanela();
            }
        }

        private void Object_Paint(object sender, PaintEventArgs e)
        {
            if (sender is GroupBox gbx)
            {
                // Both group boxes share this handler; black is passed for both colors and the
                // form's BackColor as the background.
                Utils.DesenharGroupBox(gbx, e.Graphics, Color.Black, Color.Black, BackColor);
            }
        }

        private void Object_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ListBox lbx)
            {
                if (lbx.Tag != null)
                {
                    switch (lbx.Tag.ToString())
                    {
                        // Only LbxConexoes carries this tag.
                        case "Conexoes":
                            PreencherDados();
                            break;
                    }
                }
            }
        }

        #endregion

        #region Eventos de Callback

        private void ProgressoProcessamento(string mensagem, int quantidade, int total)
        {
            // Raised by the processor on the worker thread; BeginInvoke moves it to the UI thread
            // without blocking the worker.
            if (InvokeRequired) { BeginInvoke(new MethodInvoker(() => ProgressoProcessamento(mensagem, quantidade, total))); }
            else
            {
                LblProcessos.Text = mensagem;
                LblProcessos.Refresh();

                // Integer percentage, e.g. 3 of 8 gives 37. A zero total stays 0, and a count past
                // the total is clamped to the bar's Maximum.
                int progress = 0;
                if (total > 0)
                    progress = (quantidade * 100) / total;

                if (progress > PbProcessos.Maximum)
                    progress = PbProcessos.Maximum;

                // The designer sets no Minimum or Maximum, so the bar keeps its default 0 to 100
                // range, which the percentage above fills.
                PbProcessos.Value = progress;
                PbProcessos.Refresh();
            }
        }

        private void ProcessadorOnLog(string mensagem)
        {
            if (InvokeRequired) { BeginInvoke(new MethodInvoker(() => ProcessadorOnLog(mensagem))); }
            else
            {
                // Lines are appended across runs; nothing in this form clears the list.
                LbxLog.Items.Add(mensagem);
                // Scrolls so the newest log line stays visible.
                LbxLog.TopIndex = LbxLog.Items.Count - 1;
            }
        }

        private void OnFimProcesso(bool processoAtivo)
        {
            if (InvokeRequired) { BeginInvoke(new MethodInvoker(() => OnFimProcesso(processoAtivo))); }
            else
            {
                // False re-enables Executar and disables Parar; true leaves the buttons as they
                // are.
                if (!processoAtivo)
                {
                    BtnExecutar.Enabled = true;
                    BtnParar.Enabled = false;
                }
            }
        }

        #endregion

        #region Métodos Auxiliares

        private void AbrirJanela()
        {
            // Show must come first: while hidden and minimized, restoring the state alone leaves
            // the window invisible.
            Show();
            WindowState = FormWindowState.Normal;
            BringToFront();
        }

        private void LimparCampos()
        {
            // Clearing first keeps details from a previous selection off screen when the new one
            // has no connection string.
            TxtEmpresa.Clear();
            TxtPlataforma.Clear();
            TxtServidor.Clear();
            TxtBaseDados.Clear();
            TxtUsuario.Clear();
            TxtSenha.Clear();
        }

        /// <summary>
        /// Fills listaConexoes and LbxConexoes in the same order, so a list box index addresses the
        /// same connection in the list. listaConexoes stays null when the file is empty or holds no
        /// connections. Errors are rethrown with a prefix for the Load handler to show.
        /// </summary>
        private void CarregarConexoes()
        {
            try
            {
                // Path.Combine with a single argument returns it unchanged.
                if (!File.Exists(Path.Combine(ArquivoConexoes)))
                {
                    MessageBox.Show("Arquivo Conexoes.json não encontrado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                }

                string conexoes = File.ReadAllText(ArquivoConexoes);
                if (!string.IsNullOrEmpty(conexoes))
                {
                    // A file holding the JSON literal null deserializes to null, which leaves
                    // listaConexoes unset.
                    var configBase = JsonConvert.DeserializeObject<Configuracoes>(conexoes);
                    if (configBase != null)
                    {
                        if (configBase.Conexoes.Count > 0)
                        {
                            // Called only from Load, so the list box starts empty and both
                            // collections line up from index 0.
                            listaConexoes = new List<Conexao>();
                            foreach (var con in configBase.Conexoes)
                            {
                                listaConexoes.Add(con);
                                LbxConexoes.Items.Add(con.NomeConexao);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is carried into the new exception.
                throw new Exception("Erro ao carregar Conexões: " + ex.Message);
            }
        }

        /// <summary>
        /// Relies on the list box index matching the listaConexoes index set by CarregarConexoes.
        /// Keys are matched exactly and case-sensitively; unknown keys are ignored.
        /// </summary>
        private void PreencherDados()
        {
            LimparCampos();
            if (LbxConexoes.SelectedItem != null)
            {
                if (listaConexoes != null)
                {
                    if (listaConexoes.Count > 0)
                    {
                        // Used directly as the list index, which holds because both collections
                        // were filled in one loop.
                        int idx = LbxConexoes.SelectedIndex;
                        TxtEmpresa.Text = listaConexoes[idx].IdEmpresa.ToString();
                        TxtPlataforma.Text = listaConexoes[idx].CodPlataforma.ToString();

                        if (!string.IsNullOrEmpty(listaConexoes[idx].StringConnection))
                        {
                            // Overwrites the field for every selection that has a string.
                            stringConnection = Utils.Descriptografar(listaConexoes[idx].StringConnection);
                            // For example "Data Source=srv;Initial Catalog=db;User
                            // ID=u;Password=p" yields four items; a trailing ';' adds an empty
                            // item, which falls to the default case.
                            var arrConnection = stringConnection.Split(';');

                            foreach (string item in arrConnection)
                            {
                                string[] vcon;

                                // The password is split only at its first '=', so "Password=a=b"
                                // shows "a=b". Other keys take the text between the first and
                                // second '='.
                                if (item.Contains("Password"))
                                {
                                    int pos = item.IndexOf('=');
                                    vcon = new string[] { item.Substring(0, pos), item.Substring(pos + 1) };
                                }
                                else
                                    vcon = item.Split('=');

                                // Keys must match exactly, spaces included: "Server" or "Database"
                                // are not recognised, and a space after a ';' leaves a leading
                                // space so the key matches nothing.
                                switch (vcon[0])
                                {
                                    case "Data Source": TxtServidor.Text = vcon[1]; break;
                                    case "Initial Catalog": TxtBaseDados.Text = vcon[1]; break;
                                    case "User ID": TxtUsuario.Text = vcon[1]; break;
                                    case "Password": TxtSenha.Text = vcon[1]; break;
                                    default: break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the connection from the text boxes as plain text, so Criptografado is false.
        /// Nothing opens when no filter or no Registro is found.
        /// </summary>
        private void VisualizarConfiguracoesIntegracao()
        {
            if (LbxConexoes.SelectedItem == null) return;

            try
            {
                // Built from what the text boxes show, which PreencherDados filled from the
                // decrypted string.
                Banco banco = new Banco()
                {
                    BaseDados = TxtBaseDados.Text,
                    Criptografado = false,
                    NomeConexao = listaConexoes[LbxConexoes.SelectedIndex].NomeConexao,
                    Senha = TxtSenha.Text,
                    Servidor = TxtServidor.Text,
                    TipoServidor = TipoBanco.SqlServer,
                    Usuario = TxtUsuario.Text
                };

                RepositorioFiltro repositorioFiltro = new RepositorioFiltro(banco);
                // Set before the filter is queried, as the worker does for each connection; the
                // same value is shared with a background run.
                TrayIntegracao.Modelo.DTO.Configuracoes.CodPlataforma = listaConexoes[LbxConexoes.SelectedIndex].CodPlataforma;

                var filtro = repositorioFiltro.ObterFiltroConfiguracao();

                if (filtro != null)
                {
                    if (!string.IsNullOrEmpty(filtro.Registro))
                    {
                        // The parsed settings go to FrmConfiguracoes together with the same Banco.
                        var config = ConfiguracaoGeral.ObterConfiguracaoDoXml(filtro.Registro);

                        var frmConfig = new FrmConfiguracoes(config, banco);
                        // Modal to this window; a background run continues while the dialog is
                        // open.
                        frmConfig.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Repository and parsing errors are shown here and not rethrown.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Expands only while the progress panel lies below the client area, and collapses only
        /// while it lies inside, so repeated calls do not stack whatever the window decorations.
        /// </summary>
        private void ExibirTela(bool exibir)
        {
            if (!exibir)
            {
                // After a collapse the client height is 514 - 214 = 300, below the panel bottom of
                // 500, so the next ExibirTela(true) adds 214 back and a second call does nothing.
                if (ClientSize.Height >= PanProcesso.Bottom) { Height -= AlturaEmProcesso; }
            }
            else
            {
                if (ClientSize.Height < PanProcesso.Bottom) { Height += AlturaEmProcesso; }
            }
        }

        #endregion

        #region Background

        /// <summary>
        /// Runs on the worker thread. A new processor is created for each run so its event handlers
        /// are attached once. Connections are handled one after another. A connection is skipped
        /// when its string or decrypted string is empty, or when it has no filter or Registro.
        /// </summary>
        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The previous instance is dropped from the field; only the new one receives handlers.
            processador = new ProcessadorUnificado();
            processador.OnAcao += ProgressoProcessamento;
            processador.OnLog += ProcessadorOnLog;

            // This is listaConexoes as passed to RunWorkerAsync, the same object the UI reads.
            var arrConexoes = e.Argument as List<Conexao>;
            var ctsender = sender as BackgroundWorker;

            if (arrConexoes.Count > 0)
            {
                foreach (var conexao in arrConexoes)
                {
                    // Parar cancels the run before the next connection.
                    if (ctsender.CancellationPending)
                        break;

                    if (string.IsNullOrEmpty(conexao.StringConnection))
                        continue;

                    // This local hides the field, so a run never changes the details shown on
                    // screen.
                    string stringConnection = Utils.Descriptografar(conexao.StringConnection);
                    if (string.IsNullOrEmpty(stringConnection))
                        continue;

                    var arrConnection = stringConnection.Split(';');

                    // Criptografado is not set here, so it keeps whatever default Banco gives it.
                    Banco banco = new Banco()
                    {
                        NomeConexao = conexao.NomeConexao,
                        TipoServidor = TipoBanco.SqlServer
                    };

                    foreach (string item in arrConnection)
                    {
                        // Unlike PreencherDados, every item is split at each '='; the Password
                        // case below recomputes its value from the raw item instead of using s[1].
                        var s = item.Split('=');

                        switch (s[0])
                        {
                            case "Data Source":
                                banco.Servidor = s[1];
                                break;
                            case "Initial Catalog":
                                banco.BaseDados = s[1];
                                break;
                            case "User ID":
                                banco.Usuario = s[1];
                                break;
                            case "Password":
                                // The offset of the first '=' in the raw item, e.g. 8 for
                                // "Password=x=y".
                                int pos = item.IndexOf('=');
                                // Keeps every '=' after the first, e.g. "Password=x=y": pos 8,
                                // length 12 - 8 - 1 = 3, giving "x=y".
                                int length = item.Length - pos - 1;
                                banco.Senha = item.Substring(pos + 1, length);
                                break;
                            default:
                                break;
                        }
                    }

                    RepositorioFiltro repositorioFiltro = new RepositorioFiltro(banco);
                    // Must be set before ObterFiltroConfiguracao for each connection, since the
                    // value is shared across iterations.
                    TrayIntegracao.Modelo.DTO.Configuracoes.CodPlataforma = conexao.CodPlataforma;

                    // Queried with the platform code set just above, so each connection reads its
                    // own filter.
                    var filtro = repositorioFiltro.ObterFiltroConfiguracao();

                    if (filtro == null)
                        continue;

                    if (string.IsNullOrEmpty(filtro.Registro))
                        continue;

                    var config = ConfiguracaoGeral.ObterConfiguracaoDoXml(filtro.Registro);

                    // Settings are applied before processing starts, per connection, on the same
                    // processor instance.
                    processador.AplicarConfiguracoes(config, banco);
                    // The loop moves to the next connection only when this call returns.
                    processador.IniciarProcessamento();
                }
            }

            // Sets e.Cancelled for RunWorkerCompleted. An exception thrown here instead ends the
            // run with e.Error set and Cancelled false, so the timer still resumes.
            e.Cancel = ctsender.CancellationPending;
        }

        /// <summary>
        /// Leaves the buttons and the panel as they were, so after a normal finish Executar stays
        /// disabled and Parar enabled, and the next run comes from the timer.
        /// </summary>
        private void BgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the UI thread, so controls can be touched directly here.
            if (e.Error != null)
                ProcessadorOnLog("Erro no processamento: " + e.Error.Message);

            LblProcessos.Text = "Aguardando próximo processamento...";
            PbProcessos.Value = 0;
            // A run stopped by Parar leaves the schedule off until Executar.
            temporizador.Enabled = !e.Cancelled;
        }

        /// <summary>
        /// Raised on the UI thread for ReportProgress calls on this worker; the value must fall
        /// within the bar's 0 to 100 range.
        /// </summary>
        private void BgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PbProcessos.Value = e.ProgressPercentage;
        }

        #endregion

        #region Processamento

        private void IniciarProcesso()
        {
            if (BgWorker != null && BgWorker.IsBusy)
                return;

            // The panel opens before the worker starts, so the first progress callbacks land on
            // visible controls.
            ExibirTela(true);
            // Stops ticks during the run; RunWorkerCompleted turns the timer back on unless Parar
            // cancelled the run.
            temporizador.Enabled = false;

            // A new worker is made for each run, so handlers are not added twice to one instance.
            BgWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            BgWorker.ProgressChanged += BgWorker_ProgressChanged;
            BgWorker.RunWorkerCompleted += BgWorker_RunWorkerCompleted;
            BgWorker.DoWork += BgWorker_DoWork;
            // The worker receives listaConexoes exactly as it stands at this moment.
            BgWorker.RunWorkerAsync(listaConexoes);

            BtnExecutar.Enabled = false;
            BtnParar.Enabled = true;
        }

        /// <summary>
        /// Resets the panel and buttons, cancels the run and stops the schedule until Executar.
        /// </summary>
        private void PararProcesso()
        {
            // CancelAsync only sets CancellationPending; the connection in progress runs to its
            // end before the loop checks the flag.
            BgWorker?.CancelAsync();
            // The panel collapses right away, even while a connection may still be processing and
            // updating the hidden controls.
            ExibirTela(false);
            BtnExecutar.Enabled = true;
            BtnParar.Enabled = false;
            temporizador.Enabled = false;
        }

        private void FecharTela()
        {
            // Closing raises FormClosing, which deletes the lock file.
            Close();
        }

        #endregion

        #region Declaração dos controles
        /// <summary>
        /// Null until the first run, which is why Temporizador_Tick and IniciarProcesso test it
        /// before IsBusy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker BgWorker;
        /// <summary>
        /// Owns ImgList and NIcon, which were created with it in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox GbxConexoes;
        private GroupBox GbxDados;
        private ListBox LbxConexoes;
        private TextBox TxtSenha;
        private TextBox TxtUsuario;
        private TextBox TxtBaseDados;
        private TextBox TxtServidor;
        private Label LblSenha;
        private Label LblUsuario;
        private Label LblBaseDados;
        private Label LblServidor;
        private TextBox TxtPlataforma;
        private Label LblPlataforma;
        private TextBox TxtEmpresa;
        private Label LblEmpresa;
        private ImageList ImgList;
        private Button BtnVerConfig;
        private Button BtnExecutar;
        private Button BtnParar;
        private Button BtnSair;
        private Panel PanProcesso;
        private Label LblProcessos;
        private ProgressBar PbProcessos;
        private ListBox LbxLog;
        /// <summary>
        /// Created in the Load handler rather than in InitializeComponent, with Temporizador_Tick
        /// attached there.
        /// </summary>
        private Timer temporizador;
        /// <summary>
        /// Visible from startup; it is the only way back to the window after minimizing, since
        /// FrmUnificado_Resize hides the form.
        /// </summary>
        private NotifyIcon NIcon;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the components created with this container, NIcon among them.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for the designer.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUnificado));
            GbxConexoes = new GroupBox();
            LbxConexoes = new ListBox();
            GbxDados = new GroupBox();
            BtnVerConfig = new Button();
            ImgList = new ImageList(components);
            TxtSenha = new TextBox();
            TxtUsuario = new TextBox();
            TxtBaseDados = new TextBox();
            TxtServidor = new TextBox();
            LblSenha = new Label();
            LblUsuario = new Label();
            LblBaseDados = new Label();
            LblServidor = new Label();
            TxtPlataforma = new TextBox();
            LblPlataforma = new Label();
            TxtEmpresa = new TextBox();
            LblEmpresa = new Label();
            BtnSair = new Button();
            BtnParar = new Button();
            BtnExecutar = new Button();
            PanProcesso = new Panel();
            LbxLog = new ListBox();
            PbProcessos = new ProgressBar();
            LblProcessos = new Label();
            NIcon = new NotifyIcon(components);
            GbxConexoes.SuspendLayout();
            GbxDados.SuspendLayout();
            PanProcesso.SuspendLayout();
            SuspendLayout();
            // 
            // GbxConexoes
            // 
            GbxConexoes.Controls.Add(LbxConexoes);
            GbxConexoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GbxConexoes.Location = new System.Drawing.Point(12, 12);
            GbxConexoes.Name = "GbxConexoes";
            GbxConexoes.Size = new System.Drawing.Size(258, 231);
            GbxConexoes.TabIndex = 0;
            GbxConexoes.TabStop = false;
            GbxConexoes.Text = "Lista de Conexões Cadastradas";
            GbxConexoes.Paint += Object_Paint;
            // 
            // LbxConexoes
            // 
            LbxConexoes.FormattingEnabled = true;
            LbxConexoes.ItemHeight = 16;
            LbxConexoes.Location = new System.Drawing.Point(7, 23);
            LbxConexoes.Name = "LbxConexoes";
            LbxConexoes.Size = new System.Drawing.Size(242, 196);
            LbxConexoes.TabIndex = 0;
            LbxConexoes.Tag = "Conexoes";
            LbxConexoes.SelectedIndexChanged += Object_SelectedIndexChanged;
            // 
            // GbxDados
            // 
            GbxDados.Controls.Add(BtnVerConfig);
            GbxDados.Controls.Add(TxtSenha);
            GbxDados.Controls.Add(TxtUsuario);
            GbxDados.Controls.Add(TxtBaseDados);
            GbxDados.Controls.Add(TxtServidor);
            GbxDados.Controls.Add(LblSenha);
            GbxDados.Controls.Add(LblUsuario);
            GbxDados.Controls.Add(LblBaseDados);
            GbxDados.Controls.Add(LblServidor);
            GbxDados.Controls.Add(TxtPlataforma);
            GbxDados.Controls.Add(LblPlataforma);
            GbxDados.Controls.Add(TxtEmpresa);
            GbxDados.Controls.Add(LblEmpresa);
            GbxDados.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GbxDados.Location = new System.Drawing.Point(276, 12);
            GbxDados.Name = "GbxDados";
            GbxDados.Size = new System.Drawing.Size(512, 231);
            GbxDados.TabIndex = 1;
            GbxDados.TabStop = false;
            GbxDados.Text = "Dados da Conexão Selecionada";
            GbxDados.Paint += Object_Paint;
            // 
            // BtnVerConfig
            // 
            BtnVerConfig.Location = new System.Drawing.Point(185, 185);
            BtnVerConfig.Name = "BtnVerConfig";
            BtnVerConfig.Size = new System.Drawing.Size(162, 37);
            BtnVerConfig.TabIndex = 13;
            BtnVerConfig.Tag = "VerConfig";
            BtnVerConfig.Text = "&Ver Configurações";
            BtnVerConfig.UseVisualStyleBackColor = true;
            BtnVerConfig.Click += Object_Click;
            // 
            // ImgList
            // 
            ImgList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ImgList.ImageStream");
            ImgList.TransparentColor = System.Drawing.Color.Transparent;
            ImgList.Images.SetKeyName(0, "lock.png");
            ImgList.Images.SetKeyName(1, "lock_open.png");
            // 
            // TxtSenha
            // 
            TxtSenha.Location = new System.Drawing.Point(122, 157);
            TxtSenha.Name = "TxtSenha";
            TxtSenha.ReadOnly = true;
            TxtSenha.Size = new System.Drawing.Size(377, 23);
            TxtSenha.TabIndex = 11;
            TxtSenha.UseSystemPasswordChar = true;
            // 
            // TxtUsuario
            // 
            TxtUsuario.Location = new System.Drawing.Point(122, 128);
            TxtUsuario.Name = "TxtUsuario";
            TxtUsuario.ReadOnly = true;
            TxtUsuario.Size = new System.Drawing.Size(377, 23);
            TxtUsuario.TabIndex = 9;
            // 
            // TxtBaseDados
            // 
            TxtBaseDados.Location = new System.Drawing.Point(122, 99);
            TxtBaseDados.Name = "TxtBaseDados";
            TxtBaseDados.ReadOnly = true;
            TxtBaseDados.Size = new System.Drawing.Size(377, 23);
            TxtBaseDados.TabIndex = 7;
            // 
            // TxtServidor
            // 
            TxtServidor.Location = new System.Drawing.Point(122, 70);
            TxtServidor.Name = "TxtServidor";
            TxtServidor.ReadOnly = true;
            TxtServidor.Size = new System.Drawing.Size(377, 23);
            TxtServidor.TabIndex = 5;
            // 
            // LblSenha
            // 
            LblSenha.AutoSize = true;
            LblSenha.Location = new System.Drawing.Point(69, 160);
            LblSenha.Name = "LblSenha";
            LblSenha.Size = new System.Drawing.Size(49, 17);
            LblSenha.TabIndex = 10;
            LblSenha.Text = "Senha";
            // 
            // LblUsuario
            // 
            LblUsuario.AutoSize = true;
            LblUsuario.Location = new System.Drawing.Point(61, 131);
            LblUsuario.Name = "LblUsuario";
            LblUsuario.Size = new System.Drawing.Size(57, 17);
            LblUsuario.TabIndex = 8;
            LblUsuario.Text = "Usuário";
            // 
            // LblBaseDados
            // 
            LblBaseDados.AutoSize = true;
            LblBaseDados.Location = new System.Drawing.Point(13, 102);
            LblBaseDados.Name = "LblBaseDados";
            LblBaseDados.Size = new System.Drawing.Size(105, 17);
            LblBaseDados.TabIndex = 6;
            LblBaseDados.Text = "Base de Dados";
            // 
            // LblServidor
            // 
            LblServidor.AutoSize = true;
            LblServidor.Location = new System.Drawing.Point(57, 72);
            LblServidor.Name = "LblServidor";
            LblServidor.Size = new System.Drawing.Size(61, 17);
            LblServidor.TabIndex = 4;
            LblServidor.Text = "Servidor";
            // 
            // TxtPlataforma
            // 
            TxtPlataforma.Location = new System.Drawing.Point(309, 30);
            TxtPlataforma.Name = "TxtPlataforma";
            TxtPlataforma.ReadOnly = true;
            TxtPlataforma.Size = new System.Drawing.Size(53, 23);
            TxtPlataforma.TabIndex = 3;
            TxtPlataforma.TextAlign = HorizontalAlignment.Right;
            // 
            // LblPlataforma
            // 
            LblPlataforma.AutoSize = true;
            LblPlataforma.Location = new System.Drawing.Point(230, 33);
            LblPlataforma.Name = "LblPlataforma";
            LblPlataforma.Size = new System.Drawing.Size(76, 17);
            LblPlataforma.TabIndex = 2;
            LblPlataforma.Text = "Plataforma";
            // 
            // TxtEmpresa
            // 
            TxtEmpresa.Location = new System.Drawing.Point(122, 30);
            TxtEmpresa.Name = "TxtEmpresa";
            TxtEmpresa.ReadOnly = true;
            TxtEmpresa.Size = new System.Drawing.Size(53, 23);
            TxtEmpresa.TabIndex = 1;
            TxtEmpresa.TextAlign = HorizontalAlignment.Right;
            // 
            // LblEmpresa
            // 
            LblEmpresa.AutoSize = true;
            LblEmpresa.Location = new System.Drawing.Point(54, 33);
            LblEmpresa.Name = "LblEmpresa";
            LblEmpresa.Size = new System.Drawing.Size(64, 17);
            LblEmpresa.TabIndex = 0;
            LblEmpresa.Text = "Empresa";
            // 
            // BtnSair
            // 
            BtnSair.Image = (System.Drawing.Image)TrayIntegracao.Unificada.Properties.Resources.exit1;
            BtnSair.Location = new System.Drawing.Point(693, 249);
            BtnSair.Name = "BtnSair";
            BtnSair.Size = new System.Drawing.Size(95, 37);
            BtnSair.TabIndex = 16;
            BtnSair.Tag = "Sair";
            BtnSair.Text = "&Sair";
            BtnSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtnSair.TextImageRelation = TextImageRelation.ImageBeforeText;
            BtnSair.UseVisualStyleBackColor = true;
            BtnSair.Click += Object_Click;
            // 
            // BtnParar
            // 
            BtnParar.Image = (System.Drawing.Image)TrayIntegracao.Unificada.Properties.Resources.media_stop;
            BtnParar.Location = new System.Drawing.Point(131, 249);
            BtnParar.Name = "BtnParar";
            BtnParar.Size = new System.Drawing.Size(95, 37);
            BtnParar.TabIndex = 15;
            BtnParar.Tag = "Parar";
            BtnParar.Text = "&Parar";
            BtnParar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtnParar.TextImageRelation = TextImageRelation.ImageBeforeText;
            BtnParar.UseVisualStyleBackColor = true;
            BtnParar.Click += Object_Click;
            // 
            // BtnExecutar
            // 
            BtnExecutar.Image = (System.Drawing.Image)TrayIntegracao.Unificada.Properties.Resources.gear_run;
            BtnExecutar.Location = new System.Drawing.Point(33, 249);
            BtnExecutar.Name = "BtnExecutar";
            BtnExecutar.Size = new System.Drawing.Size(95, 37);
            BtnExecutar.TabIndex = 14;
            BtnExecutar.Tag = "Executar";
            BtnExecutar.Text = "&Executar";
            BtnExecutar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtnExecutar.TextImageRelation = TextImageRelation.ImageBeforeText;
            BtnExecutar.UseVisualStyleBackColor = true;
            BtnExecutar.Click += Object_Click;
            // 
            // PanProcesso
            // 
            PanProcesso.BorderStyle = BorderStyle.FixedSingle;
            PanProcesso.Controls.Add(LbxLog);
            PanProcesso.Controls.Add(PbProcessos);
            PanProcesso.Controls.Add(LblProcessos);
            PanProcesso.Location = new System.Drawing.Point(12, 306);
            PanProcesso.Name = "PanProcesso";
            PanProcesso.Size = new System.Drawing.Size(776, 194);
            PanProcesso.TabIndex = 17;
            // 
            // LbxLog
            // 
            LbxLog.FormattingEnabled = true;
            LbxLog.HorizontalScrollbar = true;
            LbxLog.Location = new System.Drawing.Point(10, 50);
            LbxLog.Name = "LbxLog";
            LbxLog.Size = new System.Drawing.Size(755, 134);
            LbxLog.TabIndex = 2;
            // 
            // PbProcessos
            // 
            PbProcessos.Location = new System.Drawing.Point(10, 29);
            PbProcessos.Name = "PbProcessos";
            PbProcessos.Size = new System.Drawing.Size(755, 15);
            PbProcessos.Style = ProgressBarStyle.Continuous;
            PbProcessos.TabIndex = 1;
            // 
            // LblProcessos
            // 
            LblProcessos.AutoSize = true;
            LblProcessos.Location = new System.Drawing.Point(12, 13);
            LblProcessos.Name = "LblProcessos";
            LblProcessos.Size = new System.Drawing.Size(59, 13);
            LblProcessos.TabIndex = 0;
            LblProcessos.Text = "Mensagem";
            // 
            // NIcon
            // 
            NIcon.Icon = (System.Drawing.Icon)resources.GetObject("NIcon.Icon");
            NIcon.Text = "Tray Integração Unificada";
            NIcon.Visible = true;
            NIcon.Click += Object_Click;
            NIcon.DoubleClick += Object_DoubleClick;
            // 
            // FrmUnificado
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ClientSize = new System.Drawing.Size(800, 514);
            Controls.Add(PanProcesso);
            Controls.Add(BtnSair);
            Controls.Add(BtnParar);
            Controls.Add(BtnExecutar);
            Controls.Add(GbxDados);
            Controls.Add(GbxConexoes);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FrmUnificado";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Integração Tray Unificada";
            FormClosing += FrmUnificado_FormClosing;
            Load += FrmUnificado_Load;
            Resize += FrmUnificado_Resize;
            GbxConexoes.ResumeLayout(false);
            GbxDados.ResumeLayout(false);
            GbxDados.PerformLayout();
            PanProcesso.ResumeLayout(false);
            PanProcesso.PerformLayout();
            ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
