namespace TrayIntegracao.Apresentacao
{
    partial class FrmLogView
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
            this.LblIdLog = new System.Windows.Forms.Label();
            this.TxtIdLog = new System.Windows.Forms.TextBox();
            this.LblData = new System.Windows.Forms.Label();
            this.MskDataLog = new System.Windows.Forms.MaskedTextBox();
            this.LblTipoOperacao = new System.Windows.Forms.Label();
            this.TxtTipoOperacao = new System.Windows.Forms.TextBox();
            this.TxtTabela = new System.Windows.Forms.TextBox();
            this.LblTabela = new System.Windows.Forms.Label();
            this.TxtObservacoes = new System.Windows.Forms.TextBox();
            this.LblObs = new System.Windows.Forms.Label();
            this.BtnFechar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblIdLog
            // 
            this.LblIdLog.AutoSize = true;
            this.LblIdLog.Location = new System.Drawing.Point(37, 16);
            this.LblIdLog.Name = "LblIdLog";
            this.LblIdLog.Size = new System.Drawing.Size(42, 13);
            this.LblIdLog.TabIndex = 0;
            this.LblIdLog.Text = "Log No";
            // 
            // TxtIdLog
            // 
            this.TxtIdLog.Location = new System.Drawing.Point(85, 12);
            this.TxtIdLog.Name = "TxtIdLog";
            this.TxtIdLog.ReadOnly = true;
            this.TxtIdLog.Size = new System.Drawing.Size(100, 20);
            this.TxtIdLog.TabIndex = 1;
            this.TxtIdLog.TabStop = false;
            this.TxtIdLog.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblData
            // 
            this.LblData.AutoSize = true;
            this.LblData.Location = new System.Drawing.Point(49, 42);
            this.LblData.Name = "LblData";
            this.LblData.Size = new System.Drawing.Size(30, 13);
            this.LblData.TabIndex = 2;
            this.LblData.Text = "Data";
            // 
            // MskDataLog
            // 
            this.MskDataLog.Location = new System.Drawing.Point(85, 38);
            this.MskDataLog.Mask = "00/00/0000 00:00:00";
            this.MskDataLog.Name = "MskDataLog";
            this.MskDataLog.ReadOnly = true;
            this.MskDataLog.Size = new System.Drawing.Size(100, 20);
            this.MskDataLog.TabIndex = 3;
            this.MskDataLog.TabStop = false;
            // 
            // LblTipoOperacao
            // 
            this.LblTipoOperacao.AutoSize = true;
            this.LblTipoOperacao.Location = new System.Drawing.Point(25, 68);
            this.LblTipoOperacao.Name = "LblTipoOperacao";
            this.LblTipoOperacao.Size = new System.Drawing.Size(54, 13);
            this.LblTipoOperacao.TabIndex = 6;
            this.LblTipoOperacao.Text = "Operação";
            // 
            // TxtTipoOperacao
            // 
            this.TxtTipoOperacao.Location = new System.Drawing.Point(85, 64);
            this.TxtTipoOperacao.Name = "TxtTipoOperacao";
            this.TxtTipoOperacao.ReadOnly = true;
            this.TxtTipoOperacao.Size = new System.Drawing.Size(114, 20);
            this.TxtTipoOperacao.TabIndex = 7;
            this.TxtTipoOperacao.TabStop = false;
            // 
            // TxtTabela
            // 
            this.TxtTabela.Location = new System.Drawing.Point(85, 90);
            this.TxtTabela.Name = "TxtTabela";
            this.TxtTabela.ReadOnly = true;
            this.TxtTabela.Size = new System.Drawing.Size(166, 20);
            this.TxtTabela.TabIndex = 9;
            this.TxtTabela.TabStop = false;
            // 
            // LblTabela
            // 
            this.LblTabela.AutoSize = true;
            this.LblTabela.Location = new System.Drawing.Point(39, 94);
            this.LblTabela.Name = "LblTabela";
            this.LblTabela.Size = new System.Drawing.Size(40, 13);
            this.LblTabela.TabIndex = 8;
            this.LblTabela.Text = "Tabela";
            // 
            // TxtObservacoes
            // 
            this.TxtObservacoes.Location = new System.Drawing.Point(85, 116);
            this.TxtObservacoes.Multiline = true;
            this.TxtObservacoes.Name = "TxtObservacoes";
            this.TxtObservacoes.ReadOnly = true;
            this.TxtObservacoes.Size = new System.Drawing.Size(423, 46);
            this.TxtObservacoes.TabIndex = 13;
            this.TxtObservacoes.TabStop = false;
            // 
            // LblObs
            // 
            this.LblObs.AutoSize = true;
            this.LblObs.Location = new System.Drawing.Point(9, 120);
            this.LblObs.Name = "LblObs";
            this.LblObs.Size = new System.Drawing.Size(70, 13);
            this.LblObs.TabIndex = 12;
            this.LblObs.Text = "Observações";
            // 
            // BtnFechar
            // 
            this.BtnFechar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.exit;
            this.BtnFechar.Location = new System.Drawing.Point(206, 168);
            this.BtnFechar.Name = "BtnFechar";
            this.BtnFechar.Size = new System.Drawing.Size(110, 33);
            this.BtnFechar.TabIndex = 14;
            this.BtnFechar.Tag = "Fechar";
            this.BtnFechar.Text = "&Fechar";
            this.BtnFechar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnFechar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnFechar.UseVisualStyleBackColor = true;
            this.BtnFechar.Click += new System.EventHandler(this.BtnFechar_Click);
            // 
            // FrmLogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(523, 207);
            this.Controls.Add(this.BtnFechar);
            this.Controls.Add(this.TxtObservacoes);
            this.Controls.Add(this.LblObs);
            this.Controls.Add(this.TxtTabela);
            this.Controls.Add(this.LblTabela);
            this.Controls.Add(this.TxtTipoOperacao);
            this.Controls.Add(this.LblTipoOperacao);
            this.Controls.Add(this.MskDataLog);
            this.Controls.Add(this.LblData);
            this.Controls.Add(this.TxtIdLog);
            this.Controls.Add(this.LblIdLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Visualização Completa do Log";
            this.Load += new System.EventHandler(this.FrmLogView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LblIdLog;
        private System.Windows.Forms.TextBox TxtIdLog;
        private System.Windows.Forms.Label LblData;
        private System.Windows.Forms.MaskedTextBox MskDataLog;
        private System.Windows.Forms.Label LblTipoOperacao;
        private System.Windows.Forms.TextBox TxtTipoOperacao;
        private System.Windows.Forms.TextBox TxtTabela;
        private System.Windows.Forms.Label LblTabela;
        private System.Windows.Forms.TextBox TxtObservacoes;
        private System.Windows.Forms.Label LblObs;
        private System.Windows.Forms.Button BtnFechar;
    }
}
