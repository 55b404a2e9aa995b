namespace TrayIntegracao.Apresentacao
{
    partial class FrmOpcExtProd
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
            this.ChkNumFabMod = new System.Windows.Forms.CheckBox();
            this.BtnConfOpcoes = new System.Windows.Forms.Button();
            this.BtnRetOpc = new System.Windows.Forms.Button();
            this.ChkIgnorarCodBarPrincipal = new System.Windows.Forms.CheckBox();
            this.ChkNaoEnviarPrazoGarantia = new System.Windows.Forms.CheckBox();
            this.ChkEntReservada = new System.Windows.Forms.CheckBox();
            this.ChkNaoEnviarDescricaoDetalhada = new System.Windows.Forms.CheckBox();
            this.ChkNaoAbaterQtdPendente = new System.Windows.Forms.CheckBox();
            this.ChkNaoEnviarMedidas = new System.Windows.Forms.CheckBox();
            this.ChkPrecoPromocaoComoPrincipal = new System.Windows.Forms.CheckBox();
            this.ChkConvEstqEmVenda = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ChkNumFabMod
            // 
            this.ChkNumFabMod.AutoSize = true;
            this.ChkNumFabMod.Location = new System.Drawing.Point(12, 12);
            this.ChkNumFabMod.Name = "ChkNumFabMod";
            this.ChkNumFabMod.Size = new System.Drawing.Size(196, 17);
            this.ChkNumFabMod.TabIndex = 0;
            this.ChkNumFabMod.Text = "Usar Núm. Fabricante como Modelo";
            this.ChkNumFabMod.UseVisualStyleBackColor = true;
            // 
            // BtnConfOpcoes
            // 
            this.BtnConfOpcoes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnConfOpcoes.Location = new System.Drawing.Point(128, 159);
            this.BtnConfOpcoes.Name = "BtnConfOpcoes";
            this.BtnConfOpcoes.Size = new System.Drawing.Size(99, 29);
            this.BtnConfOpcoes.TabIndex = 9;
            this.BtnConfOpcoes.Tag = "ConfOpcoes";
            this.BtnConfOpcoes.Text = "&Confirmar";
            this.BtnConfOpcoes.UseVisualStyleBackColor = true;
            // 
            // BtnRetOpc
            // 
            this.BtnRetOpc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnRetOpc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnRetOpc.Location = new System.Drawing.Point(249, 159);
            this.BtnRetOpc.Name = "BtnRetOpc";
            this.BtnRetOpc.Size = new System.Drawing.Size(99, 29);
            this.BtnRetOpc.TabIndex = 10;
            this.BtnRetOpc.Tag = "Retornar";
            this.BtnRetOpc.Text = "&Retornar";
            this.BtnRetOpc.UseVisualStyleBackColor = true;
            // 
            // ChkIgnorarCodBarPrincipal
            // 
            this.ChkIgnorarCodBarPrincipal.AutoSize = true;
            this.ChkIgnorarCodBarPrincipal.Location = new System.Drawing.Point(12, 35);
            this.ChkIgnorarCodBarPrincipal.Name = "ChkIgnorarCodBarPrincipal";
            this.ChkIgnorarCodBarPrincipal.Size = new System.Drawing.Size(186, 17);
            this.ChkIgnorarCodBarPrincipal.TabIndex = 2;
            this.ChkIgnorarCodBarPrincipal.Text = "Ignorar Código de Barras Principal";
            this.ChkIgnorarCodBarPrincipal.UseVisualStyleBackColor = true;
            // 
            // ChkNaoEnviarPrazoGarantia
            // 
            this.ChkNaoEnviarPrazoGarantia.AutoSize = true;
            this.ChkNaoEnviarPrazoGarantia.Location = new System.Drawing.Point(12, 58);
            this.ChkNaoEnviarPrazoGarantia.Name = "ChkNaoEnviarPrazoGarantia";
            this.ChkNaoEnviarPrazoGarantia.Size = new System.Drawing.Size(167, 17);
            this.ChkNaoEnviarPrazoGarantia.TabIndex = 4;
            this.ChkNaoEnviarPrazoGarantia.Text = "Não Enviar Prazo de Garantia";
            this.ChkNaoEnviarPrazoGarantia.UseVisualStyleBackColor = true;
            // 
            // ChkEntReservada
            // 
            this.ChkEntReservada.AutoSize = true;
            this.ChkEntReservada.Location = new System.Drawing.Point(234, 12);
            this.ChkEntReservada.Name = "ChkEntReservada";
            this.ChkEntReservada.Size = new System.Drawing.Size(228, 17);
            this.ChkEntReservada.TabIndex = 1;
            this.ChkEntReservada.Text = "Considerar Entrada Reservada no Estoque";
            this.ChkEntReservada.UseVisualStyleBackColor = true;
            // 
            // ChkNaoEnviarDescricaoDetalhada
            // 
            this.ChkNaoEnviarDescricaoDetalhada.AutoSize = true;
            this.ChkNaoEnviarDescricaoDetalhada.Location = new System.Drawing.Point(234, 35);
            this.ChkNaoEnviarDescricaoDetalhada.Name = "ChkNaoEnviarDescricaoDetalhada";
            this.ChkNaoEnviarDescricaoDetalhada.Size = new System.Drawing.Size(239, 17);
            this.ChkNaoEnviarDescricaoDetalhada.TabIndex = 3;
            this.ChkNaoEnviarDescricaoDetalhada.Text = "Não Enviar Descrição Detalhada do Anúncio";
            this.ChkNaoEnviarDescricaoDetalhada.UseVisualStyleBackColor = true;
            // 
            // ChkNaoAbaterQtdPendente
            // 
            this.ChkNaoAbaterQtdPendente.AutoSize = true;
            this.ChkNaoAbaterQtdPendente.Location = new System.Drawing.Point(234, 58);
            this.ChkNaoAbaterQtdPendente.Name = "ChkNaoAbaterQtdPendente";
            this.ChkNaoAbaterQtdPendente.Size = new System.Drawing.Size(221, 17);
            this.ChkNaoAbaterQtdPendente.TabIndex = 5;
            this.ChkNaoAbaterQtdPendente.Text = "Não Abater Quant. Pendente do Estoque";
            this.ChkNaoAbaterQtdPendente.UseVisualStyleBackColor = true;
            // 
            // ChkNaoEnviarMedidas
            // 
            this.ChkNaoEnviarMedidas.AutoSize = true;
            this.ChkNaoEnviarMedidas.Location = new System.Drawing.Point(12, 83);
            this.ChkNaoEnviarMedidas.Name = "ChkNaoEnviarMedidas";
            this.ChkNaoEnviarMedidas.Size = new System.Drawing.Size(177, 17);
            this.ChkNaoEnviarMedidas.TabIndex = 6;
            this.ChkNaoEnviarMedidas.Text = "Não Enviar Medidas do Produto";
            this.ChkNaoEnviarMedidas.UseVisualStyleBackColor = true;
            // 
            // ChkPrecoPromocaoComoPrincipal
            // 
            this.ChkPrecoPromocaoComoPrincipal.AutoSize = true;
            this.ChkPrecoPromocaoComoPrincipal.Location = new System.Drawing.Point(12, 109);
            this.ChkPrecoPromocaoComoPrincipal.Name = "ChkPrecoPromocaoComoPrincipal";
            this.ChkPrecoPromocaoComoPrincipal.Size = new System.Drawing.Size(358, 17);
            this.ChkPrecoPromocaoComoPrincipal.TabIndex = 7;
            this.ChkPrecoPromocaoComoPrincipal.Text = "Assumir preço promocional como principal quando promoção for válida";
            this.ChkPrecoPromocaoComoPrincipal.UseVisualStyleBackColor = true;
            // 
            // ChkConvEstqEmVenda
            // 
            this.ChkConvEstqEmVenda.AutoSize = true;
            this.ChkConvEstqEmVenda.Location = new System.Drawing.Point(12, 132);
            this.ChkConvEstqEmVenda.Name = "ChkConvEstqEmVenda";
            this.ChkConvEstqEmVenda.Size = new System.Drawing.Size(306, 17);
            this.ChkConvEstqEmVenda.TabIndex = 8;
            this.ChkConvEstqEmVenda.Text = "Converter Estoque e Preço conforme embalagem de venda";
            this.ChkConvEstqEmVenda.UseVisualStyleBackColor = true;
            // 
            // FrmOpcExtProd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(477, 198);
            this.Controls.Add(this.ChkConvEstqEmVenda);
            this.Controls.Add(this.ChkPrecoPromocaoComoPrincipal);
            this.Controls.Add(this.ChkNaoEnviarMedidas);
            this.Controls.Add(this.ChkNaoAbaterQtdPendente);
            this.Controls.Add(this.ChkNaoEnviarDescricaoDetalhada);
            this.Controls.Add(this.ChkEntReservada);
            this.Controls.Add(this.ChkNaoEnviarPrazoGarantia);
            this.Controls.Add(this.ChkIgnorarCodBarPrincipal);
            this.Controls.Add(this.BtnRetOpc);
            this.Controls.Add(this.BtnConfOpcoes);
            this.Controls.Add(this.ChkNumFabMod);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOpcExtProd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Opções Extras de Exportação Produto";
            this.Load += new System.EventHandler(this.FrmOpcExtProd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox ChkNumFabMod;
        private System.Windows.Forms.Button BtnConfOpcoes;
        private System.Windows.Forms.Button BtnRetOpc;
        private System.Windows.Forms.CheckBox ChkIgnorarCodBarPrincipal;
        private System.Windows.Forms.CheckBox ChkNaoEnviarPrazoGarantia;
        private System.Windows.Forms.CheckBox ChkEntReservada;
        private System.Windows.Forms.CheckBox ChkNaoEnviarDescricaoDetalhada;
        private System.Windows.Forms.CheckBox ChkNaoAbaterQtdPendente;
        private System.Windows.Forms.CheckBox ChkNaoEnviarMedidas;
        private System.Windows.Forms.CheckBox ChkPrecoPromocaoComoPrincipal;
        private System.Windows.Forms.CheckBox ChkConvEstqEmVenda;
    }
}
