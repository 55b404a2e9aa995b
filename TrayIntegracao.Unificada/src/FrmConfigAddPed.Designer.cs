namespace TrayIntegracao.Unificada
{
    partial class FrmConfigAddPed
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
            this.ChkImportarPed = new System.Windows.Forms.CheckBox();
            this.ChkEndEntrega = new System.Windows.Forms.CheckBox();
            this.ChkZerarEstoque = new System.Windows.Forms.CheckBox();
            this.ChkVendaPresencial = new System.Windows.Forms.CheckBox();
            this.ChkQtdPendente = new System.Windows.Forms.CheckBox();
            this.ChkGerarEmbalagens = new System.Windows.Forms.CheckBox();
            this.ChkIdOrdem = new System.Windows.Forms.CheckBox();
            this.ChkSemFrete = new System.Windows.Forms.CheckBox();
            this.TxtCodDepto = new System.Windows.Forms.TextBox();
            this.LblCodDepto = new System.Windows.Forms.Label();
            this.TxtModFrete = new System.Windows.Forms.TextBox();
            this.LblModFrete = new System.Windows.Forms.Label();
            this.BtnConfirmar = new System.Windows.Forms.Button();
            this.BtnRetornar = new System.Windows.Forms.Button();
            this.LbxLista = new System.Windows.Forms.ListBox();
            this.LblRelacao = new System.Windows.Forms.Label();
            this.BtnAdicionar = new System.Windows.Forms.Button();
            this.TxtDescricao = new System.Windows.Forms.TextBox();
            this.LblDescricao = new System.Windows.Forms.Label();
            this.TxtCodigoIxvinia = new System.Windows.Forms.TextBox();
            this.LblCodigoIxvinia = new System.Windows.Forms.Label();
            this.TxtCodigoTray = new System.Windows.Forms.TextBox();
            this.LblCodigoTray = new System.Windows.Forms.Label();
            this.CbxOpcoes = new System.Windows.Forms.ComboBox();
            this.LblOpcao = new System.Windows.Forms.Label();
            this.ChkImportarEntidadeMercadoFull = new System.Windows.Forms.CheckBox();
            this.LblStatusTrayPedidosMercadoFull = new System.Windows.Forms.Label();
            this.TxtStatusTrayPedidosMercadoFull = new System.Windows.Forms.TextBox();
            this.ChkGerarPedidoMercadoFull = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ChkImportarPed
            // 
            this.ChkImportarPed.AutoSize = true;
            this.ChkImportarPed.Enabled = false;
            this.ChkImportarPed.Location = new System.Drawing.Point(12, 219);
            this.ChkImportarPed.Name = "ChkImportarPed";
            this.ChkImportarPed.Size = new System.Drawing.Size(100, 17);
            this.ChkImportarPed.TabIndex = 8;
            this.ChkImportarPed.Text = "&Importar Pedido";
            this.ChkImportarPed.UseVisualStyleBackColor = true;
            this.ChkImportarPed.Visible = false;
            this.ChkImportarPed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkEndEntrega
            // 
            this.ChkEndEntrega.AutoSize = true;
            this.ChkEndEntrega.Location = new System.Drawing.Point(12, 314);
            this.ChkEndEntrega.Name = "ChkEndEntrega";
            this.ChkEndEntrega.Size = new System.Drawing.Size(237, 17);
            this.ChkEndEntrega.TabIndex = 19;
            this.ChkEndEntrega.Text = "Importar Endereço de &Entrega para o Pedido";
            this.ChkEndEntrega.UseVisualStyleBackColor = true;
            this.ChkEndEntrega.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkZerarEstoque
            // 
            this.ChkZerarEstoque.AutoSize = true;
            this.ChkZerarEstoque.Location = new System.Drawing.Point(276, 291);
            this.ChkZerarEstoque.Name = "ChkZerarEstoque";
            this.ChkZerarEstoque.Size = new System.Drawing.Size(260, 17);
            this.ChkZerarEstoque.TabIndex = 22;
            this.ChkZerarEstoque.Text = "&Zerar estoque de produto com bloqueio de venda";
            this.ChkZerarEstoque.UseVisualStyleBackColor = true;
            this.ChkZerarEstoque.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkVendaPresencial
            // 
            this.ChkVendaPresencial.AutoSize = true;
            this.ChkVendaPresencial.Location = new System.Drawing.Point(12, 291);
            this.ChkVendaPresencial.Name = "ChkVendaPresencial";
            this.ChkVendaPresencial.Size = new System.Drawing.Size(172, 17);
            this.ChkVendaPresencial.TabIndex = 18;
            this.ChkVendaPresencial.Text = "Setar Vendas Como &Presencial";
            this.ChkVendaPresencial.UseVisualStyleBackColor = true;
            this.ChkVendaPresencial.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkQtdPendente
            // 
            this.ChkQtdPendente.AutoSize = true;
            this.ChkQtdPendente.Location = new System.Drawing.Point(276, 268);
            this.ChkQtdPendente.Name = "ChkQtdPendente";
            this.ChkQtdPendente.Size = new System.Drawing.Size(263, 17);
            this.ChkQtdPendente.TabIndex = 21;
            this.ChkQtdPendente.Text = "&Não Considerar Quantidade Pendente no Estoque";
            this.ChkQtdPendente.UseVisualStyleBackColor = true;
            this.ChkQtdPendente.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkGerarEmbalagens
            // 
            this.ChkGerarEmbalagens.AutoSize = true;
            this.ChkGerarEmbalagens.Location = new System.Drawing.Point(12, 268);
            this.ChkGerarEmbalagens.Name = "ChkGerarEmbalagens";
            this.ChkGerarEmbalagens.Size = new System.Drawing.Size(164, 17);
            this.ChkGerarEmbalagens.TabIndex = 17;
            this.ChkGerarEmbalagens.Text = "&Gerar Embalagens no Pedido";
            this.ChkGerarEmbalagens.UseVisualStyleBackColor = true;
            this.ChkGerarEmbalagens.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkIdOrdem
            // 
            this.ChkIdOrdem.AutoSize = true;
            this.ChkIdOrdem.Location = new System.Drawing.Point(276, 245);
            this.ChkIdOrdem.Name = "ChkIdOrdem";
            this.ChkIdOrdem.Size = new System.Drawing.Size(257, 17);
            this.ChkIdOrdem.TabIndex = 20;
            this.ChkIdOrdem.Text = "Registrar Id da Ordem no Nr. Boleto da &Duplicata";
            this.ChkIdOrdem.UseVisualStyleBackColor = true;
            this.ChkIdOrdem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkSemFrete
            // 
            this.ChkSemFrete.AutoSize = true;
            this.ChkSemFrete.Location = new System.Drawing.Point(12, 245);
            this.ChkSemFrete.Name = "ChkSemFrete";
            this.ChkSemFrete.Size = new System.Drawing.Size(210, 17);
            this.ChkSemFrete.TabIndex = 16;
            this.ChkSemFrete.Text = "Não considerar Frete/&Taxas no Pedido";
            this.ChkSemFrete.UseVisualStyleBackColor = true;
            this.ChkSemFrete.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // TxtCodDepto
            // 
            this.TxtCodDepto.Location = new System.Drawing.Point(471, 217);
            this.TxtCodDepto.MaxLength = 9;
            this.TxtCodDepto.Name = "TxtCodDepto";
            this.TxtCodDepto.Size = new System.Drawing.Size(68, 20);
            this.TxtCodDepto.TabIndex = 15;
            this.TxtCodDepto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblCodDepto
            // 
            this.LblCodDepto.AutoSize = true;
            this.LblCodDepto.Location = new System.Drawing.Point(393, 220);
            this.LblCodDepto.Name = "LblCodDepto";
            this.LblCodDepto.Size = new System.Drawing.Size(74, 13);
            this.LblCodDepto.TabIndex = 14;
            this.LblCodDepto.Text = "Departamento";
            // 
            // TxtModFrete
            // 
            this.TxtModFrete.Location = new System.Drawing.Point(330, 217);
            this.TxtModFrete.MaxLength = 1;
            this.TxtModFrete.Name = "TxtModFrete";
            this.TxtModFrete.Size = new System.Drawing.Size(34, 20);
            this.TxtModFrete.TabIndex = 13;
            this.TxtModFrete.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblModFrete
            // 
            this.LblModFrete.AutoSize = true;
            this.LblModFrete.Location = new System.Drawing.Point(237, 220);
            this.LblModFrete.Name = "LblModFrete";
            this.LblModFrete.Size = new System.Drawing.Size(89, 13);
            this.LblModFrete.TabIndex = 12;
            this.LblModFrete.Text = "Modalidade Frete";
            // 
            // BtnConfirmar
            // 
            this.BtnConfirmar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnConfirmar.Location = new System.Drawing.Point(166, 397);
            this.BtnConfirmar.Name = "BtnConfirmar";
            this.BtnConfirmar.Size = new System.Drawing.Size(92, 28);
            this.BtnConfirmar.TabIndex = 27;
            this.BtnConfirmar.Tag = "Confirmar";
            this.BtnConfirmar.Text = "&Confirmar";
            this.BtnConfirmar.UseVisualStyleBackColor = true;
            this.BtnConfirmar.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // BtnRetornar
            // 
            this.BtnRetornar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnRetornar.Location = new System.Drawing.Point(298, 397);
            this.BtnRetornar.Name = "BtnRetornar";
            this.BtnRetornar.Size = new System.Drawing.Size(92, 28);
            this.BtnRetornar.TabIndex = 28;
            this.BtnRetornar.Tag = "Retornar";
            this.BtnRetornar.Text = "&Retornar";
            this.BtnRetornar.UseVisualStyleBackColor = true;
            this.BtnRetornar.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // LbxLista
            // 
            this.LbxLista.FormattingEnabled = true;
            this.LbxLista.Location = new System.Drawing.Point(240, 25);
            this.LbxLista.Name = "LbxLista";
            this.LbxLista.Size = new System.Drawing.Size(299, 186);
            this.LbxLista.TabIndex = 11;
            this.LbxLista.DoubleClick += new System.EventHandler(this.ListBox_DoubleClick);
            this.LbxLista.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Objeto);
            // 
            // LblRelacao
            // 
            this.LblRelacao.AutoSize = true;
            this.LblRelacao.Location = new System.Drawing.Point(237, 9);
            this.LblRelacao.Name = "LblRelacao";
            this.LblRelacao.Size = new System.Drawing.Size(140, 13);
            this.LblRelacao.TabIndex = 10;
            this.LblRelacao.Text = "Relação de {0} cadastrados";
            // 
            // BtnAdicionar
            // 
            this.BtnAdicionar.Location = new System.Drawing.Point(69, 175);
            this.BtnAdicionar.Name = "BtnAdicionar";
            this.BtnAdicionar.Size = new System.Drawing.Size(92, 28);
            this.BtnAdicionar.TabIndex = 9;
            this.BtnAdicionar.Tag = "Adicionar";
            this.BtnAdicionar.Text = "&Adicionar";
            this.BtnAdicionar.UseVisualStyleBackColor = true;
            this.BtnAdicionar.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // TxtDescricao
            // 
            this.TxtDescricao.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtDescricao.Location = new System.Drawing.Point(12, 149);
            this.TxtDescricao.Name = "TxtDescricao";
            this.TxtDescricao.Size = new System.Drawing.Size(205, 20);
            this.TxtDescricao.TabIndex = 7;
            this.TxtDescricao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblDescricao
            // 
            this.LblDescricao.AutoSize = true;
            this.LblDescricao.Location = new System.Drawing.Point(12, 131);
            this.LblDescricao.Name = "LblDescricao";
            this.LblDescricao.Size = new System.Drawing.Size(55, 13);
            this.LblDescricao.TabIndex = 6;
            this.LblDescricao.Text = "Descrição";
            // 
            // TxtCodigoIxvinia
            // 
            this.TxtCodigoIxvinia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtCodigoIxvinia.Location = new System.Drawing.Point(12, 107);
            this.TxtCodigoIxvinia.Name = "TxtCodigoIxvinia";
            this.TxtCodigoIxvinia.Size = new System.Drawing.Size(205, 20);
            this.TxtCodigoIxvinia.TabIndex = 5;
            this.TxtCodigoIxvinia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblCodigoIxvinia
            // 
            this.LblCodigoIxvinia.AutoSize = true;
            this.LblCodigoIxvinia.Location = new System.Drawing.Point(12, 91);
            this.LblCodigoIxvinia.Name = "LblCodigoIxvinia";
            this.LblCodigoIxvinia.Size = new System.Drawing.Size(72, 13);
            this.LblCodigoIxvinia.TabIndex = 4;
            this.LblCodigoIxvinia.Text = "Código IXVINIA";
            // 
            // TxtCodigoTray
            // 
            this.TxtCodigoTray.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtCodigoTray.Location = new System.Drawing.Point(12, 68);
            this.TxtCodigoTray.Name = "TxtCodigoTray";
            this.TxtCodigoTray.Size = new System.Drawing.Size(205, 20);
            this.TxtCodigoTray.TabIndex = 3;
            this.TxtCodigoTray.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblCodigoTray
            // 
            this.LblCodigoTray.AutoSize = true;
            this.LblCodigoTray.Location = new System.Drawing.Point(12, 52);
            this.LblCodigoTray.Name = "LblCodigoTray";
            this.LblCodigoTray.Size = new System.Drawing.Size(64, 13);
            this.LblCodigoTray.TabIndex = 2;
            this.LblCodigoTray.Text = "Código Tray";
            // 
            // CbxOpcoes
            // 
            this.CbxOpcoes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxOpcoes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxOpcoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxOpcoes.FormattingEnabled = true;
            this.CbxOpcoes.Location = new System.Drawing.Point(12, 26);
            this.CbxOpcoes.Name = "CbxOpcoes";
            this.CbxOpcoes.Size = new System.Drawing.Size(205, 21);
            this.CbxOpcoes.TabIndex = 1;
            this.CbxOpcoes.Tag = "Opcoes";
            this.CbxOpcoes.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            this.CbxOpcoes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblOpcao
            // 
            this.LblOpcao.AutoSize = true;
            this.LblOpcao.Location = new System.Drawing.Point(12, 9);
            this.LblOpcao.Name = "LblOpcao";
            this.LblOpcao.Size = new System.Drawing.Size(142, 13);
            this.LblOpcao.TabIndex = 0;
            this.LblOpcao.Text = "Selecione a opção desejada";
            // 
            // ChkImportarEntidadeMercadoFull
            // 
            this.ChkImportarEntidadeMercadoFull.AutoSize = true;
            this.ChkImportarEntidadeMercadoFull.Location = new System.Drawing.Point(276, 314);
            this.ChkImportarEntidadeMercadoFull.Name = "ChkImportarEntidadeMercadoFull";
            this.ChkImportarEntidadeMercadoFull.Size = new System.Drawing.Size(249, 17);
            this.ChkImportarEntidadeMercadoFull.TabIndex = 23;
            this.ChkImportarEntidadeMercadoFull.Text = "Importar Entidades de Pedidos do Mercado &Full";
            this.ChkImportarEntidadeMercadoFull.UseVisualStyleBackColor = true;
            this.ChkImportarEntidadeMercadoFull.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // LblStatusTrayPedidosMercadoFull
            // 
            this.LblStatusTrayPedidosMercadoFull.AutoSize = true;
            this.LblStatusTrayPedidosMercadoFull.Location = new System.Drawing.Point(289, 338);
            this.LblStatusTrayPedidosMercadoFull.Name = "LblStatusTrayPedidosMercadoFull";
            this.LblStatusTrayPedidosMercadoFull.Size = new System.Drawing.Size(166, 13);
            this.LblStatusTrayPedidosMercadoFull.TabIndex = 24;
            this.LblStatusTrayPedidosMercadoFull.Text = "Status Tray Pedidos Mercado Full";
            // 
            // TxtStatusTrayPedidosMercadoFull
            // 
            this.TxtStatusTrayPedidosMercadoFull.Location = new System.Drawing.Point(457, 334);
            this.TxtStatusTrayPedidosMercadoFull.Name = "TxtStatusTrayPedidosMercadoFull";
            this.TxtStatusTrayPedidosMercadoFull.Size = new System.Drawing.Size(34, 20);
            this.TxtStatusTrayPedidosMercadoFull.TabIndex = 25;
            this.TxtStatusTrayPedidosMercadoFull.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtStatusTrayPedidosMercadoFull.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Objeto);
            // 
            // ChkGerarPedidoMercadoFull
            // 
            this.ChkGerarPedidoMercadoFull.AutoSize = true;
            this.ChkGerarPedidoMercadoFull.Location = new System.Drawing.Point(319, 360);
            this.ChkGerarPedidoMercadoFull.Name = "ChkGerarPedidoMercadoFull";
            this.ChkGerarPedidoMercadoFull.Size = new System.Drawing.Size(172, 17);
            this.ChkGerarPedidoMercadoFull.TabIndex = 26;
            this.ChkGerarPedidoMercadoFull.Text = "Gerar Pedidos do Mercado Full";
            this.ChkGerarPedidoMercadoFull.UseVisualStyleBackColor = true;
            // 
            // FrmConfigAddPed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(552, 438);
            this.Controls.Add(this.ChkGerarPedidoMercadoFull);
            this.Controls.Add(this.TxtStatusTrayPedidosMercadoFull);
            this.Controls.Add(this.LblStatusTrayPedidosMercadoFull);
            this.Controls.Add(this.ChkImportarEntidadeMercadoFull);
            this.Controls.Add(this.ChkImportarPed);
            this.Controls.Add(this.ChkEndEntrega);
            this.Controls.Add(this.ChkZerarEstoque);
            this.Controls.Add(this.ChkVendaPresencial);
            this.Controls.Add(this.ChkQtdPendente);
            this.Controls.Add(this.ChkGerarEmbalagens);
            this.Controls.Add(this.ChkIdOrdem);
            this.Controls.Add(this.ChkSemFrete);
            this.Controls.Add(this.TxtCodDepto);
            this.Controls.Add(this.LblCodDepto);
            this.Controls.Add(this.TxtModFrete);
            this.Controls.Add(this.LblModFrete);
            this.Controls.Add(this.BtnConfirmar);
            this.Controls.Add(this.BtnRetornar);
            this.Controls.Add(this.LbxLista);
            this.Controls.Add(this.LblRelacao);
            this.Controls.Add(this.BtnAdicionar);
            this.Controls.Add(this.TxtDescricao);
            this.Controls.Add(this.LblDescricao);
            this.Controls.Add(this.TxtCodigoIxvinia);
            this.Controls.Add(this.LblCodigoIxvinia);
            this.Controls.Add(this.TxtCodigoTray);
            this.Controls.Add(this.LblCodigoTray);
            this.Controls.Add(this.CbxOpcoes);
            this.Controls.Add(this.LblOpcao);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmConfigAddPed";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Configurações Adicionais de Pedidos";
            this.Load += new System.EventHandler(this.FrmConfigAddPed_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.CheckBox ChkImportarPed;
        private System.Windows.Forms.CheckBox ChkEndEntrega;
        private System.Windows.Forms.CheckBox ChkZerarEstoque;
        private System.Windows.Forms.CheckBox ChkVendaPresencial;
        private System.Windows.Forms.CheckBox ChkQtdPendente;
        private System.Windows.Forms.CheckBox ChkGerarEmbalagens;
        private System.Windows.Forms.CheckBox ChkIdOrdem;
        private System.Windows.Forms.CheckBox ChkSemFrete;
        private System.Windows.Forms.TextBox TxtCodDepto;
        private System.Windows.Forms.Label LblCodDepto;
        private System.Windows.Forms.TextBox TxtModFrete;
        private System.Windows.Forms.Label LblModFrete;
        private System.Windows.Forms.Button BtnConfirmar;
        private System.Windows.Forms.Button BtnRetornar;
        private System.Windows.Forms.ListBox LbxLista;
        private System.Windows.Forms.Label LblRelacao;
        private System.Windows.Forms.Button BtnAdicionar;
        private System.Windows.Forms.TextBox TxtDescricao;
        private System.Windows.Forms.Label LblDescricao;
        private System.Windows.Forms.TextBox TxtCodigoIxvinia;
        private System.Windows.Forms.Label LblCodigoIxvinia;
        private System.Windows.Forms.TextBox TxtCodigoTray;
        private System.Windows.Forms.Label LblCodigoTray;
        private System.Windows.Forms.ComboBox CbxOpcoes;
        private System.Windows.Forms.Label LblOpcao;
        private System.Windows.Forms.CheckBox ChkImportarEntidadeMercadoFull;
        private System.Windows.Forms.Label LblStatusTrayPedidosMercadoFull;
        private System.Windows.Forms.TextBox TxtStatusTrayPedidosMercadoFull;
        private System.Windows.Forms.CheckBox ChkGerarPedidoMercadoFull;
    }
}
