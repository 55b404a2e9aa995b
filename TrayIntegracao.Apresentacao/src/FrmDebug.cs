/*
 * A dialog that edits the static debug settings in ConfigDebug. OnLoad wires each checkbox and
 * text box to write its value straight into ConfigDebug, binds Enabled states so dependent inputs
 * follow their checkboxes, and then copies the current ConfigDebug values into the controls.
 * Closing is refused while order-file processing is on and no folder is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TrayIntegracao.Modelo.DTO;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmDebug : Form
    {
        /// <summary>
        /// Maps a control's Tag to the action F3 runs for it; OnLoad registers only "SearchFolder",
        /// which is TxtPasta's Tag.
        /// </summary>
        private readonly Dictionary<string, Action> ActionControls = new Dictionary<string, Action>();

        public FrmDebug()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.ActionControls["SearchFolder"] = SearchFolder;

            this.FormClosing += FrmDebug_FormClosing;

            // Each change is written into ConfigDebug at once, so there is no separate save step
            // and closing keeps whatever was last toggled.
            ChkDebug.CheckedChanged += (s, e1) => ConfigDebug.Fl_Debug = this.ChkDebug.Checked;

            ChkDesenvolvimento.CheckedChanged += (s, e1) => ConfigDebug.Fl_Desenvolvimento = this.ChkDesenvolvimento.Checked;

            ChkProdutos.CheckedChanged += (s, e1) => ConfigDebug.Fl_Produtos = this.ChkProdutos.Checked;

            ChkPedidos.CheckedChanged += (s, e1) => ConfigDebug.Fl_Pedidos = this.ChkPedidos.Checked;

            ChkClientes.CheckedChanged += (s, e1) => ConfigDebug.Fl_Clientes = this.ChkClientes.Checked;

            ChkForcarProdutos.CheckedChanged += (s, e1) => ConfigDebug.Fl_ForcarProdutos = this.ChkForcarProdutos.Checked;

            ChkForcarVariacoes.CheckedChanged += (s, e1) => ConfigDebug.Fl_ForcarVariacoes = this.ChkForcarVariacoes.Checked;

            ChkProcessarPedidos.CheckedChanged += (s, e1) => ConfigDebug.Fl_ProcessarArquivosPedidos = this.ChkProcessarPedidos.Checked;

            ChkProdutosSelecionados.CheckedChanged += (s, e1) => ConfigDebug.Fl_ProdutosSelecionados = this.ChkProdutosSelecionados.Checked;

            // A second handler on the same checkbox keeps Fl_ForcarProdutos and
            // ForcarAtualizacaoProduto equal, as the next line does for the variation pair.
            ChkForcarProdutos.CheckedChanged += (s, e1) => ConfigDebug.ForcarAtualizacaoProduto = this.ChkForcarProdutos.Checked;

            ChkForcarVariacoes.CheckedChanged += (s, e1) => ConfigDebug.ForcarAtualizacaoVariacao = this.ChkForcarVariacoes.Checked;

            BtnRetornar.Click += (s, e1) => this.Close();

            BtnPasta.Click += (s, e1) => this.SearchFolder();

            this.TxtPasta.KeyDown += Object_KeyDown;

            //Bindings
            PanOpcoes.DataBindings.Add("Enabled", this.ChkDesenvolvimento, "Checked");
            // Through data binding, the folder button and box are enabled only while file
            // processing is checked.
            BtnPasta.DataBindings.Add("Enabled", this.ChkProcessarPedidos, "Checked");
            TxtPasta.DataBindings.Add("Enabled", this.ChkProcessarPedidos, "Checked");
            TxtProdutosSelecionados.DataBindings.Add("Enabled", this.ChkProdutosSelecionados, "Checked");

            TxtPasta.TextChanged += (s, e1) => this.SetFolder();
            // Blank text is ignored, so emptying the box keeps the last stored list.
            TxtProdutosSelecionados.TextChanged += (s, e1) => { if (!string.IsNullOrEmpty(TxtProdutosSelecionados.Text.Trim())) ConfigDebug.ProdutosSelecionados = TxtProdutosSelecionados.Text.Trim(); };

            // Controls are filled after the handlers are attached, so each value that changes a
            // control is written back unchanged into ConfigDebug.
            ChkDebug.Checked = ConfigDebug.Fl_Debug;
            ChkDesenvolvimento.Checked = ConfigDebug.Fl_Desenvolvimento;
            ChkProdutos.Checked = ConfigDebug.Fl_Produtos;
            ChkPedidos.Checked = ConfigDebug.Fl_Pedidos;
            ChkClientes.Checked = ConfigDebug.Fl_Clientes;
            ChkForcarProdutos.Checked = ConfigDebug.Fl_ForcarProdutos;
            ChkForcarVariacoes.Checked = ConfigDebug.Fl_ForcarVariacoes;
            ChkProcessarPedidos.Checked = ConfigDebug.Fl_ProcessarArquivosPedidos;
            TxtPasta.Text = ConfigDebug.PastaArquivosProcessar;
            ChkProdutosSelecionados.Checked = ConfigDebug.Fl_ProdutosSelecionados;
            TxtProdutosSelecionados.Text = ConfigDebug.ProdutosSelecionados;
        }

        void FrmDebug_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Tests the stored path, not the box, so any non-blank path stored earlier satisfies
            // it.
            if (ConfigDebug.Fl_ProcessarArquivosPedidos && string.IsNullOrEmpty(ConfigDebug.PastaArquivosProcessar))
            {
                MessageBox.Show("Para processamento de arquivos marcado é necessário informar uma pasta!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TxtPasta.Focus();
                e.Cancel = true;
            }
        }

        void Object_KeyDown(object sender, KeyEventArgs e)
        {
            Action actionControl;
            if (e.KeyCode == Keys.F3)
            {
                // A control without a string Tag, or with an unregistered one, makes F3 do
                // nothing.
                string key = ((Control)sender).Tag as string;
                if (key != null && ActionControls.TryGetValue(key, out actionControl))
                    actionControl();
            }
        }

        void SearchFolder()
        {
            FolderBrowserDialog FolderBrw = new FolderBrowserDialog
            {
                Description = "Selecione a pasta do arquivos"
            };
            // Setting Text on OK raises TextChanged, which stores the trimmed path through
            // SetFolder; on cancel the box is left unchanged.
            if (FolderBrw.ShowDialog() == DialogResult.OK)
                this.TxtPasta.Text = FolderBrw.SelectedPath;

            this.TxtPasta.Focus();
        }

        void SetFolder()
        {
            if (!string.IsNullOrEmpty(TxtPasta.Text.Trim()))
                ConfigDebug.PastaArquivosProcessar = TxtPasta.Text.Trim();
        }
    }
}
