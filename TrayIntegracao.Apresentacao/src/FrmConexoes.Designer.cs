namespace TrayIntegracao.Apresentacao
{
    partial class FrmConexoes
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.LblEscolha = new System.Windows.Forms.Label();
            this.CbxConexoes = new System.Windows.Forms.ComboBox();
            this.BtnNovo = new System.Windows.Forms.Button();
            this.BtnAlterar = new System.Windows.Forms.Button();
            this.PanDados = new System.Windows.Forms.Panel();
            this.BtnCancelar = new System.Windows.Forms.Button();
            this.BtnExcluir = new System.Windows.Forms.Button();
            this.BtnConfirmar = new System.Windows.Forms.Button();
            this.BtnTestar = new System.Windows.Forms.Button();
            this.TxtSenha = new System.Windows.Forms.TextBox();
            this.LblSenha = new System.Windows.Forms.Label();
            this.TxtUsuario = new System.Windows.Forms.TextBox();
            this.LblUsuario = new System.Windows.Forms.Label();
            this.TxtBaseDados = new System.Windows.Forms.TextBox();
            this.LblBaseDados = new System.Windows.Forms.Label();
            this.TxtServidor = new System.Windows.Forms.TextBox();
            this.LblServidor = new System.Windows.Forms.Label();
            this.CbxTipoServ = new System.Windows.Forms.ComboBox();
            this.LblTipoServ = new System.Windows.Forms.Label();
            this.TxtNome = new System.Windows.Forms.TextBox();
            this.LblNome = new System.Windows.Forms.Label();
            this.PanTitulo = new System.Windows.Forms.Panel();
            this.LblTitDados = new System.Windows.Forms.Label();
            this.BtnSalvar = new System.Windows.Forms.Button();
            this.BtnFechar = new System.Windows.Forms.Button();
            this.PanDados.SuspendLayout();
            this.PanTitulo.SuspendLayout();
            this.SuspendLayout();

            this.LblEscolha.AutoSize = true;
            this.LblEscolha.Location = new System.Drawing.Point(11, 10);
            this.LblEscolha.Name = "LblEscolha";
            this.LblEscolha.Size = new System.Drawing.Size(145, 13);
            this.LblEscolha.TabIndex = 0;
            this.LblEscolha.Text = "Escolha a Conexão desejada";

            this.CbxConexoes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxConexoes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxConexoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxConexoes.FormattingEnabled = true;
            this.CbxConexoes.Location = new System.Drawing.Point(14, 28);
            this.CbxConexoes.Name = "CbxConexoes";
            this.CbxConexoes.Size = new System.Drawing.Size(247, 21);
            this.CbxConexoes.TabIndex = 1;
            this.CbxConexoes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.BtnNovo.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.document_plain;
            this.BtnNovo.Location = new System.Drawing.Point(267, 22);
            this.BtnNovo.Name = "BtnNovo";
            this.BtnNovo.Size = new System.Drawing.Size(95, 32);
            this.BtnNovo.TabIndex = 16;
            this.BtnNovo.Tag = "Nova";
            this.BtnNovo.Text = "&Nova";
            this.BtnNovo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnNovo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnNovo.UseVisualStyleBackColor = true;
            this.BtnNovo.Click += new System.EventHandler(this.Click_Botoes);

            this.BtnAlterar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.edit;
            this.BtnAlterar.Location = new System.Drawing.Point(370, 22);
            this.BtnAlterar.Name = "BtnAlterar";
            this.BtnAlterar.Size = new System.Drawing.Size(95, 32);
            this.BtnAlterar.TabIndex = 17;
            this.BtnAlterar.Tag = "Alterar";
            this.BtnAlterar.Text = "&Alterar";
            this.BtnAlterar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAlterar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnAlterar.UseVisualStyleBackColor = true;
            this.BtnAlterar.Click += new System.EventHandler(this.Click_Botoes);

            this.PanDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanDados.Controls.Add(this.BtnCancelar);
            this.PanDados.Controls.Add(this.BtnExcluir);
            this.PanDados.Controls.Add(this.BtnConfirmar);
            this.PanDados.Controls.Add(this.BtnTestar);
            this.PanDados.Controls.Add(this.TxtSenha);
            this.PanDados.Controls.Add(this.LblSenha);
            this.PanDados.Controls.Add(this.TxtUsuario);
            this.PanDados.Controls.Add(this.LblUsuario);
            this.PanDados.Controls.Add(this.TxtBaseDados);
            this.PanDados.Controls.Add(this.LblBaseDados);
            this.PanDados.Controls.Add(this.TxtServidor);
            this.PanDados.Controls.Add(this.LblServidor);
            this.PanDados.Controls.Add(this.CbxTipoServ);
            this.PanDados.Controls.Add(this.LblTipoServ);
            this.PanDados.Controls.Add(this.TxtNome);
            this.PanDados.Controls.Add(this.LblNome);
            this.PanDados.Controls.Add(this.PanTitulo);
            this.PanDados.Location = new System.Drawing.Point(14, 59);
            this.PanDados.Name = "PanDados";
            this.PanDados.Size = new System.Drawing.Size(451, 246);
            this.PanDados.TabIndex = 18;

            this.BtnCancelar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.stop;
            this.BtnCancelar.Location = new System.Drawing.Point(332, 201);
            this.BtnCancelar.Name = "BtnCancelar";
            this.BtnCancelar.Size = new System.Drawing.Size(95, 32);
            this.BtnCancelar.TabIndex = 21;
            this.BtnCancelar.Tag = "Cancelar";
            this.BtnCancelar.Text = "Cance&lar";
            this.BtnCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnCancelar.UseVisualStyleBackColor = true;
            this.BtnCancelar.Click += new System.EventHandler(this.Click_Botoes);

            this.BtnExcluir.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.delete2;
            this.BtnExcluir.Location = new System.Drawing.Point(226, 201);
            this.BtnExcluir.Name = "BtnExcluir";
            this.BtnExcluir.Size = new System.Drawing.Size(95, 32);
            this.BtnExcluir.TabIndex = 20;
            this.BtnExcluir.Tag = "Excluir";
            this.BtnExcluir.Text = "&Excluir";
            this.BtnExcluir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnExcluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnExcluir.UseVisualStyleBackColor = true;
            this.BtnExcluir.Click += new System.EventHandler(this.Click_Botoes);

            this.BtnConfirmar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.check2;
            this.BtnConfirmar.Location = new System.Drawing.Point(120, 201);
            this.BtnConfirmar.Name = "BtnConfirmar";
            this.BtnConfirmar.Size = new System.Drawing.Size(95, 32);
            this.BtnConfirmar.TabIndex = 19;
            this.BtnConfirmar.Tag = "Confirmar";
            this.BtnConfirmar.Text = "&Confirmar";
            this.BtnConfirmar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConfirmar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnConfirmar.UseVisualStyleBackColor = true;
            this.BtnConfirmar.Click += new System.EventHandler(this.Click_Botoes);

            this.BtnTestar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.environment_ok;
            this.BtnTestar.Location = new System.Drawing.Point(14, 201);
            this.BtnTestar.Name = "BtnTestar";
            this.BtnTestar.Size = new System.Drawing.Size(95, 32);
            this.BtnTestar.TabIndex = 18;
            this.BtnTestar.Tag = "Testar";
            this.BtnTestar.Text = "&Testar";
            this.BtnTestar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnTestar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnTestar.UseVisualStyleBackColor = true;
            this.BtnTestar.Click += new System.EventHandler(this.Click_Botoes);

            this.TxtSenha.Location = new System.Drawing.Point(233, 169);
            this.TxtSenha.Name = "TxtSenha";
            this.TxtSenha.Size = new System.Drawing.Size(195, 20);
            this.TxtSenha.TabIndex = 13;
            this.TxtSenha.UseSystemPasswordChar = true;
            this.TxtSenha.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.LblSenha.AutoSize = true;
            this.LblSenha.Location = new System.Drawing.Point(231, 153);
            this.LblSenha.Name = "LblSenha";
            this.LblSenha.Size = new System.Drawing.Size(87, 13);
            this.LblSenha.TabIndex = 12;
            this.LblSenha.Text = "Senha do Banco";

            this.TxtUsuario.Location = new System.Drawing.Point(14, 169);
            this.TxtUsuario.Name = "TxtUsuario";
            this.TxtUsuario.Size = new System.Drawing.Size(195, 20);
            this.TxtUsuario.TabIndex = 11;
            this.TxtUsuario.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.LblUsuario.AutoSize = true;
            this.LblUsuario.Location = new System.Drawing.Point(11, 153);
            this.LblUsuario.Name = "LblUsuario";
            this.LblUsuario.Size = new System.Drawing.Size(92, 13);
            this.LblUsuario.TabIndex = 10;
            this.LblUsuario.Text = "Usuário do Banco";

            this.TxtBaseDados.Location = new System.Drawing.Point(14, 130);
            this.TxtBaseDados.Name = "TxtBaseDados";
            this.TxtBaseDados.Size = new System.Drawing.Size(414, 20);
            this.TxtBaseDados.TabIndex = 9;
            this.TxtBaseDados.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.LblBaseDados.AutoSize = true;
            this.LblBaseDados.Location = new System.Drawing.Point(11, 114);
            this.LblBaseDados.Name = "LblBaseDados";
            this.LblBaseDados.Size = new System.Drawing.Size(80, 13);
            this.LblBaseDados.TabIndex = 8;
            this.LblBaseDados.Text = "Base de Dados";

            this.TxtServidor.Location = new System.Drawing.Point(14, 91);
            this.TxtServidor.Name = "TxtServidor";
            this.TxtServidor.Size = new System.Drawing.Size(414, 20);
            this.TxtServidor.TabIndex = 7;
            this.TxtServidor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.LblServidor.AutoSize = true;
            this.LblServidor.Location = new System.Drawing.Point(11, 75);
            this.LblServidor.Name = "LblServidor";
            this.LblServidor.Size = new System.Drawing.Size(144, 13);
            this.LblServidor.TabIndex = 6;
            this.LblServidor.Text = "Servidor do Banco de Dados";

            this.CbxTipoServ.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxTipoServ.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxTipoServ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxTipoServ.FormattingEnabled = true;
            this.CbxTipoServ.Location = new System.Drawing.Point(335, 52);
            this.CbxTipoServ.Name = "CbxTipoServ";
            this.CbxTipoServ.Size = new System.Drawing.Size(93, 21);
            this.CbxTipoServ.TabIndex = 5;
            this.CbxTipoServ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.LblTipoServ.AutoSize = true;
            this.LblTipoServ.Location = new System.Drawing.Point(339, 36);
            this.LblTipoServ.Name = "LblTipoServ";
            this.LblTipoServ.Size = new System.Drawing.Size(85, 13);
            this.LblTipoServ.TabIndex = 4;
            this.LblTipoServ.Text = "Tipo de Servidor";

            this.TxtNome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtNome.Location = new System.Drawing.Point(11, 52);
            this.TxtNome.Name = "TxtNome";
            this.TxtNome.Size = new System.Drawing.Size(300, 20);
            this.TxtNome.TabIndex = 3;
            this.TxtNome.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);

            this.LblNome.AutoSize = true;
            this.LblNome.Location = new System.Drawing.Point(8, 36);
            this.LblNome.Name = "LblNome";
            this.LblNome.Size = new System.Drawing.Size(95, 13);
            this.LblNome.TabIndex = 2;
            this.LblNome.Text = "Nome da Conexão";

            this.PanTitulo.BackColor = System.Drawing.Color.LightGray;
            this.PanTitulo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTitulo.Controls.Add(this.LblTitDados);
            this.PanTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTitulo.Location = new System.Drawing.Point(0, 0);
            this.PanTitulo.Name = "PanTitulo";
            this.PanTitulo.Size = new System.Drawing.Size(449, 29);
            this.PanTitulo.TabIndex = 0;

            this.LblTitDados.AutoSize = true;
            this.LblTitDados.Location = new System.Drawing.Point(7, 7);
            this.LblTitDados.Name = "LblTitDados";
            this.LblTitDados.Size = new System.Drawing.Size(98, 13);
            this.LblTitDados.TabIndex = 1;
            this.LblTitDados.Text = "Dados da Conexão";

            this.BtnSalvar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.disk_blue;
            this.BtnSalvar.Location = new System.Drawing.Point(15, 311);
            this.BtnSalvar.Name = "BtnSalvar";
            this.BtnSalvar.Size = new System.Drawing.Size(95, 32);
            this.BtnSalvar.TabIndex = 19;
            this.BtnSalvar.Tag = "Salvar";
            this.BtnSalvar.Text = "&Salvar";
            this.BtnSalvar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalvar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnSalvar.UseVisualStyleBackColor = true;
            this.BtnSalvar.Click += new System.EventHandler(this.Click_Botoes);

            this.BtnFechar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.exit;
            this.BtnFechar.Location = new System.Drawing.Point(370, 311);
            this.BtnFechar.Name = "BtnFechar";
            this.BtnFechar.Size = new System.Drawing.Size(95, 32);
            this.BtnFechar.TabIndex = 22;
            this.BtnFechar.Tag = "Fechar";
            this.BtnFechar.Text = "&Fechar";
            this.BtnFechar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnFechar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnFechar.UseVisualStyleBackColor = true;
            this.BtnFechar.Click += new System.EventHandler(this.Click_Botoes);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(477, 355);
            this.Controls.Add(this.BtnFechar);
            this.Controls.Add(this.BtnSalvar);
            this.Controls.Add(this.PanDados);
            this.Controls.Add(this.BtnAlterar);
            this.Controls.Add(this.BtnNovo);
            this.Controls.Add(this.CbxConexoes);
            this.Controls.Add(this.LblEscolha);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmConexoes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Configuração de Conexões";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmConexoes_FormClosing);
            this.Load += new System.EventHandler(this.FrmConexoes_Load);
            this.PanDados.ResumeLayout(false);
            this.PanDados.PerformLayout();
            this.PanTitulo.ResumeLayout(false);
            this.PanTitulo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LblEscolha;
        private System.Windows.Forms.ComboBox CbxConexoes;
        private System.Windows.Forms.Button BtnNovo;
        private System.Windows.Forms.Button BtnAlterar;
        private System.Windows.Forms.Panel PanDados;
        private System.Windows.Forms.Panel PanTitulo;
        private System.Windows.Forms.Label LblTitDados;
        private System.Windows.Forms.Label LblTipoServ;
        private System.Windows.Forms.TextBox TxtNome;
        private System.Windows.Forms.Label LblNome;
        private System.Windows.Forms.ComboBox CbxTipoServ;
        private System.Windows.Forms.TextBox TxtServidor;
        private System.Windows.Forms.Label LblServidor;
        private System.Windows.Forms.TextBox TxtBaseDados;
        private System.Windows.Forms.Label LblBaseDados;
        private System.Windows.Forms.TextBox TxtSenha;
        private System.Windows.Forms.Label LblSenha;
        private System.Windows.Forms.TextBox TxtUsuario;
        private System.Windows.Forms.Label LblUsuario;
        private System.Windows.Forms.Button BtnTestar;
        private System.Windows.Forms.Button BtnExcluir;
        private System.Windows.Forms.Button BtnConfirmar;
        private System.Windows.Forms.Button BtnCancelar;
        private System.Windows.Forms.Button BtnSalvar;
        private System.Windows.Forms.Button BtnFechar;
    }
}
