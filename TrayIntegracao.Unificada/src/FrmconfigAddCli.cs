/*
 * Edits a ConfiguracoesAdicionaisCliente. A caller passes an existing object to SetarConfiguracoes
 * before the form is shown, and Load copies its values into the controls. Confirmar validates
 * every field, writes the controls back into that object (or into a new one), raises OnAcao with
 * it and closes the form. Pressing Enter in a field validates only that field and then moves focus
 * on with a simulated Tab. The two code fields hold the last parsed numbers, so validation has to
 * run before they are copied.
 */
using System;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using System.Text.RegularExpressions;

namespace TrayIntegracao.Unificada
{
    public partial class FrmconfigAddCli : Form
    {
        public FrmconfigAddCli()
        {
            InitializeComponent();
            this.codSituacao = 0;
            this.codAtividade = 0;
        }

        /// <summary>
        /// Stays null unless SetarConfiguracoes is called. SalvarInformacoes then creates a new
        /// instance; otherwise it changes the caller's object in place.
        /// </summary>
        private ConfiguracoesAdicionaisCliente configAddCli = null;

        /// <summary>
        /// Set by Load and by the TryParse calls in ValidarCampos. SalvarInformacoes copies these
        /// fields, not the text boxes.
        /// </summary>
        private int codSituacao;
        private int codAtividade;

        /// <summary>
        /// Only takes effect if called before the form loads, because only Load reads it into the
        /// controls.
        /// </summary>
        public void SetarConfiguracoes(ConfiguracoesAdicionaisCliente _configAddCli)
        {
            this.configAddCli = _configAddCli;
        }

        private void FrmConfigAddCli_Load(object sender, EventArgs e)
        {
            if (this.configAddCli != null)
            {
                this.codSituacao = this.configAddCli.CodSituacao;
                this.codAtividade = this.configAddCli.CodAtividade;

                this.TxtTipoCli.Text = this.configAddCli.TipoCli;
                this.TxtCodSituacao.Text = this.codSituacao.ToString();
                this.TxtCodAtividade.Text = this.codAtividade.ToString();
                this.ChkAtualizarCli.Checked = this.configAddCli.AtualizarCliente;
                this.ChkSomenteTipoEspecificado.Checked = this.configAddCli.SomenteEntidadeDoTipoEspecificado;
                this.ChkNaoInfPagto.Checked = this.configAddCli.NaoRegistarInfoPagamento;
                this.ChkNaoRegEmail.Checked = this.configAddCli.NaoRegistrarEmailEntidade;
            }

            this.TxtTipoCli.Focus();
        }

        /// <summary>
        /// An empty campo checks all three fields in order and stops at the first failure; a
        /// control name checks only that field. The type must be one or more uppercase letters.
        /// Blank codes are replaced by "0" before parsing.
        /// </summary>
        private Boolean ValidarCampos(String campo)
        {
          if ((campo.Equals(TxtTipoCli.Name)) || (String.IsNullOrEmpty(campo)))
            {
                if (!Regex.IsMatch(TxtTipoCli.Text, "^[A-Z]+$"))
                {
                    MessageBox.Show("Tipo de Entidade inválido! Não pode ficar em banco e só são permitidas letras", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.TxtTipoCli.Focus();
                    return false;
                }
            }

            if ((campo.Equals(TxtCodSituacao.Name)) || (String.IsNullOrEmpty(campo)))
            {
                if ((String.IsNullOrEmpty(TxtCodSituacao.Text)) || (String.IsNullOrWhiteSpace(TxtCodSituacao.Text)))
                    TxtCodSituacao.Text = "0";

                // TryParse writes straight into the field, so input such as "12a" leaves
                // codSituacao at 0 while the warning shows.
                if (!Int32.TryParse(TxtCodSituacao.Text, out codSituacao))
                {
                    MessageBox.Show("Código de Situação inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.TxtCodSituacao.Focus();
                    return false;
                }
            }

            if ((campo.Equals(TxtCodAtividade.Name)) || (String.IsNullOrEmpty(campo)))
            {
                if ((String.IsNullOrEmpty(TxtCodAtividade.Text)) || (String.IsNullOrWhiteSpace(TxtCodAtividade.Text)))
                    TxtCodAtividade.Text = "0";

                if (!Int32.TryParse(TxtCodAtividade.Text, out codAtividade))
                {
                    MessageBox.Show("Código de Atividade inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.TxtCodAtividade.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Enter is marked handled and, if the field passes, a Tab moves focus by TabIndex.
        /// Check-box names match no branch in ValidarCampos, so they always pass.
        /// </summary>
        private void Objeto_KeyPress(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;
                Control ctr = (Control)sender;

                if (ValidarCampos(ctr.Name))
                    SendKeys.Send("{TAB}");
                else
                    return;
            }
        }

        private void Button_Click(Object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            // Dispatch goes by Tag text, so a button without a Tag does nothing.
            if (btn.Tag == null)
                return;

            switch (btn.Tag.ToString())
            {
                case "Confirmar":
                    this.SalvarInformacoes();
                    break;

                case "Retornar":
                    this.FecharTela();
                    break;
            }
        }

        private void SalvarInformacoes()
        {
            // Full validation refreshes codSituacao and codAtividade from the text boxes before
            // they are copied below.
            if (!this.ValidarCampos(String.Empty))
                return;

            if (this.configAddCli == null)
                this.configAddCli = new ConfiguracoesAdicionaisCliente();

            this.configAddCli.TipoCli = this.TxtTipoCli.Text;
            this.configAddCli.CodSituacao = this.codSituacao;
            this.configAddCli.CodAtividade = this.codAtividade;
            this.configAddCli.AtualizarCliente = this.ChkAtualizarCli.Checked;
            this.configAddCli.SomenteEntidadeDoTipoEspecificado = this.ChkSomenteTipoEspecificado.Checked;
            this.configAddCli.NaoRegistarInfoPagamento = this.ChkNaoInfPagto.Checked;
            this.configAddCli.NaoRegistrarEmailEntidade = this.ChkNaoRegEmail.Checked;
            
            // Subscribers receive the same instance that SetarConfiguracoes supplied, if there was
            // one; with no subscriber the values are still written.
            this.OnAcao?.Invoke(this.configAddCli);

            this.FecharTela();
        }

        private void FecharTela()
        {
            this.Close();
        }
    }
}
