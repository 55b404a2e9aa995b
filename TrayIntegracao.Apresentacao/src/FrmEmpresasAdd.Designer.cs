namespace TrayIntegracao.Apresentacao
{
    partial class FrmEmpresasAdd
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
            this.LbxEmpresas = new System.Windows.Forms.ListBox();
            this.LblEmpresa = new System.Windows.Forms.Label();
            this.LblNome = new System.Windows.Forms.Label();
            this.TxtEmpresa = new System.Windows.Forms.TextBox();
            this.TxtNomeEmpresa = new System.Windows.Forms.TextBox();
            this.BtnAddEmp = new System.Windows.Forms.Button();
            this.BtnRetornar = new System.Windows.Forms.Button();
            this.BtnConfirmar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LbxEmpresas
            // 
            this.LbxEmpresas.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbxEmpresas.FormattingEnabled = true;
            this.LbxEmpresas.ItemHeight = 15;
            this.LbxEmpresas.Location = new System.Drawing.Point(12, 12);
            this.LbxEmpresas.Name = "LbxEmpresas";
            this.LbxEmpresas.Size = new System.Drawing.Size(367, 94);
            this.LbxEmpresas.TabIndex = 5;
            this.LbxEmpresas.DoubleClick += new System.EventHandler(this.DoubleClick_Object);
            this.LbxEmpresas.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyUp_Object);
            // 
            // LblEmpresa
            // 
            this.LblEmpresa.AutoSize = true;
            this.LblEmpresa.Location = new System.Drawing.Point(12, 111);
            this.LblEmpresa.Name = "LblEmpresa";
            this.LblEmpresa.Size = new System.Drawing.Size(48, 13);
            this.LblEmpresa.TabIndex = 6;
            this.LblEmpresa.Text = "Empresa";
            // 
            // LblNome
            // 
            this.LblNome.AutoSize = true;
            this.LblNome.Location = new System.Drawing.Point(69, 111);
            this.LblNome.Name = "LblNome";
            this.LblNome.Size = new System.Drawing.Size(94, 13);
            this.LblNome.TabIndex = 7;
            this.LblNome.Text = "Nome da Empresa";
            // 
            // TxtEmpresa
            // 
            this.TxtEmpresa.Location = new System.Drawing.Point(15, 127);
            this.TxtEmpresa.MaxLength = 3;
            this.TxtEmpresa.Name = "TxtEmpresa";
            this.TxtEmpresa.Size = new System.Drawing.Size(45, 20);
            this.TxtEmpresa.TabIndex = 0;
            this.TxtEmpresa.Tag = "Empresa";
            this.TxtEmpresa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtEmpresa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Object);
            // 
            // TxtNomeEmpresa
            // 
            this.TxtNomeEmpresa.Location = new System.Drawing.Point(66, 127);
            this.TxtNomeEmpresa.Name = "TxtNomeEmpresa";
            this.TxtNomeEmpresa.ReadOnly = true;
            this.TxtNomeEmpresa.Size = new System.Drawing.Size(270, 20);
            this.TxtNomeEmpresa.TabIndex = 1;
            this.TxtNomeEmpresa.TabStop = false;
            // 
            // BtnAddEmp
            // 
            this.BtnAddEmp.AutoSize = true;
            this.BtnAddEmp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnAddEmp.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.check2;
            this.BtnAddEmp.Location = new System.Drawing.Point(342, 122);
            this.BtnAddEmp.Name = "BtnAddEmp";
            this.BtnAddEmp.Size = new System.Drawing.Size(30, 30);
            this.BtnAddEmp.TabIndex = 2;
            this.BtnAddEmp.Tag = "AddEmpresa";
            this.BtnAddEmp.UseVisualStyleBackColor = true;
            this.BtnAddEmp.Click += new System.EventHandler(this.Button_Click);
            // 
            // BtnRetornar
            // 
            this.BtnRetornar.Location = new System.Drawing.Point(212, 154);
            this.BtnRetornar.Name = "BtnRetornar";
            this.BtnRetornar.Size = new System.Drawing.Size(99, 29);
            this.BtnRetornar.TabIndex = 4;
            this.BtnRetornar.Tag = "Retornar";
            this.BtnRetornar.Text = "&Retornar";
            this.BtnRetornar.UseVisualStyleBackColor = true;
            this.BtnRetornar.Click += new System.EventHandler(this.Button_Click);
            // 
            // BtnConfirmar
            // 
            this.BtnConfirmar.Location = new System.Drawing.Point(80, 154);
            this.BtnConfirmar.Name = "BtnConfirmar";
            this.BtnConfirmar.Size = new System.Drawing.Size(99, 29);
            this.BtnConfirmar.TabIndex = 3;
            this.BtnConfirmar.Tag = "Confirmar";
            this.BtnConfirmar.Text = "&Confirmar";
            this.BtnConfirmar.UseVisualStyleBackColor = true;
            this.BtnConfirmar.Click += new System.EventHandler(this.Button_Click);
            // 
            // FrmEmpresasAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(391, 195);
            this.Controls.Add(this.BtnConfirmar);
            this.Controls.Add(this.BtnRetornar);
            this.Controls.Add(this.BtnAddEmp);
            this.Controls.Add(this.TxtNomeEmpresa);
            this.Controls.Add(this.TxtEmpresa);
            this.Controls.Add(this.LblNome);
            this.Controls.Add(this.LblEmpresa);
            this.Controls.Add(this.LbxEmpresas);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEmpresasAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Manutenção das Empresas Adicionais do Estoque";
            this.Load += new System.EventHandler(this.FrmEmpresasAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox LbxEmpresas;
        private System.Windows.Forms.Label LblEmpresa;
        private System.Windows.Forms.Label LblNome;
        private System.Windows.Forms.TextBox TxtEmpresa;
        private System.Windows.Forms.TextBox TxtNomeEmpresa;
        private System.Windows.Forms.Button BtnAddEmp;
        private System.Windows.Forms.Button BtnRetornar;
        private System.Windows.Forms.Button BtnConfirmar;
    }
}
