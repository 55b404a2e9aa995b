namespace TrayIntegracao.Apresentacao
{
    partial class FrmDebug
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

        private void InitializeComponent()
        {
            this.ChkProdutos = new System.Windows.Forms.CheckBox();
            this.ChkPedidos = new System.Windows.Forms.CheckBox();
            this.ChkClientes = new System.Windows.Forms.CheckBox();
            this.ChkForcarProdutos = new System.Windows.Forms.CheckBox();
            this.ChkForcarVariacoes = new System.Windows.Forms.CheckBox();
            this.ChkDebug = new System.Windows.Forms.CheckBox();
            this.BtnRetornar = new System.Windows.Forms.Button();
            this.ChkProcessarPedidos = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnPasta = new System.Windows.Forms.Button();
            this.TxtPasta = new System.Windows.Forms.TextBox();
            this.ChkProdutosSelecionados = new System.Windows.Forms.CheckBox();
            this.TxtProdutosSelecionados = new System.Windows.Forms.TextBox();
            this.ChkDesenvolvimento = new System.Windows.Forms.CheckBox();
            this.PanOpcoes = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblOpcoes = new System.Windows.Forms.Label();
            this.PanOpcoes.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChkProdutos
            // 
            this.ChkProdutos.AutoSize = true;
            this.ChkProdutos.Location = new System.Drawing.Point(7, 36);
            this.ChkProdutos.Name = "ChkProdutos";
            this.ChkProdutos.Size = new System.Drawing.Size(106, 17);
            this.ChkProdutos.TabIndex = 1;
            this.ChkProdutos.Tag = "";
            this.ChkProdutos.Text = "integrar &Produtos";
            this.ChkProdutos.UseVisualStyleBackColor = true;
            // 
            // ChkPedidos
            // 
            this.ChkPedidos.AutoSize = true;
            this.ChkPedidos.Location = new System.Drawing.Point(7, 59);
            this.ChkPedidos.Name = "ChkPedidos";
            this.ChkPedidos.Size = new System.Drawing.Size(103, 17);
            this.ChkPedidos.TabIndex = 2;
            this.ChkPedidos.Tag = "";
            this.ChkPedidos.Text = "Integrar Pe&didos";
            this.ChkPedidos.UseVisualStyleBackColor = true;
            // 
            // ChkClientes
            // 
            this.ChkClientes.AutoSize = true;
            this.ChkClientes.Location = new System.Drawing.Point(7, 82);
            this.ChkClientes.Name = "ChkClientes";
            this.ChkClientes.Size = new System.Drawing.Size(102, 17);
            this.ChkClientes.TabIndex = 3;
            this.ChkClientes.Tag = "";
            this.ChkClientes.Text = "Integrar &Clientes";
            this.ChkClientes.UseVisualStyleBackColor = true;
            // 
            // ChkForcarProdutos
            // 
            this.ChkForcarProdutos.AutoSize = true;
            this.ChkForcarProdutos.Location = new System.Drawing.Point(7, 105);
            this.ChkForcarProdutos.Name = "ChkForcarProdutos";
            this.ChkForcarProdutos.Size = new System.Drawing.Size(174, 17);
            this.ChkForcarProdutos.TabIndex = 4;
            this.ChkForcarProdutos.Tag = "";
            this.ChkForcarProdutos.Text = "&Forçar Atualização de Produtos";
            this.ChkForcarProdutos.UseVisualStyleBackColor = true;
            // 
            // ChkForcarVariacoes
            // 
            this.ChkForcarVariacoes.AutoSize = true;
            this.ChkForcarVariacoes.Location = new System.Drawing.Point(7, 128);
            this.ChkForcarVariacoes.Name = "ChkForcarVariacoes";
            this.ChkForcarVariacoes.Size = new System.Drawing.Size(179, 17);
            this.ChkForcarVariacoes.TabIndex = 5;
            this.ChkForcarVariacoes.Tag = "";
            this.ChkForcarVariacoes.Text = "Forçar Atualização de &Variações";
            this.ChkForcarVariacoes.UseVisualStyleBackColor = true;
            // 
            // ChkDebug
            // 
            this.ChkDebug.AutoSize = true;
            this.ChkDebug.Location = new System.Drawing.Point(19, 22);
            this.ChkDebug.Name = "ChkDebug";
            this.ChkDebug.Size = new System.Drawing.Size(118, 17);
            this.ChkDebug.TabIndex = 0;
            this.ChkDebug.Tag = "";
            this.ChkDebug.Text = "&Ativar Modo Debug";
            this.ChkDebug.UseVisualStyleBackColor = true;
            // 
            // BtnRetornar
            // 
            this.BtnRetornar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnRetornar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnRetornar.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.undo;
            this.BtnRetornar.Location = new System.Drawing.Point(247, 246);
            this.BtnRetornar.Name = "BtnRetornar";
            this.BtnRetornar.Size = new System.Drawing.Size(102, 31);
            this.BtnRetornar.TabIndex = 3;
            this.BtnRetornar.Text = "&Retornar";
            this.BtnRetornar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnRetornar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnRetornar.UseVisualStyleBackColor = true;
            // 
            // ChkProcessarPedidos
            // 
            this.ChkProcessarPedidos.AutoSize = true;
            this.ChkProcessarPedidos.Location = new System.Drawing.Point(197, 36);
            this.ChkProcessarPedidos.Name = "ChkProcessarPedidos";
            this.ChkProcessarPedidos.Size = new System.Drawing.Size(218, 17);
            this.ChkProcessarPedidos.TabIndex = 6;
            this.ChkProcessarPedidos.Tag = "";
            this.ChkProcessarPedidos.Text = "Processar Somente Arquivos de Pedidos";
            this.ChkProcessarPedidos.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(194, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Pasta origem dos pedidos a serem processados (*.json)";
            // 
            // BtnPasta
            // 
            this.BtnPasta.AutoSize = true;
            this.BtnPasta.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnPasta.Image = global::TrayIntegracao.Apresentacao.Properties.Resources.folder;
            this.BtnPasta.Location = new System.Drawing.Point(197, 73);
            this.BtnPasta.Name = "BtnPasta";
            this.BtnPasta.Size = new System.Drawing.Size(22, 22);
            this.BtnPasta.TabIndex = 8;
            this.BtnPasta.TabStop = false;
            this.BtnPasta.Tag = "BuscarPasta";
            this.BtnPasta.UseVisualStyleBackColor = true;
            // 
            // TxtPasta
            // 
            this.TxtPasta.Location = new System.Drawing.Point(223, 74);
            this.TxtPasta.Name = "TxtPasta";
            this.TxtPasta.Size = new System.Drawing.Size(317, 20);
            this.TxtPasta.TabIndex = 9;
            this.TxtPasta.Tag = "SearchFolder";
            // 
            // ChkProdutosSelecionados
            // 
            this.ChkProdutosSelecionados.AutoSize = true;
            this.ChkProdutosSelecionados.Location = new System.Drawing.Point(197, 105);
            this.ChkProdutosSelecionados.Name = "ChkProdutosSelecionados";
            this.ChkProdutosSelecionados.Size = new System.Drawing.Size(342, 17);
            this.ChkProdutosSelecionados.TabIndex = 10;
            this.ChkProdutosSelecionados.Tag = "";
            this.ChkProdutosSelecionados.Text = "Processar Somente Produtos Selecionados (separados por vírgula)";
            this.ChkProdutosSelecionados.UseVisualStyleBackColor = true;
            // 
            // TxtProdutosSelecionados
            // 
            this.TxtProdutosSelecionados.Location = new System.Drawing.Point(197, 125);
            this.TxtProdutosSelecionados.Name = "TxtProdutosSelecionados";
            this.TxtProdutosSelecionados.Size = new System.Drawing.Size(342, 20);
            this.TxtProdutosSelecionados.TabIndex = 11;
            this.TxtProdutosSelecionados.Tag = "";
            // 
            // ChkDesenvolvimento
            // 
            this.ChkDesenvolvimento.AutoSize = true;
            this.ChkDesenvolvimento.Location = new System.Drawing.Point(19, 45);
            this.ChkDesenvolvimento.Name = "ChkDesenvolvimento";
            this.ChkDesenvolvimento.Size = new System.Drawing.Size(168, 17);
            this.ChkDesenvolvimento.TabIndex = 1;
            this.ChkDesenvolvimento.Tag = "";
            this.ChkDesenvolvimento.Text = "Ativar Modo Desenvolvimento";
            this.ChkDesenvolvimento.UseVisualStyleBackColor = true;
            // 
            // PanOpcoes
            // 
            this.PanOpcoes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanOpcoes.Controls.Add(this.panel1);
            this.PanOpcoes.Controls.Add(this.ChkPedidos);
            this.PanOpcoes.Controls.Add(this.ChkProdutos);
            this.PanOpcoes.Controls.Add(this.BtnPasta);
            this.PanOpcoes.Controls.Add(this.TxtProdutosSelecionados);
            this.PanOpcoes.Controls.Add(this.ChkForcarVariacoes);
            this.PanOpcoes.Controls.Add(this.ChkProcessarPedidos);
            this.PanOpcoes.Controls.Add(this.ChkClientes);
            this.PanOpcoes.Controls.Add(this.TxtPasta);
            this.PanOpcoes.Controls.Add(this.label1);
            this.PanOpcoes.Controls.Add(this.ChkProdutosSelecionados);
            this.PanOpcoes.Controls.Add(this.ChkForcarProdutos);
            this.PanOpcoes.Location = new System.Drawing.Point(19, 68);
            this.PanOpcoes.Name = "PanOpcoes";
            this.PanOpcoes.Size = new System.Drawing.Size(558, 162);
            this.PanOpcoes.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Silver;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.LblOpcoes);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(556, 26);
            this.panel1.TabIndex = 0;
            // 
            // LblOpcoes
            // 
            this.LblOpcoes.AutoSize = true;
            this.LblOpcoes.Location = new System.Drawing.Point(8, 6);
            this.LblOpcoes.Name = "LblOpcoes";
            this.LblOpcoes.Size = new System.Drawing.Size(125, 13);
            this.LblOpcoes.TabIndex = 0;
            this.LblOpcoes.Text = "Opções de Configuração";
            // 
            // FrmDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(597, 291);
            this.Controls.Add(this.PanOpcoes);
            this.Controls.Add(this.ChkDesenvolvimento);
            this.Controls.Add(this.BtnRetornar);
            this.Controls.Add(this.ChkDebug);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDebug";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parâmetros Debug - FrmDebug";
            this.PanOpcoes.ResumeLayout(false);
            this.PanOpcoes.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox ChkProdutos;
        private System.Windows.Forms.CheckBox ChkPedidos;
        private System.Windows.Forms.CheckBox ChkClientes;
        private System.Windows.Forms.CheckBox ChkForcarProdutos;
        private System.Windows.Forms.CheckBox ChkForcarVariacoes;
        private System.Windows.Forms.CheckBox ChkDebug;
        private System.Windows.Forms.Button BtnRetornar;
        private System.Windows.Forms.CheckBox ChkProcessarPedidos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnPasta;
        private System.Windows.Forms.TextBox TxtPasta;
        private System.Windows.Forms.CheckBox ChkProdutosSelecionados;
        private System.Windows.Forms.TextBox TxtProdutosSelecionados;
        private System.Windows.Forms.CheckBox ChkDesenvolvimento;
        private System.Windows.Forms.Panel PanOpcoes;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblOpcoes;
    }
}
