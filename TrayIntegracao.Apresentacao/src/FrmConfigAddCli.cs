/*
 * Runs a fixed dialog for editing one ConfiguracoesAdicionaisCliente. On Load, the object handed
 * to SetarConfiguracoes is copied into the text boxes and check boxes. Pressing Enter in a text
 * box validates just that field and tabs onward. Confirmar validates every field, writes the
 * values back into the same object (or a new one), raises OnAcao with it, and closes. The four int
 * fields are shared scratch state: ValidarCampos fills them through TryParse and SalvarInformacoes
 * reads them afterwards.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Apresentacao
{
    public class FrmConfigAddCli : Form
    {
        #region | Propriedades

        /// <summary>
        /// Edited in place, so on confirm the caller's own instance is changed, not a copy.
        /// </summary>
        ConfiguracoesAdicionaisCliente ConfigAddCli = null;

        /// <summary>
        /// Filled by ValidarCampos via out; a failed parse leaves 0 here, but the save is aborted
        /// in that case.
        /// </summary>
        int CodSituacao;
        int AtividadePadrao;
        int AtividadeFisica;
        int AtividadeJuridica;
        #endregion

        #region | Controles

        private System.ComponentModel.IContainer components = null;

        private TextBox TxtTipoCli;
        private Label LblTipoCli;
        private TextBox TxtCodSituacao;
        private Label LblStatusCli;
        private Button BtnConfirmar;
        private Button BtnRetornar;
        private TextBox TxtCodAtividade;
        private Label LblCodAtividade;
        private CheckBox ChkAtualizarCli;
        private CheckBox ChkSomenteTipoEspecificado;
        private CheckBox ChkNaoInfPagto;
        private CheckBox ChkNaoRegEmail;
        private GroupBox GbxAtividades;
        private TextBox TxtCodAtivJuridica;
        private Label LblCodAtivJuridica;
        private TextBox TxtCodAtivFisica;
        private Label LblCodAtivFisica;

        #endregion

        #region | Delegates

        /// <summary>
        /// Handlers receive the edited configuration; the event fires only after a successful
        /// Confirmar, never on Retornar.
        /// </summary>
        public delegate void Acao(ConfiguracoesAdicionaisCliente configCli);

        public event Acao OnAcao;

        #endregion

        #region | Construtores

        public FrmConfigAddCli()
        {
            InitializeComponent();
            CodSituacao = 0;
            AtividadePadrao = 0;
            AtividadeFisica = 0;
            AtividadeJuridica = 0;
        }

        /// <summary>
        /// Must be called before the form loads for the controls to show these values; a later call
        /// only changes which object Confirmar writes to.
        /// </summary>
        public void SetarConfiguracoes(ConfiguracoesAdicionaisCliente configAddCli) 
        { 
            ConfigAddCli = configAddCli; 
        }

        #endregion

        #region | Eventos

        /// <summary>
        /// With no configuration set, the boxes keep their designer contents; null physical/legal
        /// activity codes are shown as 0.
        /// </summary>
        private void FrmConfigAddCli_Load(object sender, EventArgs e)
        {
            if (ConfigAddCli != null) 
            {
                CodSituacao = ConfigAddCli.CodSituacao;
                AtividadePadrao = ConfigAddCli.CodAtividade;
                AtividadeFisica = ConfigAddCli.CodAtividadeFisica.GetValueOrDefault(0);
                AtividadeJuridica = ConfigAddCli.CodAtividadeJuridica.GetValueOrDefault(0);

                TxtTipoCli.Text = ConfigAddCli.TipoCli;
                TxtCodSituacao.Text = CodSituacao.ToString();
                TxtCodAtividade.Text = AtividadePadrao.ToString();
                TxtCodAtivFisica.Text = AtividadeFisica.ToString();
                TxtCodAtivJuridica.Text = AtividadeJuridica.ToString();

                ChkAtualizarCli.Checked = ConfigAddCli.AtualizarCliente;
                ChkSomenteTipoEspecificado.Checked = ConfigAddCli.SomenteEntidadeDoTipoEspecificado;
                ChkNaoInfPagto.Checked = ConfigAddCli.NaoRegistarInfoPagamento;
                ChkNaoRegEmail.Checked = ConfigAddCli.NaoRegistrarEmailEntidade;
            }

            TxtTipoCli.Focus();
        }

        /// <summary>
        /// An empty campo validates all fields in tab order, stopping and focusing at the first
        /// failure; a control name validates only that control's field.
        /// </summary>
        private bool ValidarCampos(string campo)
        {
            if(campo.Equals(TxtTipoCli.Name) || string.IsNullOrEmpty (campo))
            { 
                // The box accepts one character and upper-cases it, so in practice this requires a
                // single letter A–Z; an empty box fails.
                if (!Regex.IsMatch(TxtTipoCli.Text, @"^[A-Z]+$")) 
                { 
                    MessageBox.Show("Tipo de Entidade inválido! Não pode ficar em banco e só são permitidas letras", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtTipoCli.Focus();
                    return false; 
                }
            }

            if(campo.Equals(TxtCodSituacao.Name) || string.IsNullOrEmpty (campo))
            { 
                // Blank or whitespace-only input counts as 0: "  " is rewritten to "0" and parses
                // to 0.
                if(string.IsNullOrEmpty(TxtCodSituacao.Text)) TxtCodSituacao.Text = "0";
                if (string.IsNullOrWhiteSpace(TxtCodSituacao.Text)) TxtCodSituacao.Text = "0";

                // TryParse stores straight into the shared field; "12a" fails, shows the warning
                // and returns false.
                if (!int.TryParse(TxtCodSituacao.Text, out CodSituacao)) 
                { 
                    MessageBox.Show("Código de Situação inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtCodSituacao.Focus();
                    return false; 
                }
            }

            if (campo.Equals(TxtCodAtividade.Name) || string.IsNullOrEmpty (campo))
            { 
                if (string.IsNullOrEmpty(TxtCodAtividade.Text)) TxtCodAtividade.Text = "0";
                if (string.IsNullOrWhiteSpace(TxtCodAtividade.Text)) TxtCodAtividade.Text = "0";

                if (!int.TryParse(TxtCodAtividade.Text, out AtividadePadrao)) 
                { 
                    MessageBox.Show("Código de Atividade inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtCodAtividade.Focus();
                    return false; 
                }
            }

            if (campo.Equals(TxtCodAtivFisica.Name) || string.IsNullOrEmpty (campo))
            { 
                if (string.IsNullOrEmpty(TxtCodAtivFisica.Text)) TxtCodAtivFisica.Text = "0";
                if (string.IsNullOrWhiteSpace(TxtCodAtivFisica.Text)) TxtCodAtivFisica.Text = "0";

                if (!int.TryParse(TxtCodAtivFisica.Text, out AtividadeFisica)) 
                { 
                    MessageBox.Show("Código de Atividade Pessoa Física inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtCodAtivFisica.Focus();
                    return false; 
                }
            }

            if (campo.Equals(TxtCodAtivJuridica.Name) || string.IsNullOrEmpty (campo))
            { 
                if (string.IsNullOrEmpty(TxtCodAtivJuridica.Text)) TxtCodAtivJuridica.Text = "0";
                if (string.IsNullOrWhiteSpace(TxtCodAtivJuridica.Text)) TxtCodAtivJuridica.Text = "0";

                if (!int.TryParse(TxtCodAtivJuridica.Text, out AtividadeJuridica)) 
                { 
                    MessageBox.Show("Código de Atividade Pessoa Jurídica inválido!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtCodAtivJuridica.Focus();
                    return false; 
                }
            }

            return true;
        }

        /// <summary>
        /// Only Enter is acted on; marking it handled keeps the key from reaching the text box. The
        /// sender's Name chooses which field ValidarCampos checks.
        /// </summary>
        private void Objeto_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != Convert.ToChar(Keys.Return)) return;
            e.Handled = true;
            Control o = sender as Control;

            if (!ValidarCampos(o.Name)) return;

            // Moves focus to the next control by TabIndex, so Enter walks the form only while each
            // field is valid.
            SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// Dispatches on the button's Tag string rather than its identity; buttons without a Tag,
        /// or with another Tag, do nothing.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            Button o = sender as Button;
            if (o.Tag == null) return;

            switch (o.Tag.ToString())
            {
                case "Confirmar":
                    SalvarInformacoes();
                    break;

                case "Retornar":
                    FecharTela();
                    break;
            }
        }

        private void SalvarInformacoes()
        {
            // Validation runs first so that no field is written unless all of them parse.
            if (!ValidarCampos(string.Empty)) return;

            // A missing configuration is created here, so OnAcao always receives an object.
            if (ConfigAddCli == null) ConfigAddCli = new ConfiguracoesAdicionaisCliente();

            ConfigAddCli.TipoCli = TxtTipoCli.Text;
            ConfigAddCli.CodSituacao = CodSituacao;
            ConfigAddCli.CodAtividade = AtividadePadrao;
            ConfigAddCli.CodAtividadeFisica = AtividadeFisica;
            ConfigAddCli.CodAtividadeJuridica = AtividadeJuridica;

            ConfigAddCli.AtualizarCliente = ChkAtualizarCli.Checked;
            ConfigAddCli.SomenteEntidadeDoTipoEspecificado = ChkSomenteTipoEspecificado.Checked;
            ConfigAddCli.NaoRegistarInfoPagamento = ChkNaoInfPagto.Checked;
            ConfigAddCli.NaoRegistrarEmailEntidade = ChkNaoRegEmail.Checked;


            // Raised before Close, so handlers run while the form is still open.
            OnAcao?.Invoke(ConfigAddCli);

            FecharTela();
        }

        private void FecharTela()
        {
            this.Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab order runs type (1), situation (3), then the activity group (4) with its boxes
        /// at 1, 3 and 5, then the check boxes (5–8) and the buttons (9–10). Enter-to-TAB
        /// navigation follows this order. Only the five text boxes are wired to Objeto_KeyPress.
        /// </summary>
        private void InitializeComponent()
        {
            TxtTipoCli = new System.Windows.Forms.TextBox();
            LblTipoCli = new System.Windows.Forms.Label();
            TxtCodSituacao = new System.Windows.Forms.TextBox();
            LblStatusCli = new System.Windows.Forms.Label();
            BtnConfirmar = new System.Windows.Forms.Button();
            BtnRetornar = new System.Windows.Forms.Button();
            TxtCodAtividade = new System.Windows.Forms.TextBox();
            LblCodAtividade = new System.Windows.Forms.Label();
            ChkAtualizarCli = new System.Windows.Forms.CheckBox();
            ChkSomenteTipoEspecificado = new System.Windows.Forms.CheckBox();
            ChkNaoInfPagto = new System.Windows.Forms.CheckBox();
            ChkNaoRegEmail = new System.Windows.Forms.CheckBox();
            GbxAtividades = new System.Windows.Forms.GroupBox();
            TxtCodAtivJuridica = new System.Windows.Forms.TextBox();
            LblCodAtivJuridica = new System.Windows.Forms.Label();
            TxtCodAtivFisica = new System.Windows.Forms.TextBox();
            LblCodAtivFisica = new System.Windows.Forms.Label();
            GbxAtividades.SuspendLayout();
            SuspendLayout();
            // 
            // TxtTipoCli
            // 
            TxtTipoCli.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TxtTipoCli.Location = new System.Drawing.Point(105, 9);
            TxtTipoCli.MaxLength = 1;
            TxtTipoCli.Name = "TxtTipoCli";
            TxtTipoCli.Size = new System.Drawing.Size(23, 20);
            TxtTipoCli.TabIndex = 1;
            TxtTipoCli.Tag = "";
            TxtTipoCli.KeyPress += Objeto_KeyPress;
            // 
            // LblTipoCli
            // 
            LblTipoCli.AutoSize = true;
            LblTipoCli.Location = new System.Drawing.Point(16, 13);
            LblTipoCli.Name = "LblTipoCli";
            LblTipoCli.Size = new System.Drawing.Size(88, 13);
            LblTipoCli.TabIndex = 0;
            LblTipoCli.Text = "Tipo de Entidade";
            // 
            // TxtCodSituacao
            // 
            TxtCodSituacao.Location = new System.Drawing.Point(220, 9);
            TxtCodSituacao.Name = "TxtCodSituacao";
            TxtCodSituacao.Size = new System.Drawing.Size(32, 20);
            TxtCodSituacao.TabIndex = 3;
            TxtCodSituacao.Tag = "CodSituacao";
            TxtCodSituacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TxtCodSituacao.KeyPress += Objeto_KeyPress;
            // 
            // LblStatusCli
            // 
            LblStatusCli.AutoSize = true;
            LblStatusCli.Location = new System.Drawing.Point(134, 12);
            LblStatusCli.Name = "LblStatusCli";
            LblStatusCli.Size = new System.Drawing.Size(85, 13);
            LblStatusCli.TabIndex = 2;
            LblStatusCli.Text = "Código Situação";
            // 
            // BtnConfirmar
            // 
            BtnConfirmar.Location = new System.Drawing.Point(72, 213);
            BtnConfirmar.Name = "BtnConfirmar";
            BtnConfirmar.Size = new System.Drawing.Size(92, 28);
            BtnConfirmar.TabIndex = 9;
            BtnConfirmar.Tag = "Confirmar";
            BtnConfirmar.Text = "&Confirmar";
            BtnConfirmar.UseVisualStyleBackColor = true;
            BtnConfirmar.Click += Button_Click;
            // 
            // BtnRetornar
            // 
            BtnRetornar.Location = new System.Drawing.Point(194, 213);
            BtnRetornar.Name = "BtnRetornar";
            BtnRetornar.Size = new System.Drawing.Size(92, 28);
            BtnRetornar.TabIndex = 10;
            BtnRetornar.Tag = "Retornar";
            BtnRetornar.Text = "&Retornar";
            BtnRetornar.UseVisualStyleBackColor = true;
            BtnRetornar.Click += Button_Click;
            // 
            // TxtCodAtividade
            // 
            TxtCodAtividade.Location = new System.Drawing.Point(53, 21);
            TxtCodAtividade.Name = "TxtCodAtividade";
            TxtCodAtividade.Size = new System.Drawing.Size(32, 20);
            TxtCodAtividade.TabIndex = 1;
            TxtCodAtividade.Tag = "";
            TxtCodAtividade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TxtCodAtividade.KeyPress += Objeto_KeyPress;
            // 
            // LblCodAtividade
            // 
            LblCodAtividade.AutoSize = true;
            LblCodAtividade.Location = new System.Drawing.Point(10, 24);
            LblCodAtividade.Name = "LblCodAtividade";
            LblCodAtividade.Size = new System.Drawing.Size(41, 13);
            LblCodAtividade.TabIndex = 0;
            LblCodAtividade.Text = "Padrão";
            // 
            // ChkAtualizarCli
            // 
            ChkAtualizarCli.AutoSize = true;
            ChkAtualizarCli.Location = new System.Drawing.Point(19, 105);
            ChkAtualizarCli.Name = "ChkAtualizarCli";
            ChkAtualizarCli.Size = new System.Drawing.Size(168, 17);
            ChkAtualizarCli.TabIndex = 5;
            ChkAtualizarCli.Text = "&Atualizar Cliente já cadastrado";
            ChkAtualizarCli.UseVisualStyleBackColor = true;
            // 
            // ChkSomenteTipoEspecificado
            // 
            ChkSomenteTipoEspecificado.AutoSize = true;
            ChkSomenteTipoEspecificado.Location = new System.Drawing.Point(19, 128);
            ChkSomenteTipoEspecificado.Name = "ChkSomenteTipoEspecificado";
            ChkSomenteTipoEspecificado.Size = new System.Drawing.Size(211, 17);
            ChkSomenteTipoEspecificado.TabIndex = 6;
            ChkSomenteTipoEspecificado.Text = "&Somente Entidade do tipo especificado";
            ChkSomenteTipoEspecificado.UseVisualStyleBackColor = true;
            // 
            // ChkNaoInfPagto
            // 
            ChkNaoInfPagto.AutoSize = true;
            ChkNaoInfPagto.Location = new System.Drawing.Point(19, 151);
            ChkNaoInfPagto.Name = "ChkNaoInfPagto";
            ChkNaoInfPagto.Size = new System.Drawing.Size(217, 17);
            ChkNaoInfPagto.TabIndex = 7;
            ChkNaoInfPagto.Text = "&Não registrar informações de pagamento";
            ChkNaoInfPagto.UseVisualStyleBackColor = true;
            // 
            // ChkNaoRegEmail
            // 
            ChkNaoRegEmail.AutoSize = true;
            ChkNaoRegEmail.Location = new System.Drawing.Point(19, 174);
            ChkNaoRegEmail.Name = "ChkNaoRegEmail";
            ChkNaoRegEmail.Size = new System.Drawing.Size(177, 17);
            ChkNaoRegEmail.TabIndex = 8;
            ChkNaoRegEmail.Text = "Não registrar &e-Mail da Entidade";
            ChkNaoRegEmail.UseVisualStyleBackColor = true;
            // 
            // GbxAtividades
            // 
            GbxAtividades.Controls.Add(TxtCodAtivJuridica);
            GbxAtividades.Controls.Add(LblCodAtivJuridica);
            GbxAtividades.Controls.Add(TxtCodAtivFisica);
            GbxAtividades.Controls.Add(LblCodAtivFisica);
            GbxAtividades.Controls.Add(TxtCodAtividade);
            GbxAtividades.Controls.Add(LblCodAtividade);
            GbxAtividades.Location = new System.Drawing.Point(19, 35);
            GbxAtividades.Name = "GbxAtividades";
            GbxAtividades.Size = new System.Drawing.Size(337, 55);
            GbxAtividades.TabIndex = 4;
            GbxAtividades.TabStop = false;
            GbxAtividades.Text = "Atividades";
            // 
            // TxtCodAtivJuridica
            // 
            TxtCodAtivJuridica.Location = new System.Drawing.Point(290, 21);
            TxtCodAtivJuridica.Name = "TxtCodAtivJuridica";
            TxtCodAtivJuridica.Size = new System.Drawing.Size(32, 20);
            TxtCodAtivJuridica.TabIndex = 5;
            TxtCodAtivJuridica.Tag = "";
            TxtCodAtivJuridica.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TxtCodAtivJuridica.KeyPress += Objeto_KeyPress;
            // 
            // LblCodAtivJuridica
            // 
            LblCodAtivJuridica.AutoSize = true;
            LblCodAtivJuridica.Location = new System.Drawing.Point(205, 24);
            LblCodAtivJuridica.Name = "LblCodAtivJuridica";
            LblCodAtivJuridica.Size = new System.Drawing.Size(83, 13);
            LblCodAtivJuridica.TabIndex = 4;
            LblCodAtivJuridica.Text = "Pessoa Jurídica";
            // 
            // TxtCodAtivFisica
            // 
            TxtCodAtivFisica.Location = new System.Drawing.Point(167, 21);
            TxtCodAtivFisica.Name = "TxtCodAtivFisica";
            TxtCodAtivFisica.Size = new System.Drawing.Size(32, 20);
            TxtCodAtivFisica.TabIndex = 3;
            TxtCodAtivFisica.Tag = "";
            TxtCodAtivFisica.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TxtCodAtivFisica.KeyPress += Objeto_KeyPress;
            // 
            // LblCodAtivFisica
            // 
            LblCodAtivFisica.AutoSize = true;
            LblCodAtivFisica.Location = new System.Drawing.Point(91, 24);
            LblCodAtivFisica.Name = "LblCodAtivFisica";
            LblCodAtivFisica.Size = new System.Drawing.Size(74, 13);
            LblCodAtivFisica.TabIndex = 2;
            LblCodAtivFisica.Text = "Pessoa Física";
            // 
            // FrmConfigAddCli
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ClientSize = new System.Drawing.Size(375, 255);
            Controls.Add(GbxAtividades);
            Controls.Add(ChkNaoRegEmail);
            Controls.Add(ChkNaoInfPagto);
            Controls.Add(ChkSomenteTipoEspecificado);
            Controls.Add(ChkAtualizarCli);
            Controls.Add(BtnConfirmar);
            Controls.Add(BtnRetornar);
            Controls.Add(TxtCodSituacao);
            Controls.Add(LblStatusCli);
            Controls.Add(TxtTipoCli);
            Controls.Add(LblTipoCli);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmConfigAddCli";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Configurações Adicionais de Clientes";
            Load += FrmConfigAddCli_Load;
            GbxAtividades.ResumeLayout(false);
            GbxAtividades.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
