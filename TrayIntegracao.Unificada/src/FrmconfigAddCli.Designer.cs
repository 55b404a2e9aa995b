using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Unificada
{
    partial class FrmconfigAddCli
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ChkNaoRegEmail = new System.Windows.Forms.CheckBox();
            this.ChkNaoInfPagto = new System.Windows.Forms.CheckBox();
            this.ChkSomenteTipoEspecificado = new System.Windows.Forms.CheckBox();
            this.ChkAtualizarCli = new System.Windows.Forms.CheckBox();
            this.TxtCodAtividade = new System.Windows.Forms.TextBox();
            this.LblCodAtividade = new System.Windows.Forms.Label();
            this.BtnConfirmar = new System.Windows.Forms.Button();
            this.BtnRetornar = new System.Windows.Forms.Button();
            this.TxtCodSituacao = new System.Windows.Forms.TextBox();
            this.LblStatusCli = new System.Windows.Forms.Label();
            this.TxtTipoCli = new System.Windows.Forms.TextBox();
            this.LblTipoCli = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ChkNaoRegEmail
            // 
            this.ChkNaoRegEmail.AutoSize = true;
            this.ChkNaoRegEmail.Location = new System.Drawing.Point(20, 164);
            this.ChkNaoRegEmail.Name = "ChkNaoRegEmail";
            this.ChkNaoRegEmail.Size = new System.Drawing.Size(177, 17);
            this.ChkNaoRegEmail.TabIndex = 21;
            this.ChkNaoRegEmail.Text = "Não registrar &e-Mail da Entidade";
            this.ChkNaoRegEmail.UseVisualStyleBackColor = true;
            this.ChkNaoRegEmail.KeyPress += Objeto_KeyPress;
            // 
            // ChkNaoInfPagto
            // 
            this.ChkNaoInfPagto.AutoSize = true;
            this.ChkNaoInfPagto.Location = new System.Drawing.Point(20, 141);
            this.ChkNaoInfPagto.Name = "ChkNaoInfPagto";
            this.ChkNaoInfPagto.Size = new System.Drawing.Size(217, 17);
            this.ChkNaoInfPagto.TabIndex = 20;
            this.ChkNaoInfPagto.Text = "&Não registrar informações de pagamento";
            this.ChkNaoInfPagto.UseVisualStyleBackColor = true;
            this.ChkNaoInfPagto.KeyPress += Objeto_KeyPress;
            // 
            // ChkSomenteTipoEspecificado
            // 
            this.ChkSomenteTipoEspecificado.AutoSize = true;
            this.ChkSomenteTipoEspecificado.Location = new System.Drawing.Point(20, 118);
            this.ChkSomenteTipoEspecificado.Name = "ChkSomenteTipoEspecificado";
            this.ChkSomenteTipoEspecificado.Size = new System.Drawing.Size(211, 17);
            this.ChkSomenteTipoEspecificado.TabIndex = 19;
            this.ChkSomenteTipoEspecificado.Text = "&Somente Entidade do tipo especificado";
            this.ChkSomenteTipoEspecificado.UseVisualStyleBackColor = true;
            this.ChkSomenteTipoEspecificado.KeyPress += Objeto_KeyPress;
            // 
            // ChkAtualizarCli
            // 
            this.ChkAtualizarCli.AutoSize = true;
            this.ChkAtualizarCli.Location = new System.Drawing.Point(20, 95);
            this.ChkAtualizarCli.Name = "ChkAtualizarCli";
            this.ChkAtualizarCli.Size = new System.Drawing.Size(168, 17);
            this.ChkAtualizarCli.TabIndex = 18;
            this.ChkAtualizarCli.Text = "&Atualizar Cliente já cadastrado";
            this.ChkAtualizarCli.UseVisualStyleBackColor = true;
            this.ChkAtualizarCli.KeyPress += Objeto_KeyPress;
            // 
            // TxtCodAtividade
            // 
            this.TxtCodAtividade.Location = new System.Drawing.Point(129, 64);
            this.TxtCodAtividade.Name = "TxtCodAtividade";
            this.TxtCodAtividade.Size = new System.Drawing.Size(32, 20);
            this.TxtCodAtividade.TabIndex = 17;
            this.TxtCodAtividade.Tag = "CodStatus";
            this.TxtCodAtividade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtCodAtividade.KeyPress += Objeto_KeyPress;
            // 
            // LblCodAtividade
            // 
            this.LblCodAtividade.AutoSize = true;
            this.LblCodAtividade.Location = new System.Drawing.Point(39, 67);
            this.LblCodAtividade.Name = "LblCodAtividade";
            this.LblCodAtividade.Size = new System.Drawing.Size(87, 13);
            this.LblCodAtividade.TabIndex = 16;
            this.LblCodAtividade.Text = "Código Atividade";
            // 
            // BtnConfirmar
            // 
            this.BtnConfirmar.Location = new System.Drawing.Point(26, 195);
            this.BtnConfirmar.Name = "BtnConfirmar";
            this.BtnConfirmar.Size = new System.Drawing.Size(92, 28);
            this.BtnConfirmar.TabIndex = 22;
            this.BtnConfirmar.Tag = "Confirmar";
            this.BtnConfirmar.Text = "&Confirmar";
            this.BtnConfirmar.UseVisualStyleBackColor = true;
            this.BtnConfirmar.Click += Button_Click;
            // 
            // BtnRetornar
            // 
            this.BtnRetornar.Location = new System.Drawing.Point(148, 195);
            this.BtnRetornar.Name = "BtnRetornar";
            this.BtnRetornar.Size = new System.Drawing.Size(92, 28);
            this.BtnRetornar.TabIndex = 23;
            this.BtnRetornar.Tag = "Retornar";
            this.BtnRetornar.Text = "&Retornar";
            this.BtnRetornar.UseVisualStyleBackColor = true;
            this.BtnRetornar.Click += Button_Click;
            // 
            // TxtCodSituacao
            // 
            this.TxtCodSituacao.Location = new System.Drawing.Point(129, 38);
            this.TxtCodSituacao.Name = "TxtCodSituacao";
            this.TxtCodSituacao.Size = new System.Drawing.Size(32, 20);
            this.TxtCodSituacao.TabIndex = 15;
            this.TxtCodSituacao.Tag = "CodSituacao";
            this.TxtCodSituacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtCodSituacao.KeyPress += Objeto_KeyPress;
            // 
            // LblStatusCli
            // 
            this.LblStatusCli.AutoSize = true;
            this.LblStatusCli.Location = new System.Drawing.Point(41, 41);
            this.LblStatusCli.Name = "LblStatusCli";
            this.LblStatusCli.Size = new System.Drawing.Size(85, 13);
            this.LblStatusCli.TabIndex = 14;
            this.LblStatusCli.Text = "Código Situação";
            // 
            // TxtTipoCli
            // 
            this.TxtTipoCli.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtTipoCli.Location = new System.Drawing.Point(129, 12);
            this.TxtTipoCli.MaxLength = 1;
            this.TxtTipoCli.Name = "TxtTipoCli";
            this.TxtTipoCli.Size = new System.Drawing.Size(23, 20);
            this.TxtTipoCli.TabIndex = 13;
            this.TxtTipoCli.Tag = "";
            this.TxtTipoCli.KeyPress += Objeto_KeyPress;
            // 
            // LblTipoCli
            // 
            this.LblTipoCli.AutoSize = true;
            this.LblTipoCli.Location = new System.Drawing.Point(38, 16);
            this.LblTipoCli.Name = "LblTipoCli";
            this.LblTipoCli.Size = new System.Drawing.Size(88, 13);
            this.LblTipoCli.TabIndex = 12;
            this.LblTipoCli.Text = "Tipo de Entidade";
            // 
            // FrmconfigAddCli
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(261, 235);
            this.Controls.Add(this.ChkNaoRegEmail);
            this.Controls.Add(this.ChkNaoInfPagto);
            this.Controls.Add(this.ChkSomenteTipoEspecificado);
            this.Controls.Add(this.ChkAtualizarCli);
            this.Controls.Add(this.TxtCodAtividade);
            this.Controls.Add(this.LblCodAtividade);
            this.Controls.Add(this.BtnConfirmar);
            this.Controls.Add(this.BtnRetornar);
            this.Controls.Add(this.TxtCodSituacao);
            this.Controls.Add(this.LblStatusCli);
            this.Controls.Add(this.TxtTipoCli);
            this.Controls.Add(this.LblTipoCli);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmconfigAddCli";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Configurações Adicionais de Clientes";
            this.Load += FrmConfigAddCli_Load;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox ChkNaoRegEmail;
        private CheckBox ChkNaoInfPagto;
        private CheckBox ChkSomenteTipoEspecificado;
        private CheckBox ChkAtualizarCli;
        private TextBox TxtCodAtividade;
        private Label LblCodAtividade;
        private Button BtnConfirmar;
        private Button BtnRetornar;
        private TextBox TxtCodSituacao;
        private Label LblStatusCli;
        private TextBox TxtTipoCli;
        private Label LblTipoCli;

        public delegate void Acao(ConfiguracoesAdicionaisCliente configCli);
        public event Acao OnAcao;
    }
}
