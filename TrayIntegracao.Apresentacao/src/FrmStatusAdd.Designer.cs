namespace TrayIntegracao.Apresentacao
{
    partial class FrmStatusAdd
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LblDescStatus;
        private System.Windows.Forms.TextBox TxtStatus;
        private System.Windows.Forms.Button BtnAddStatus;
        private System.Windows.Forms.Button BtnAltStatus;
        private System.Windows.Forms.ListBox LbxStatus;
        private System.Windows.Forms.Label LblInfo;
        private System.Windows.Forms.Button BtnConfirmar;
        private System.Windows.Forms.Button BtnRetornar;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.LblDescStatus = new System.Windows.Forms.Label();
            this.TxtStatus = new System.Windows.Forms.TextBox();
            this.BtnAltStatus = new System.Windows.Forms.Button();
            this.BtnAddStatus = new System.Windows.Forms.Button();
            this.LbxStatus = new System.Windows.Forms.ListBox();
            this.LblInfo = new System.Windows.Forms.Label();
            this.BtnConfirmar = new System.Windows.Forms.Button();
            this.BtnRetornar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblDescStatus
            // 
            this.LblDescStatus.AutoSize = true;
            this.LblDescStatus.Location = new System.Drawing.Point(12, 21);
            this.LblDescStatus.Name = "LblDescStatus";
            this.LblDescStatus.Size = new System.Drawing.Size(205, 13);
            this.LblDescStatus.TabIndex = 0;
            this.LblDescStatus.Text = "Nome do Status de Importação de Pedido";
            // 
            // TxtStatus
            // 
            this.TxtStatus.Location = new System.Drawing.Point(15, 37);
            this.TxtStatus.Name = "TxtStatus";
            this.TxtStatus.Size = new System.Drawing.Size(202, 20);
            this.TxtStatus.TabIndex = 1;
            this.TxtStatus.Tag = "Status";
            this.TxtStatus.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Object);
            // 
            // BtnAltStatus
            // 
            this.BtnAltStatus.AutoSize = true;
            this.BtnAltStatus.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.check;
            this.BtnAltStatus.Location = new System.Drawing.Point(329, 35);
            this.BtnAltStatus.Name = "BtnAltStatus";
            this.BtnAltStatus.Size = new System.Drawing.Size(96, 23);
            this.BtnAltStatus.TabIndex = 3;
            this.BtnAltStatus.Tag = "AltStatus";
            this.BtnAltStatus.Text = "&Alterar Status";
            this.BtnAltStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAltStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnAltStatus.UseVisualStyleBackColor = true;
            this.BtnAltStatus.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // BtnAddStatus
            // 
            this.BtnAddStatus.AutoSize = true;
            this.BtnAddStatus.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.add;
            this.BtnAddStatus.Location = new System.Drawing.Point(223, 35);
            this.BtnAddStatus.Name = "BtnAddStatus";
            this.BtnAddStatus.Size = new System.Drawing.Size(100, 23);
            this.BtnAddStatus.TabIndex = 2;
            this.BtnAddStatus.Tag = "AddStatus";
            this.BtnAddStatus.Text = "&Incluir Status";
            this.BtnAddStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAddStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnAddStatus.UseVisualStyleBackColor = true;
            this.BtnAddStatus.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // LbxStatus
            // 
            this.LbxStatus.FormattingEnabled = true;
            this.LbxStatus.Location = new System.Drawing.Point(15, 64);
            this.LbxStatus.Name = "LbxStatus";
            this.LbxStatus.Size = new System.Drawing.Size(410, 147);
            this.LbxStatus.TabIndex = 4;
            this.LbxStatus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Object);
            this.LbxStatus.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LbxStatus_MouseDoubleClick);
            // 
            // LblInfo
            // 
            this.LblInfo.AutoSize = true;
            this.LblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblInfo.ForeColor = System.Drawing.SystemColors.InfoText;
            this.LblInfo.Location = new System.Drawing.Point(15, 215);
            this.LblInfo.Name = "LblInfo";
            this.LblInfo.Size = new System.Drawing.Size(293, 13);
            this.LblInfo.TabIndex = 5;
            this.LblInfo.Text = "Para excluir um Status, selecione-o e pressione Delete (DEL)";
            // 
            // BtnConfirmar
            // 
            this.BtnConfirmar.Location = new System.Drawing.Point(127, 243);
            this.BtnConfirmar.Name = "BtnConfirmar";
            this.BtnConfirmar.Size = new System.Drawing.Size(92, 28);
            this.BtnConfirmar.TabIndex = 19;
            this.BtnConfirmar.Tag = "Confirmar";
            this.BtnConfirmar.Text = "&Confirmar";
            this.BtnConfirmar.UseVisualStyleBackColor = true;
            this.BtnConfirmar.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // BtnRetornar
            // 
            this.BtnRetornar.Location = new System.Drawing.Point(225, 243);
            this.BtnRetornar.Name = "BtnRetornar";
            this.BtnRetornar.Size = new System.Drawing.Size(92, 28);
            this.BtnRetornar.TabIndex = 20;
            this.BtnRetornar.Tag = "Retornar";
            this.BtnRetornar.Text = "&Retornar";
            this.BtnRetornar.UseVisualStyleBackColor = true;
            this.BtnRetornar.Click += new System.EventHandler(this.Click_Botoes);
            // 
            // FrmStatusAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(444, 290);
            this.Controls.Add(this.BtnConfirmar);
            this.Controls.Add(this.BtnRetornar);
            this.Controls.Add(this.LblInfo);
            this.Controls.Add(this.LbxStatus);
            this.Controls.Add(this.BtnAltStatus);
            this.Controls.Add(this.BtnAddStatus);
            this.Controls.Add(this.TxtStatus);
            this.Controls.Add(this.LblDescStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmStatusAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Status Adicionais para Importação de Pedidos";
            this.Load += new System.EventHandler(this.FrmStatusAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
