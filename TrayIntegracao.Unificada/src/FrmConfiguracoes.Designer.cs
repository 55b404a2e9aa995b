namespace TrayIntegracao.Unificada
{
    partial class FrmConfiguracoes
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
            this.components = new System.ComponentModel.Container();
            this.PanTituloIxvinia = new System.Windows.Forms.Panel();
            this.LblInfoIxvinia2003 = new System.Windows.Forms.Label();
            this.PanIxvinia = new System.Windows.Forms.Panel();
            this.LblMin = new System.Windows.Forms.Label();
            this.TxtIntervalo = new System.Windows.Forms.TextBox();
            this.LblIntervalo = new System.Windows.Forms.Label();
            this.TxtPosicao = new System.Windows.Forms.TextBox();
            this.LblPosicao = new System.Windows.Forms.Label();
            this.TxtEmpresa = new System.Windows.Forms.TextBox();
            this.LblEmpresa = new System.Windows.Forms.Label();
            this.PanLojaVirtual = new System.Windows.Forms.Panel();
            this.ChkIniciarAutomaticamente = new System.Windows.Forms.CheckBox();
            this.TxtEmail = new System.Windows.Forms.TextBox();
            this.LblEmail = new System.Windows.Forms.Label();
            this.TxtCodeAuth = new System.Windows.Forms.TextBox();
            this.TxtUrlApi = new System.Windows.Forms.TextBox();
            this.TxtIdLoja = new System.Windows.Forms.TextBox();
            this.LblCodAuth = new System.Windows.Forms.Label();
            this.LblUrlApi = new System.Windows.Forms.Label();
            this.LblIdLoja = new System.Windows.Forms.Label();
            this.PanTituloLojaVirtual = new System.Windows.Forms.Panel();
            this.LblTitLoja = new System.Windows.Forms.Label();
            this.PanProdutos = new System.Windows.Forms.Panel();
            this.TxtFatorMultiplicador = new System.Windows.Forms.TextBox();
            this.LblFatorMult = new System.Windows.Forms.Label();
            this.CbxTipoGarantia = new System.Windows.Forms.ComboBox();
            this.LblTipoGarantia = new System.Windows.Forms.Label();
            this.ChkSomentePrincipal = new System.Windows.Forms.CheckBox();
            this.ChkSomarEstoques = new System.Windows.Forms.CheckBox();
            this.ChkForcarVariacoes = new System.Windows.Forms.CheckBox();
            this.ChkForcarProdutos = new System.Windows.Forms.CheckBox();
            this.TxtUrlImagens = new System.Windows.Forms.TextBox();
            this.ChkImagem = new System.Windows.Forms.CheckBox();
            this.TxtCatPromocao = new System.Windows.Forms.TextBox();
            this.LblCatPromocao = new System.Windows.Forms.Label();
            this.MskValFim = new System.Windows.Forms.MaskedTextBox();
            this.MskValIni = new System.Windows.Forms.MaskedTextBox();
            this.LblValidade = new System.Windows.Forms.Label();
            this.TxtLista = new System.Windows.Forms.TextBox();
            this.CbxCusto = new System.Windows.Forms.ComboBox();
            this.ChkIgnorarCodListaPromocao = new System.Windows.Forms.CheckBox();
            this.ChkPromocao = new System.Windows.Forms.CheckBox();
            this.ChkAtualizarCusto = new System.Windows.Forms.CheckBox();
            this.CbxPreco = new System.Windows.Forms.ComboBox();
            this.ChkAtualizarPrecos = new System.Windows.Forms.CheckBox();
            this.ChkAtualizarEstoque = new System.Windows.Forms.CheckBox();
            this.PanTituloProdutos = new System.Windows.Forms.Panel();
            this.ChkExpProdutos = new System.Windows.Forms.CheckBox();
            this.PanPedidos = new System.Windows.Forms.Panel();
            this.CbxTipoPedido = new System.Windows.Forms.ComboBox();
            this.LblTipoPedido = new System.Windows.Forms.Label();
            this.ChkExpandirItensComposto = new System.Windows.Forms.CheckBox();
            this.TxtCodOperacao = new System.Windows.Forms.TextBox();
            this.LblCodOperacaoFiscal = new System.Windows.Forms.Label();
            this.TxtCodStatusPedIxvinia = new System.Windows.Forms.TextBox();
            this.LblCodStatusPedIxvinia = new System.Windows.Forms.Label();
            this.BtnConfigAdd = new System.Windows.Forms.Button();
            this.TxtCodStatusPedImp = new System.Windows.Forms.TextBox();
            this.LblCodStatusPedTray = new System.Windows.Forms.Label();
            this.MskDtPedFim = new System.Windows.Forms.MaskedTextBox();
            this.MskDtPedIni = new System.Windows.Forms.MaskedTextBox();
            this.LblDtPedIni = new System.Windows.Forms.Label();
            this.BtnStatusExtras = new System.Windows.Forms.Button();
            this.TxtStatusPed = new System.Windows.Forms.TextBox();
            this.LblStatusTray = new System.Windows.Forms.Label();
            this.PanTituloPedidos = new System.Windows.Forms.Panel();
            this.ChkPedidos = new System.Windows.Forms.CheckBox();
            this.PanClientes = new System.Windows.Forms.Panel();
            this.BtnConfigAddCli = new System.Windows.Forms.Button();
            this.TxtCliStatusPed = new System.Windows.Forms.TextBox();
            this.LblCliStatusPed = new System.Windows.Forms.Label();
            this.LblDataFim = new System.Windows.Forms.Label();
            this.MskDtCliFim = new System.Windows.Forms.MaskedTextBox();
            this.MskDtCliIni = new System.Windows.Forms.MaskedTextBox();
            this.LblDataIni = new System.Windows.Forms.Label();
            this.PanTituloClientes = new System.Windows.Forms.Panel();
            this.ChkClientes = new System.Windows.Forms.CheckBox();
            this.ProviderError = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.TxtListaPreferencial = new System.Windows.Forms.TextBox();
            this.BtnFechar = new System.Windows.Forms.Button();
            this.BtnSalvar = new System.Windows.Forms.Button();
            this.BtnAddEmpEstoque = new System.Windows.Forms.Button();
            this.BtnOpcExtras = new System.Windows.Forms.Button();
            this.PanTituloIxvinia.SuspendLayout();
            this.PanIxvinia.SuspendLayout();
            this.PanLojaVirtual.SuspendLayout();
            this.PanTituloLojaVirtual.SuspendLayout();
            this.PanProdutos.SuspendLayout();
            this.PanTituloProdutos.SuspendLayout();
            this.PanPedidos.SuspendLayout();
            this.PanTituloPedidos.SuspendLayout();
            this.PanClientes.SuspendLayout();
            this.PanTituloClientes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProviderError)).BeginInit();
            this.SuspendLayout();
            // 
            // PanTituloIxvinia
            // 
            this.PanTituloIxvinia.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PanTituloIxvinia.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTituloIxvinia.Controls.Add(this.LblInfoIxvinia2003);
            this.PanTituloIxvinia.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTituloIxvinia.Location = new System.Drawing.Point(0, 0);
            this.PanTituloIxvinia.Margin = new System.Windows.Forms.Padding(2);
            this.PanTituloIxvinia.Name = "PanTituloIxvinia";
            this.PanTituloIxvinia.Size = new System.Drawing.Size(358, 24);
            this.PanTituloIxvinia.TabIndex = 0;
            // 
            // LblInfoIxvinia2003
            // 
            this.LblInfoIxvinia2003.AutoSize = true;
            this.LblInfoIxvinia2003.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblInfoIxvinia2003.Location = new System.Drawing.Point(2, 4);
            this.LblInfoIxvinia2003.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblInfoIxvinia2003.Name = "LblInfoIxvinia2003";
            this.LblInfoIxvinia2003.Size = new System.Drawing.Size(141, 13);
            this.LblInfoIxvinia2003.TabIndex = 0;
            this.LblInfoIxvinia2003.Text = "Informações IXVINIA2003";
            // 
            // PanIxvinia
            // 
            this.PanIxvinia.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanIxvinia.Controls.Add(this.LblMin);
            this.PanIxvinia.Controls.Add(this.TxtIntervalo);
            this.PanIxvinia.Controls.Add(this.LblIntervalo);
            this.PanIxvinia.Controls.Add(this.TxtPosicao);
            this.PanIxvinia.Controls.Add(this.LblPosicao);
            this.PanIxvinia.Controls.Add(this.TxtEmpresa);
            this.PanIxvinia.Controls.Add(this.LblEmpresa);
            this.PanIxvinia.Controls.Add(this.PanTituloIxvinia);
            this.PanIxvinia.Location = new System.Drawing.Point(9, 10);
            this.PanIxvinia.Margin = new System.Windows.Forms.Padding(2);
            this.PanIxvinia.Name = "PanIxvinia";
            this.PanIxvinia.Size = new System.Drawing.Size(362, 97);
            this.PanIxvinia.TabIndex = 0;
            // 
            // LblMin
            // 
            this.LblMin.AutoSize = true;
            this.LblMin.Location = new System.Drawing.Point(310, 69);
            this.LblMin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblMin.Name = "LblMin";
            this.LblMin.Size = new System.Drawing.Size(24, 13);
            this.LblMin.TabIndex = 7;
            this.LblMin.Text = "Min";
            // 
            // TxtIntervalo
            // 
            this.TxtIntervalo.Location = new System.Drawing.Point(263, 66);
            this.TxtIntervalo.Margin = new System.Windows.Forms.Padding(2);
            this.TxtIntervalo.Name = "TxtIntervalo";
            this.TxtIntervalo.Size = new System.Drawing.Size(44, 20);
            this.TxtIntervalo.TabIndex = 6;
            this.TxtIntervalo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblIntervalo
            // 
            this.LblIntervalo.AutoSize = true;
            this.LblIntervalo.Location = new System.Drawing.Point(213, 69);
            this.LblIntervalo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblIntervalo.Name = "LblIntervalo";
            this.LblIntervalo.Size = new System.Drawing.Size(48, 13);
            this.LblIntervalo.TabIndex = 5;
            this.LblIntervalo.Text = "Intervalo";
            // 
            // TxtPosicao
            // 
            this.TxtPosicao.Location = new System.Drawing.Point(55, 66);
            this.TxtPosicao.Margin = new System.Windows.Forms.Padding(2);
            this.TxtPosicao.Name = "TxtPosicao";
            this.TxtPosicao.Size = new System.Drawing.Size(46, 20);
            this.TxtPosicao.TabIndex = 4;
            this.TxtPosicao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblPosicao
            // 
            this.LblPosicao.AutoSize = true;
            this.LblPosicao.Location = new System.Drawing.Point(9, 70);
            this.LblPosicao.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblPosicao.Name = "LblPosicao";
            this.LblPosicao.Size = new System.Drawing.Size(45, 13);
            this.LblPosicao.TabIndex = 3;
            this.LblPosicao.Text = "Posição";
            // 
            // TxtEmpresa
            // 
            this.TxtEmpresa.Location = new System.Drawing.Point(8, 42);
            this.TxtEmpresa.Margin = new System.Windows.Forms.Padding(2);
            this.TxtEmpresa.Name = "TxtEmpresa";
            this.TxtEmpresa.ReadOnly = true;
            this.TxtEmpresa.Size = new System.Drawing.Size(329, 20);
            this.TxtEmpresa.TabIndex = 2;
            this.TxtEmpresa.TabStop = false;
            // 
            // LblEmpresa
            // 
            this.LblEmpresa.AutoSize = true;
            this.LblEmpresa.Location = new System.Drawing.Point(8, 27);
            this.LblEmpresa.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblEmpresa.Name = "LblEmpresa";
            this.LblEmpresa.Size = new System.Drawing.Size(48, 13);
            this.LblEmpresa.TabIndex = 1;
            this.LblEmpresa.Text = "Empresa";
            // 
            // PanLojaVirtual
            // 
            this.PanLojaVirtual.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanLojaVirtual.Controls.Add(this.ChkIniciarAutomaticamente);
            this.PanLojaVirtual.Controls.Add(this.TxtEmail);
            this.PanLojaVirtual.Controls.Add(this.LblEmail);
            this.PanLojaVirtual.Controls.Add(this.TxtCodeAuth);
            this.PanLojaVirtual.Controls.Add(this.TxtUrlApi);
            this.PanLojaVirtual.Controls.Add(this.TxtIdLoja);
            this.PanLojaVirtual.Controls.Add(this.LblCodAuth);
            this.PanLojaVirtual.Controls.Add(this.LblUrlApi);
            this.PanLojaVirtual.Controls.Add(this.LblIdLoja);
            this.PanLojaVirtual.Controls.Add(this.PanTituloLojaVirtual);
            this.PanLojaVirtual.Location = new System.Drawing.Point(374, 10);
            this.PanLojaVirtual.Margin = new System.Windows.Forms.Padding(2);
            this.PanLojaVirtual.Name = "PanLojaVirtual";
            this.PanLojaVirtual.Size = new System.Drawing.Size(392, 148);
            this.PanLojaVirtual.TabIndex = 1;
            // 
            // ChkIniciarAutomaticamente
            // 
            this.ChkIniciarAutomaticamente.AutoSize = true;
            this.ChkIniciarAutomaticamente.Location = new System.Drawing.Point(61, 122);
            this.ChkIniciarAutomaticamente.Margin = new System.Windows.Forms.Padding(2);
            this.ChkIniciarAutomaticamente.Name = "ChkIniciarAutomaticamente";
            this.ChkIniciarAutomaticamente.Size = new System.Drawing.Size(139, 17);
            this.ChkIniciarAutomaticamente.TabIndex = 9;
            this.ChkIniciarAutomaticamente.Text = "Iniciar Automaticamente";
            this.ChkIniciarAutomaticamente.UseVisualStyleBackColor = true;
            // 
            // TxtEmail
            // 
            this.TxtEmail.Location = new System.Drawing.Point(61, 95);
            this.TxtEmail.Margin = new System.Windows.Forms.Padding(2);
            this.TxtEmail.Name = "TxtEmail";
            this.TxtEmail.Size = new System.Drawing.Size(300, 20);
            this.TxtEmail.TabIndex = 8;
            // 
            // LblEmail
            // 
            this.LblEmail.AutoSize = true;
            this.LblEmail.Location = new System.Drawing.Point(24, 98);
            this.LblEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblEmail.Name = "LblEmail";
            this.LblEmail.Size = new System.Drawing.Size(35, 13);
            this.LblEmail.TabIndex = 7;
            this.LblEmail.Text = "e-Mail";
            // 
            // TxtCodeAuth
            // 
            this.TxtCodeAuth.Location = new System.Drawing.Point(61, 72);
            this.TxtCodeAuth.Margin = new System.Windows.Forms.Padding(2);
            this.TxtCodeAuth.Name = "TxtCodeAuth";
            this.TxtCodeAuth.Size = new System.Drawing.Size(300, 20);
            this.TxtCodeAuth.TabIndex = 6;
            // 
            // TxtUrlApi
            // 
            this.TxtUrlApi.Location = new System.Drawing.Point(61, 50);
            this.TxtUrlApi.Margin = new System.Windows.Forms.Padding(2);
            this.TxtUrlApi.Name = "TxtUrlApi";
            this.TxtUrlApi.Size = new System.Drawing.Size(300, 20);
            this.TxtUrlApi.TabIndex = 4;
            // 
            // TxtIdLoja
            // 
            this.TxtIdLoja.Location = new System.Drawing.Point(61, 29);
            this.TxtIdLoja.Margin = new System.Windows.Forms.Padding(2);
            this.TxtIdLoja.Name = "TxtIdLoja";
            this.TxtIdLoja.Size = new System.Drawing.Size(76, 20);
            this.TxtIdLoja.TabIndex = 2;
            this.TxtIdLoja.Tag = "IdLoja";
            this.TxtIdLoja.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblCodAuth
            // 
            this.LblCodAuth.AutoSize = true;
            this.LblCodAuth.Location = new System.Drawing.Point(3, 76);
            this.LblCodAuth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblCodAuth.Name = "LblCodAuth";
            this.LblCodAuth.Size = new System.Drawing.Size(57, 13);
            this.LblCodAuth.TabIndex = 5;
            this.LblCodAuth.Text = "Code Auth";
            // 
            // LblUrlApi
            // 
            this.LblUrlApi.AutoSize = true;
            this.LblUrlApi.Location = new System.Drawing.Point(21, 54);
            this.LblUrlApi.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblUrlApi.Name = "LblUrlApi";
            this.LblUrlApi.Size = new System.Drawing.Size(38, 13);
            this.LblUrlApi.TabIndex = 3;
            this.LblUrlApi.Text = "Url Api";
            // 
            // LblIdLoja
            // 
            this.LblIdLoja.AutoSize = true;
            this.LblIdLoja.Location = new System.Drawing.Point(21, 32);
            this.LblIdLoja.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblIdLoja.Name = "LblIdLoja";
            this.LblIdLoja.Size = new System.Drawing.Size(39, 13);
            this.LblIdLoja.TabIndex = 1;
            this.LblIdLoja.Text = "Id Loja";
            // 
            // PanTituloLojaVirtual
            // 
            this.PanTituloLojaVirtual.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PanTituloLojaVirtual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTituloLojaVirtual.Controls.Add(this.LblTitLoja);
            this.PanTituloLojaVirtual.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTituloLojaVirtual.Location = new System.Drawing.Point(0, 0);
            this.PanTituloLojaVirtual.Margin = new System.Windows.Forms.Padding(2);
            this.PanTituloLojaVirtual.Name = "PanTituloLojaVirtual";
            this.PanTituloLojaVirtual.Size = new System.Drawing.Size(388, 24);
            this.PanTituloLojaVirtual.TabIndex = 0;
            // 
            // LblTitLoja
            // 
            this.LblTitLoja.AutoSize = true;
            this.LblTitLoja.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitLoja.Location = new System.Drawing.Point(2, 4);
            this.LblTitLoja.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblTitLoja.Name = "LblTitLoja";
            this.LblTitLoja.Size = new System.Drawing.Size(124, 13);
            this.LblTitLoja.TabIndex = 0;
            this.LblTitLoja.Text = "Conexão Loja Virtual";
            // 
            // PanProdutos
            // 
            this.PanProdutos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanProdutos.Controls.Add(this.BtnAddEmpEstoque);
            this.PanProdutos.Controls.Add(this.TxtListaPreferencial);
            this.PanProdutos.Controls.Add(this.label1);
            this.PanProdutos.Controls.Add(this.TxtFatorMultiplicador);
            this.PanProdutos.Controls.Add(this.LblFatorMult);
            this.PanProdutos.Controls.Add(this.BtnOpcExtras);
            this.PanProdutos.Controls.Add(this.CbxTipoGarantia);
            this.PanProdutos.Controls.Add(this.LblTipoGarantia);
            this.PanProdutos.Controls.Add(this.ChkSomentePrincipal);
            this.PanProdutos.Controls.Add(this.ChkSomarEstoques);
            this.PanProdutos.Controls.Add(this.ChkForcarVariacoes);
            this.PanProdutos.Controls.Add(this.ChkForcarProdutos);
            this.PanProdutos.Controls.Add(this.TxtUrlImagens);
            this.PanProdutos.Controls.Add(this.ChkImagem);
            this.PanProdutos.Controls.Add(this.TxtCatPromocao);
            this.PanProdutos.Controls.Add(this.LblCatPromocao);
            this.PanProdutos.Controls.Add(this.MskValFim);
            this.PanProdutos.Controls.Add(this.MskValIni);
            this.PanProdutos.Controls.Add(this.LblValidade);
            this.PanProdutos.Controls.Add(this.TxtLista);
            this.PanProdutos.Controls.Add(this.CbxCusto);
            this.PanProdutos.Controls.Add(this.ChkIgnorarCodListaPromocao);
            this.PanProdutos.Controls.Add(this.ChkPromocao);
            this.PanProdutos.Controls.Add(this.ChkAtualizarCusto);
            this.PanProdutos.Controls.Add(this.CbxPreco);
            this.PanProdutos.Controls.Add(this.ChkAtualizarPrecos);
            this.PanProdutos.Controls.Add(this.ChkAtualizarEstoque);
            this.PanProdutos.Controls.Add(this.PanTituloProdutos);
            this.PanProdutos.Location = new System.Drawing.Point(9, 110);
            this.PanProdutos.Margin = new System.Windows.Forms.Padding(2);
            this.PanProdutos.Name = "PanProdutos";
            this.PanProdutos.Size = new System.Drawing.Size(362, 297);
            this.PanProdutos.TabIndex = 2;
            // 
            // TxtFatorMultiplicador
            // 
            this.TxtFatorMultiplicador.Location = new System.Drawing.Point(284, 98);
            this.TxtFatorMultiplicador.Margin = new System.Windows.Forms.Padding(2);
            this.TxtFatorMultiplicador.Name = "TxtFatorMultiplicador";
            this.TxtFatorMultiplicador.Size = new System.Drawing.Size(53, 20);
            this.TxtFatorMultiplicador.TabIndex = 12;
            this.TxtFatorMultiplicador.Tag = "IdSubCat";
            this.TxtFatorMultiplicador.Text = "0";
            this.TxtFatorMultiplicador.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblFatorMult
            // 
            this.LblFatorMult.AutoSize = true;
            this.LblFatorMult.Location = new System.Drawing.Point(215, 101);
            this.LblFatorMult.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblFatorMult.Name = "LblFatorMult";
            this.LblFatorMult.Size = new System.Drawing.Size(66, 13);
            this.LblFatorMult.TabIndex = 11;
            this.LblFatorMult.Text = "Multiplicador";
            // 
            // CbxTipoGarantia
            // 
            this.CbxTipoGarantia.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxTipoGarantia.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxTipoGarantia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxTipoGarantia.FormattingEnabled = true;
            this.CbxTipoGarantia.Items.AddRange(new object[] {
            "Dias",
            "Meses"});
            this.CbxTipoGarantia.Location = new System.Drawing.Point(284, 29);
            this.CbxTipoGarantia.Margin = new System.Windows.Forms.Padding(2);
            this.CbxTipoGarantia.Name = "CbxTipoGarantia";
            this.CbxTipoGarantia.Size = new System.Drawing.Size(53, 21);
            this.CbxTipoGarantia.TabIndex = 3;
            this.CbxTipoGarantia.TabStop = false;
            this.CbxTipoGarantia.Tag = "TiposProduto";
            // 
            // LblTipoGarantia
            // 
            this.LblTipoGarantia.AutoSize = true;
            this.LblTipoGarantia.Location = new System.Drawing.Point(218, 33);
            this.LblTipoGarantia.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblTipoGarantia.Name = "LblTipoGarantia";
            this.LblTipoGarantia.Size = new System.Drawing.Size(64, 13);
            this.LblTipoGarantia.TabIndex = 2;
            this.LblTipoGarantia.Text = "Garantia em";
            // 
            // ChkSomentePrincipal
            // 
            this.ChkSomentePrincipal.AutoSize = true;
            this.ChkSomentePrincipal.Location = new System.Drawing.Point(7, 32);
            this.ChkSomentePrincipal.Margin = new System.Windows.Forms.Padding(2);
            this.ChkSomentePrincipal.Name = "ChkSomentePrincipal";
            this.ChkSomentePrincipal.Size = new System.Drawing.Size(151, 17);
            this.ChkSomentePrincipal.TabIndex = 1;
            this.ChkSomentePrincipal.Tag = "SomentePrincipal";
            this.ChkSomentePrincipal.Text = "Somente Produto Principal";
            this.ChkSomentePrincipal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ChkSomentePrincipal.UseVisualStyleBackColor = true;
            // 
            // ChkSomarEstoques
            // 
            this.ChkSomarEstoques.AutoSize = true;
            this.ChkSomarEstoques.Location = new System.Drawing.Point(212, 54);
            this.ChkSomarEstoques.Margin = new System.Windows.Forms.Padding(2);
            this.ChkSomarEstoques.Name = "ChkSomarEstoques";
            this.ChkSomarEstoques.Size = new System.Drawing.Size(103, 17);
            this.ChkSomarEstoques.TabIndex = 5;
            this.ChkSomarEstoques.Tag = "SomarEstoques";
            this.ChkSomarEstoques.Text = "&Somar Estoques";
            this.ChkSomarEstoques.UseVisualStyleBackColor = true;
            // 
            // ChkForcarVariacoes
            // 
            this.ChkForcarVariacoes.AutoSize = true;
            this.ChkForcarVariacoes.Location = new System.Drawing.Point(7, 268);
            this.ChkForcarVariacoes.Margin = new System.Windows.Forms.Padding(2);
            this.ChkForcarVariacoes.Name = "ChkForcarVariacoes";
            this.ChkForcarVariacoes.Size = new System.Drawing.Size(164, 17);
            this.ChkForcarVariacoes.TabIndex = 26;
            this.ChkForcarVariacoes.Tag = "Variacoes";
            this.ChkForcarVariacoes.Text = "Forçar Atualização &Variações";
            this.ChkForcarVariacoes.UseVisualStyleBackColor = true;
            // 
            // ChkForcarProdutos
            // 
            this.ChkForcarProdutos.AutoSize = true;
            this.ChkForcarProdutos.Location = new System.Drawing.Point(7, 246);
            this.ChkForcarProdutos.Margin = new System.Windows.Forms.Padding(2);
            this.ChkForcarProdutos.Name = "ChkForcarProdutos";
            this.ChkForcarProdutos.Size = new System.Drawing.Size(159, 17);
            this.ChkForcarProdutos.TabIndex = 25;
            this.ChkForcarProdutos.Tag = "Todos";
            this.ChkForcarProdutos.Text = "&Forçar Atualização Produtos";
            this.ChkForcarProdutos.UseVisualStyleBackColor = true;
            // 
            // TxtUrlImagens
            // 
            this.TxtUrlImagens.Location = new System.Drawing.Point(7, 224);
            this.TxtUrlImagens.Margin = new System.Windows.Forms.Padding(2);
            this.TxtUrlImagens.Name = "TxtUrlImagens";
            this.TxtUrlImagens.Size = new System.Drawing.Size(330, 20);
            this.TxtUrlImagens.TabIndex = 24;
            // 
            // ChkImagem
            // 
            this.ChkImagem.AutoSize = true;
            this.ChkImagem.Location = new System.Drawing.Point(7, 204);
            this.ChkImagem.Margin = new System.Windows.Forms.Padding(2);
            this.ChkImagem.Name = "ChkImagem";
            this.ChkImagem.Size = new System.Drawing.Size(154, 17);
            this.ChkImagem.TabIndex = 23;
            this.ChkImagem.Tag = "Imagens";
            this.ChkImagem.Text = "Enviar Imagens do Produto";
            this.ChkImagem.UseVisualStyleBackColor = true;
            // 
            // TxtCatPromocao
            // 
            this.TxtCatPromocao.Location = new System.Drawing.Point(307, 170);
            this.TxtCatPromocao.Margin = new System.Windows.Forms.Padding(2);
            this.TxtCatPromocao.Name = "TxtCatPromocao";
            this.TxtCatPromocao.Size = new System.Drawing.Size(30, 20);
            this.TxtCatPromocao.TabIndex = 22;
            this.TxtCatPromocao.Tag = "IdCatPromocao";
            this.TxtCatPromocao.Text = "0";
            this.TxtCatPromocao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblCatPromocao
            // 
            this.LblCatPromocao.AutoSize = true;
            this.LblCatPromocao.Location = new System.Drawing.Point(253, 174);
            this.LblCatPromocao.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblCatPromocao.Name = "LblCatPromocao";
            this.LblCatPromocao.Size = new System.Drawing.Size(52, 13);
            this.LblCatPromocao.TabIndex = 21;
            this.LblCatPromocao.Text = "Categoria";
            // 
            // MskValFim
            // 
            this.MskValFim.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskValFim.Location = new System.Drawing.Point(184, 170);
            this.MskValFim.Margin = new System.Windows.Forms.Padding(2);
            this.MskValFim.Mask = "00/00/0000";
            this.MskValFim.Name = "MskValFim";
            this.MskValFim.Size = new System.Drawing.Size(68, 20);
            this.MskValFim.TabIndex = 20;
            this.MskValFim.Tag = "ValFim";
            this.MskValFim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskValFim.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // MskValIni
            // 
            this.MskValIni.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskValIni.Location = new System.Drawing.Point(110, 170);
            this.MskValIni.Margin = new System.Windows.Forms.Padding(2);
            this.MskValIni.Mask = "00/00/0000";
            this.MskValIni.Name = "MskValIni";
            this.MskValIni.Size = new System.Drawing.Size(68, 20);
            this.MskValIni.TabIndex = 19;
            this.MskValIni.Tag = "ValIni";
            this.MskValIni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskValIni.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // LblValidade
            // 
            this.LblValidade.AutoSize = true;
            this.LblValidade.Location = new System.Drawing.Point(8, 174);
            this.LblValidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblValidade.Name = "LblValidade";
            this.LblValidade.Size = new System.Drawing.Size(99, 13);
            this.LblValidade.TabIndex = 18;
            this.LblValidade.Text = "Validade Promoção";
            // 
            // TxtLista
            // 
            this.TxtLista.Location = new System.Drawing.Point(152, 146);
            this.TxtLista.Margin = new System.Windows.Forms.Padding(2);
            this.TxtLista.Name = "TxtLista";
            this.TxtLista.Size = new System.Drawing.Size(42, 20);
            this.TxtLista.TabIndex = 16;
            this.TxtLista.Tag = "CodLista";
            this.TxtLista.Text = "0";
            this.TxtLista.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CbxCusto
            // 
            this.CbxCusto.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxCusto.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxCusto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxCusto.FormattingEnabled = true;
            this.CbxCusto.Items.AddRange(new object[] {
            "Custo Atual",
            "Custo Médio",
            "Últ. Compra"});
            this.CbxCusto.Location = new System.Drawing.Point(110, 122);
            this.CbxCusto.Margin = new System.Windows.Forms.Padding(2);
            this.CbxCusto.Name = "CbxCusto";
            this.CbxCusto.Size = new System.Drawing.Size(84, 21);
            this.CbxCusto.TabIndex = 14;
            this.CbxCusto.Tag = "Custo";
            // 
            // ChkIgnorarCodListaPromocao
            // 
            this.ChkIgnorarCodListaPromocao.AutoSize = true;
            this.ChkIgnorarCodListaPromocao.Location = new System.Drawing.Point(202, 148);
            this.ChkIgnorarCodListaPromocao.Margin = new System.Windows.Forms.Padding(2);
            this.ChkIgnorarCodListaPromocao.Name = "ChkIgnorarCodListaPromocao";
            this.ChkIgnorarCodListaPromocao.Size = new System.Drawing.Size(135, 17);
            this.ChkIgnorarCodListaPromocao.TabIndex = 17;
            this.ChkIgnorarCodListaPromocao.Tag = "IgnorarLista";
            this.ChkIgnorarCodListaPromocao.Text = "Ignorar Código da Lista";
            this.ChkIgnorarCodListaPromocao.UseVisualStyleBackColor = true;
            // 
            // ChkPromocao
            // 
            this.ChkPromocao.AutoSize = true;
            this.ChkPromocao.Location = new System.Drawing.Point(7, 148);
            this.ChkPromocao.Margin = new System.Windows.Forms.Padding(2);
            this.ChkPromocao.Name = "ChkPromocao";
            this.ChkPromocao.Size = new System.Drawing.Size(99, 17);
            this.ChkPromocao.TabIndex = 15;
            this.ChkPromocao.Tag = "Promocao";
            this.ChkPromocao.Text = "&Lista Promoção";
            this.ChkPromocao.UseVisualStyleBackColor = true;
            // 
            // ChkAtualizarCusto
            // 
            this.ChkAtualizarCusto.AutoSize = true;
            this.ChkAtualizarCusto.Location = new System.Drawing.Point(7, 123);
            this.ChkAtualizarCusto.Margin = new System.Windows.Forms.Padding(2);
            this.ChkAtualizarCusto.Name = "ChkAtualizarCusto";
            this.ChkAtualizarCusto.Size = new System.Drawing.Size(96, 17);
            this.ChkAtualizarCusto.TabIndex = 13;
            this.ChkAtualizarCusto.Tag = "AtualizarCusto";
            this.ChkAtualizarCusto.Text = "Atualizar Custo";
            this.ChkAtualizarCusto.UseVisualStyleBackColor = true;
            // 
            // CbxPreco
            // 
            this.CbxPreco.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxPreco.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxPreco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxPreco.FormattingEnabled = true;
            this.CbxPreco.Items.AddRange(new object[] {
            "Nenhum",
            "Preço 1",
            "Preço 2",
            "Preço 3",
            "Preço 4",
            "Preço 5"});
            this.CbxPreco.Location = new System.Drawing.Point(110, 73);
            this.CbxPreco.Margin = new System.Windows.Forms.Padding(2);
            this.CbxPreco.Name = "CbxPreco";
            this.CbxPreco.Size = new System.Drawing.Size(84, 21);
            this.CbxPreco.TabIndex = 8;
            this.CbxPreco.Tag = "Preco";
            // 
            // ChkAtualizarPrecos
            // 
            this.ChkAtualizarPrecos.AutoSize = true;
            this.ChkAtualizarPrecos.Location = new System.Drawing.Point(7, 76);
            this.ChkAtualizarPrecos.Margin = new System.Windows.Forms.Padding(2);
            this.ChkAtualizarPrecos.Name = "ChkAtualizarPrecos";
            this.ChkAtualizarPrecos.Size = new System.Drawing.Size(102, 17);
            this.ChkAtualizarPrecos.TabIndex = 7;
            this.ChkAtualizarPrecos.Tag = "AtualizarPrecos";
            this.ChkAtualizarPrecos.Text = "Atuali&zar Preços";
            this.ChkAtualizarPrecos.UseVisualStyleBackColor = true;
            // 
            // ChkAtualizarEstoque
            // 
            this.ChkAtualizarEstoque.AutoSize = true;
            this.ChkAtualizarEstoque.Location = new System.Drawing.Point(7, 54);
            this.ChkAtualizarEstoque.Margin = new System.Windows.Forms.Padding(2);
            this.ChkAtualizarEstoque.Name = "ChkAtualizarEstoque";
            this.ChkAtualizarEstoque.Size = new System.Drawing.Size(108, 17);
            this.ChkAtualizarEstoque.TabIndex = 4;
            this.ChkAtualizarEstoque.Tag = "AtualizarEstoque";
            this.ChkAtualizarEstoque.Text = "&Atualizar Estoque";
            this.ChkAtualizarEstoque.UseVisualStyleBackColor = true;
            // 
            // PanTituloProdutos
            // 
            this.PanTituloProdutos.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PanTituloProdutos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTituloProdutos.Controls.Add(this.ChkExpProdutos);
            this.PanTituloProdutos.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTituloProdutos.Location = new System.Drawing.Point(0, 0);
            this.PanTituloProdutos.Margin = new System.Windows.Forms.Padding(2);
            this.PanTituloProdutos.Name = "PanTituloProdutos";
            this.PanTituloProdutos.Size = new System.Drawing.Size(358, 24);
            this.PanTituloProdutos.TabIndex = 0;
            // 
            // ChkExpProdutos
            // 
            this.ChkExpProdutos.AutoSize = true;
            this.ChkExpProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChkExpProdutos.Location = new System.Drawing.Point(7, 3);
            this.ChkExpProdutos.Margin = new System.Windows.Forms.Padding(2);
            this.ChkExpProdutos.Name = "ChkExpProdutos";
            this.ChkExpProdutos.Size = new System.Drawing.Size(127, 17);
            this.ChkExpProdutos.TabIndex = 0;
            this.ChkExpProdutos.Tag = "Produtos";
            this.ChkExpProdutos.Text = "E&xportar Produtos";
            this.ChkExpProdutos.UseVisualStyleBackColor = true;
            // 
            // PanPedidos
            // 
            this.PanPedidos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanPedidos.Controls.Add(this.CbxTipoPedido);
            this.PanPedidos.Controls.Add(this.LblTipoPedido);
            this.PanPedidos.Controls.Add(this.ChkExpandirItensComposto);
            this.PanPedidos.Controls.Add(this.TxtCodOperacao);
            this.PanPedidos.Controls.Add(this.LblCodOperacaoFiscal);
            this.PanPedidos.Controls.Add(this.TxtCodStatusPedIxvinia);
            this.PanPedidos.Controls.Add(this.LblCodStatusPedIxvinia);
            this.PanPedidos.Controls.Add(this.BtnConfigAdd);
            this.PanPedidos.Controls.Add(this.TxtCodStatusPedImp);
            this.PanPedidos.Controls.Add(this.LblCodStatusPedTray);
            this.PanPedidos.Controls.Add(this.MskDtPedFim);
            this.PanPedidos.Controls.Add(this.MskDtPedIni);
            this.PanPedidos.Controls.Add(this.LblDtPedIni);
            this.PanPedidos.Controls.Add(this.BtnStatusExtras);
            this.PanPedidos.Controls.Add(this.TxtStatusPed);
            this.PanPedidos.Controls.Add(this.LblStatusTray);
            this.PanPedidos.Controls.Add(this.PanTituloPedidos);
            this.PanPedidos.Location = new System.Drawing.Point(374, 164);
            this.PanPedidos.Margin = new System.Windows.Forms.Padding(2);
            this.PanPedidos.Name = "PanPedidos";
            this.PanPedidos.Size = new System.Drawing.Size(392, 243);
            this.PanPedidos.TabIndex = 3;
            // 
            // CbxTipoPedido
            // 
            this.CbxTipoPedido.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CbxTipoPedido.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbxTipoPedido.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxTipoPedido.FormattingEnabled = true;
            this.CbxTipoPedido.Items.AddRange(new object[] {
            "Pedido",
            "Cotação",
            "Pendência"});
            this.CbxTipoPedido.Location = new System.Drawing.Point(166, 86);
            this.CbxTipoPedido.Margin = new System.Windows.Forms.Padding(2);
            this.CbxTipoPedido.Name = "CbxTipoPedido";
            this.CbxTipoPedido.Size = new System.Drawing.Size(77, 21);
            this.CbxTipoPedido.TabIndex = 8;
            this.CbxTipoPedido.Tag = "Custo";
            // 
            // LblTipoPedido
            // 
            this.LblTipoPedido.AutoSize = true;
            this.LblTipoPedido.Location = new System.Drawing.Point(38, 89);
            this.LblTipoPedido.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblTipoPedido.Name = "LblTipoPedido";
            this.LblTipoPedido.Size = new System.Drawing.Size(126, 13);
            this.LblTipoPedido.TabIndex = 7;
            this.LblTipoPedido.Text = "Tipo Pedido a ser gerado";
            this.LblTipoPedido.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ChkExpandirItensComposto
            // 
            this.ChkExpandirItensComposto.AutoSize = true;
            this.ChkExpandirItensComposto.Location = new System.Drawing.Point(9, 185);
            this.ChkExpandirItensComposto.Margin = new System.Windows.Forms.Padding(2);
            this.ChkExpandirItensComposto.Name = "ChkExpandirItensComposto";
            this.ChkExpandirItensComposto.Size = new System.Drawing.Size(175, 17);
            this.ChkExpandirItensComposto.TabIndex = 15;
            this.ChkExpandirItensComposto.Tag = "ExpandirItems";
            this.ChkExpandirItensComposto.Text = "Expandir Componentes dos Kits";
            this.ChkExpandirItensComposto.UseVisualStyleBackColor = true;
            // 
            // TxtCodOperacao
            // 
            this.TxtCodOperacao.Location = new System.Drawing.Point(166, 157);
            this.TxtCodOperacao.Margin = new System.Windows.Forms.Padding(2);
            this.TxtCodOperacao.Name = "TxtCodOperacao";
            this.TxtCodOperacao.Size = new System.Drawing.Size(44, 20);
            this.TxtCodOperacao.TabIndex = 14;
            this.TxtCodOperacao.Tag = "CodOperacao";
            this.TxtCodOperacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblCodOperacaoFiscal
            // 
            this.LblCodOperacaoFiscal.AutoSize = true;
            this.LblCodOperacaoFiscal.Location = new System.Drawing.Point(6, 161);
            this.LblCodOperacaoFiscal.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblCodOperacaoFiscal.Name = "LblCodOperacaoFiscal";
            this.LblCodOperacaoFiscal.Size = new System.Drawing.Size(158, 13);
            this.LblCodOperacaoFiscal.TabIndex = 13;
            this.LblCodOperacaoFiscal.Text = "Operação Fiscal Pedido Gerado";
            this.LblCodOperacaoFiscal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtCodStatusPedIxvinia
            // 
            this.TxtCodStatusPedIxvinia.Location = new System.Drawing.Point(166, 134);
            this.TxtCodStatusPedIxvinia.Margin = new System.Windows.Forms.Padding(2);
            this.TxtCodStatusPedIxvinia.Name = "TxtCodStatusPedIxvinia";
            this.TxtCodStatusPedIxvinia.Size = new System.Drawing.Size(44, 20);
            this.TxtCodStatusPedIxvinia.TabIndex = 12;
            this.TxtCodStatusPedIxvinia.Tag = "CodStatusPedIxvinia";
            this.TxtCodStatusPedIxvinia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblCodStatusPedIxvinia
            // 
            this.LblCodStatusPedIxvinia.AutoSize = true;
            this.LblCodStatusPedIxvinia.Location = new System.Drawing.Point(21, 137);
            this.LblCodStatusPedIxvinia.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblCodStatusPedIxvinia.Name = "LblCodStatusPedIxvinia";
            this.LblCodStatusPedIxvinia.Size = new System.Drawing.Size(143, 13);
            this.LblCodStatusPedIxvinia.TabIndex = 11;
            this.LblCodStatusPedIxvinia.Text = "Status IXVINIA Pedido Gerado";
            this.LblCodStatusPedIxvinia.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnConfigAdd
            // 
            this.BtnConfigAdd.Image = global::TrayIntegracao.Unificada.Properties.Resources.gear_preferences;
            this.BtnConfigAdd.Location = new System.Drawing.Point(229, 178);
            this.BtnConfigAdd.Margin = new System.Windows.Forms.Padding(2);
            this.BtnConfigAdd.Name = "BtnConfigAdd";
            this.BtnConfigAdd.Size = new System.Drawing.Size(126, 51);
            this.BtnConfigAdd.TabIndex = 16;
            this.BtnConfigAdd.Tag = "ConfigAddPed";
            this.BtnConfigAdd.Text = "Configurações Adicionais";
            this.BtnConfigAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnConfigAdd.UseVisualStyleBackColor = true;
            this.BtnConfigAdd.Click += new System.EventHandler(this.Object_Click);
            // 
            // TxtCodStatusPedImp
            // 
            this.TxtCodStatusPedImp.Location = new System.Drawing.Point(166, 110);
            this.TxtCodStatusPedImp.Margin = new System.Windows.Forms.Padding(2);
            this.TxtCodStatusPedImp.Name = "TxtCodStatusPedImp";
            this.TxtCodStatusPedImp.Size = new System.Drawing.Size(44, 20);
            this.TxtCodStatusPedImp.TabIndex = 10;
            this.TxtCodStatusPedImp.Tag = "CodStatusPedImp";
            this.TxtCodStatusPedImp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblCodStatusPedTray
            // 
            this.LblCodStatusPedTray.AutoSize = true;
            this.LblCodStatusPedTray.Location = new System.Drawing.Point(17, 113);
            this.LblCodStatusPedTray.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblCodStatusPedTray.Name = "LblCodStatusPedTray";
            this.LblCodStatusPedTray.Size = new System.Drawing.Size(147, 13);
            this.LblCodStatusPedTray.TabIndex = 9;
            this.LblCodStatusPedTray.Text = "Status Pedido Tray Importado";
            this.LblCodStatusPedTray.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MskDtPedFim
            // 
            this.MskDtPedFim.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtPedFim.Location = new System.Drawing.Point(239, 62);
            this.MskDtPedFim.Margin = new System.Windows.Forms.Padding(2);
            this.MskDtPedFim.Mask = "00/00/0000";
            this.MskDtPedFim.Name = "MskDtPedFim";
            this.MskDtPedFim.Size = new System.Drawing.Size(71, 20);
            this.MskDtPedFim.TabIndex = 6;
            this.MskDtPedFim.Tag = "PedFim";
            this.MskDtPedFim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtPedFim.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // MskDtPedIni
            // 
            this.MskDtPedIni.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtPedIni.Location = new System.Drawing.Point(166, 62);
            this.MskDtPedIni.Margin = new System.Windows.Forms.Padding(2);
            this.MskDtPedIni.Mask = "00/00/0000";
            this.MskDtPedIni.Name = "MskDtPedIni";
            this.MskDtPedIni.Size = new System.Drawing.Size(69, 20);
            this.MskDtPedIni.TabIndex = 5;
            this.MskDtPedIni.Tag = "PedIni";
            this.MskDtPedIni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtPedIni.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // LblDtPedIni
            // 
            this.LblDtPedIni.AutoSize = true;
            this.LblDtPedIni.Location = new System.Drawing.Point(13, 65);
            this.LblDtPedIni.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblDtPedIni.Name = "LblDtPedIni";
            this.LblDtPedIni.Size = new System.Drawing.Size(151, 13);
            this.LblDtPedIni.TabIndex = 4;
            this.LblDtPedIni.Text = "Datas Inicial e Final p/ integrar";
            // 
            // BtnStatusExtras
            // 
            this.BtnStatusExtras.Location = new System.Drawing.Point(277, 29);
            this.BtnStatusExtras.Margin = new System.Windows.Forms.Padding(2);
            this.BtnStatusExtras.Name = "BtnStatusExtras";
            this.BtnStatusExtras.Size = new System.Drawing.Size(78, 29);
            this.BtnStatusExtras.TabIndex = 3;
            this.BtnStatusExtras.Tag = "StatusExtras";
            this.BtnStatusExtras.Text = "Status Extras";
            this.BtnStatusExtras.UseVisualStyleBackColor = true;
            this.BtnStatusExtras.Click += new System.EventHandler(this.Object_Click);
            // 
            // TxtStatusPed
            // 
            this.TxtStatusPed.Location = new System.Drawing.Point(166, 33);
            this.TxtStatusPed.Margin = new System.Windows.Forms.Padding(2);
            this.TxtStatusPed.Name = "TxtStatusPed";
            this.TxtStatusPed.Size = new System.Drawing.Size(108, 20);
            this.TxtStatusPed.TabIndex = 2;
            // 
            // LblStatusTray
            // 
            this.LblStatusTray.AutoSize = true;
            this.LblStatusTray.Location = new System.Drawing.Point(23, 36);
            this.LblStatusTray.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblStatusTray.Name = "LblStatusTray";
            this.LblStatusTray.Size = new System.Drawing.Size(141, 13);
            this.LblStatusTray.TabIndex = 1;
            this.LblStatusTray.Text = "Status Tray para Importação";
            // 
            // PanTituloPedidos
            // 
            this.PanTituloPedidos.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PanTituloPedidos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTituloPedidos.Controls.Add(this.ChkPedidos);
            this.PanTituloPedidos.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTituloPedidos.Location = new System.Drawing.Point(0, 0);
            this.PanTituloPedidos.Margin = new System.Windows.Forms.Padding(2);
            this.PanTituloPedidos.Name = "PanTituloPedidos";
            this.PanTituloPedidos.Size = new System.Drawing.Size(388, 24);
            this.PanTituloPedidos.TabIndex = 0;
            // 
            // ChkPedidos
            // 
            this.ChkPedidos.AutoSize = true;
            this.ChkPedidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChkPedidos.Location = new System.Drawing.Point(4, 3);
            this.ChkPedidos.Margin = new System.Windows.Forms.Padding(2);
            this.ChkPedidos.Name = "ChkPedidos";
            this.ChkPedidos.Size = new System.Drawing.Size(121, 17);
            this.ChkPedidos.TabIndex = 0;
            this.ChkPedidos.Tag = "Pedidos";
            this.ChkPedidos.Text = "&Importar Pedidos";
            this.ChkPedidos.UseVisualStyleBackColor = true;
            this.ChkPedidos.CheckedChanged += new System.EventHandler(this.Object_CheckedChanged);
            // 
            // PanClientes
            // 
            this.PanClientes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanClientes.Controls.Add(this.BtnConfigAddCli);
            this.PanClientes.Controls.Add(this.TxtCliStatusPed);
            this.PanClientes.Controls.Add(this.LblCliStatusPed);
            this.PanClientes.Controls.Add(this.LblDataFim);
            this.PanClientes.Controls.Add(this.MskDtCliFim);
            this.PanClientes.Controls.Add(this.MskDtCliIni);
            this.PanClientes.Controls.Add(this.LblDataIni);
            this.PanClientes.Controls.Add(this.PanTituloClientes);
            this.PanClientes.Location = new System.Drawing.Point(9, 411);
            this.PanClientes.Margin = new System.Windows.Forms.Padding(2);
            this.PanClientes.Name = "PanClientes";
            this.PanClientes.Size = new System.Drawing.Size(757, 83);
            this.PanClientes.TabIndex = 4;
            // 
            // BtnConfigAddCli
            // 
            this.BtnConfigAddCli.Image = global::TrayIntegracao.Unificada.Properties.Resources.gear_preferences;
            this.BtnConfigAddCli.Location = new System.Drawing.Point(579, 31);
            this.BtnConfigAddCli.Margin = new System.Windows.Forms.Padding(2);
            this.BtnConfigAddCli.Name = "BtnConfigAddCli";
            this.BtnConfigAddCli.Size = new System.Drawing.Size(100, 38);
            this.BtnConfigAddCli.TabIndex = 7;
            this.BtnConfigAddCli.Tag = "ConfigAddCli";
            this.BtnConfigAddCli.Text = "Mais Opções";
            this.BtnConfigAddCli.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnConfigAddCli.UseVisualStyleBackColor = true;
            this.BtnConfigAddCli.Click += new System.EventHandler(this.Object_Click);
            // 
            // TxtCliStatusPed
            // 
            this.TxtCliStatusPed.Location = new System.Drawing.Point(376, 39);
            this.TxtCliStatusPed.Margin = new System.Windows.Forms.Padding(2);
            this.TxtCliStatusPed.Name = "TxtCliStatusPed";
            this.TxtCliStatusPed.Size = new System.Drawing.Size(86, 20);
            this.TxtCliStatusPed.TabIndex = 6;
            this.TxtCliStatusPed.Tag = "";
            // 
            // LblCliStatusPed
            // 
            this.LblCliStatusPed.AutoSize = true;
            this.LblCliStatusPed.Location = new System.Drawing.Point(302, 42);
            this.LblCliStatusPed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblCliStatusPed.Name = "LblCliStatusPed";
            this.LblCliStatusPed.Size = new System.Drawing.Size(73, 13);
            this.LblCliStatusPed.TabIndex = 5;
            this.LblCliStatusPed.Text = "Status Pedido";
            // 
            // LblDataFim
            // 
            this.LblDataFim.AutoSize = true;
            this.LblDataFim.Location = new System.Drawing.Point(150, 42);
            this.LblDataFim.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblDataFim.Name = "LblDataFim";
            this.LblDataFim.Size = new System.Drawing.Size(55, 13);
            this.LblDataFim.TabIndex = 3;
            this.LblDataFim.Text = "Data Final";
            // 
            // MskDtCliFim
            // 
            this.MskDtCliFim.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtCliFim.Location = new System.Drawing.Point(209, 39);
            this.MskDtCliFim.Margin = new System.Windows.Forms.Padding(2);
            this.MskDtCliFim.Mask = "00/00/0000";
            this.MskDtCliFim.Name = "MskDtCliFim";
            this.MskDtCliFim.Size = new System.Drawing.Size(68, 20);
            this.MskDtCliFim.TabIndex = 4;
            this.MskDtCliFim.Tag = "DataFim";
            this.MskDtCliFim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtCliFim.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // MskDtCliIni
            // 
            this.MskDtCliIni.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.MskDtCliIni.Location = new System.Drawing.Point(68, 39);
            this.MskDtCliIni.Margin = new System.Windows.Forms.Padding(2);
            this.MskDtCliIni.Mask = "00/00/0000";
            this.MskDtCliIni.Name = "MskDtCliIni";
            this.MskDtCliIni.Size = new System.Drawing.Size(69, 20);
            this.MskDtCliIni.TabIndex = 2;
            this.MskDtCliIni.Tag = "DataIni";
            this.MskDtCliIni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.MskDtCliIni.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // LblDataIni
            // 
            this.LblDataIni.AutoSize = true;
            this.LblDataIni.Location = new System.Drawing.Point(8, 42);
            this.LblDataIni.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LblDataIni.Name = "LblDataIni";
            this.LblDataIni.Size = new System.Drawing.Size(60, 13);
            this.LblDataIni.TabIndex = 1;
            this.LblDataIni.Text = "Data Inicial";
            // 
            // PanTituloClientes
            // 
            this.PanTituloClientes.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PanTituloClientes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanTituloClientes.Controls.Add(this.ChkClientes);
            this.PanTituloClientes.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanTituloClientes.Location = new System.Drawing.Point(0, 0);
            this.PanTituloClientes.Margin = new System.Windows.Forms.Padding(2);
            this.PanTituloClientes.Name = "PanTituloClientes";
            this.PanTituloClientes.Size = new System.Drawing.Size(753, 24);
            this.PanTituloClientes.TabIndex = 0;
            // 
            // ChkClientes
            // 
            this.ChkClientes.AutoSize = true;
            this.ChkClientes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChkClientes.Location = new System.Drawing.Point(7, 3);
            this.ChkClientes.Margin = new System.Windows.Forms.Padding(2);
            this.ChkClientes.Name = "ChkClientes";
            this.ChkClientes.Size = new System.Drawing.Size(121, 17);
            this.ChkClientes.TabIndex = 0;
            this.ChkClientes.Tag = "Clientes";
            this.ChkClientes.Text = "Importar &Clientes";
            this.ChkClientes.UseVisualStyleBackColor = true;
            this.ChkClientes.CheckedChanged += new System.EventHandler(this.Object_CheckedChanged);
            // 
            // ProviderError
            // 
            this.ProviderError.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 101);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Lista Preferencial";
            // 
            // TxtListaPreferencial
            // 
            this.TxtListaPreferencial.Location = new System.Drawing.Point(110, 98);
            this.TxtListaPreferencial.Margin = new System.Windows.Forms.Padding(2);
            this.TxtListaPreferencial.Name = "TxtListaPreferencial";
            this.TxtListaPreferencial.Size = new System.Drawing.Size(53, 20);
            this.TxtListaPreferencial.TabIndex = 10;
            this.TxtListaPreferencial.Tag = "TxtListaPreferencial";
            this.TxtListaPreferencial.Text = "0";
            this.TxtListaPreferencial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // BtnFechar
            // 
            this.BtnFechar.Image = global::TrayIntegracao.Unificada.Properties.Resources.exit;
            this.BtnFechar.Location = new System.Drawing.Point(395, 499);
            this.BtnFechar.Margin = new System.Windows.Forms.Padding(2);
            this.BtnFechar.Name = "BtnFechar";
            this.BtnFechar.Size = new System.Drawing.Size(101, 39);
            this.BtnFechar.TabIndex = 5;
            this.BtnFechar.Tag = "Fechar";
            this.BtnFechar.Text = "&Fechar";
            this.BtnFechar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnFechar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnFechar.UseVisualStyleBackColor = true;
            this.BtnFechar.Click += new System.EventHandler(this.Object_Click);
            // 
            // BtnSalvar
            // 
            this.BtnSalvar.Image = global::TrayIntegracao.Unificada.Properties.Resources.disk_blue_ok;
            this.BtnSalvar.Location = new System.Drawing.Point(280, 499);
            this.BtnSalvar.Margin = new System.Windows.Forms.Padding(2);
            this.BtnSalvar.Name = "BtnSalvar";
            this.BtnSalvar.Size = new System.Drawing.Size(101, 39);
            this.BtnSalvar.TabIndex = 4;
            this.BtnSalvar.Tag = "Salvar";
            this.BtnSalvar.Text = "&Salvar";
            this.BtnSalvar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalvar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnSalvar.UseVisualStyleBackColor = true;
            this.BtnSalvar.Click += new System.EventHandler(this.Object_Click);
            // 
            // BtnAddEmpEstoque
            // 
            this.BtnAddEmpEstoque.AutoSize = true;
            this.BtnAddEmpEstoque.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BtnAddEmpEstoque.Image = global::TrayIntegracao.Unificada.Properties.Resources.add;
            this.BtnAddEmpEstoque.Location = new System.Drawing.Point(315, 52);
            this.BtnAddEmpEstoque.Margin = new System.Windows.Forms.Padding(2);
            this.BtnAddEmpEstoque.Name = "BtnAddEmpEstoque";
            this.BtnAddEmpEstoque.Size = new System.Drawing.Size(22, 22);
            this.BtnAddEmpEstoque.TabIndex = 6;
            this.BtnAddEmpEstoque.Tag = "AddEmpEstoque";
            this.BtnAddEmpEstoque.UseVisualStyleBackColor = true;
            this.BtnAddEmpEstoque.Click += new System.EventHandler(this.Object_Click);
            // 
            // BtnOpcExtras
            // 
            this.BtnOpcExtras.Image = global::TrayIntegracao.Unificada.Properties.Resources.gear_preferences;
            this.BtnOpcExtras.Location = new System.Drawing.Point(234, 247);
            this.BtnOpcExtras.Margin = new System.Windows.Forms.Padding(2);
            this.BtnOpcExtras.Name = "BtnOpcExtras";
            this.BtnOpcExtras.Size = new System.Drawing.Size(103, 38);
            this.BtnOpcExtras.TabIndex = 27;
            this.BtnOpcExtras.Tag = "OpcExtras";
            this.BtnOpcExtras.Text = "Opções Extras";
            this.BtnOpcExtras.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnOpcExtras.UseVisualStyleBackColor = true;
            this.BtnOpcExtras.Click += new System.EventHandler(this.Object_Click);
            // 
            // FrmConfiguracoes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(776, 550);
            this.Controls.Add(this.BtnFechar);
            this.Controls.Add(this.BtnSalvar);
            this.Controls.Add(this.PanClientes);
            this.Controls.Add(this.PanPedidos);
            this.Controls.Add(this.PanProdutos);
            this.Controls.Add(this.PanLojaVirtual);
            this.Controls.Add(this.PanIxvinia);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfiguracoes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manutenção de Configurações";
            this.Load += new System.EventHandler(this.FrmConfiguracoes_Load);
            this.PanTituloIxvinia.ResumeLayout(false);
            this.PanTituloIxvinia.PerformLayout();
            this.PanIxvinia.ResumeLayout(false);
            this.PanIxvinia.PerformLayout();
            this.PanLojaVirtual.ResumeLayout(false);
            this.PanLojaVirtual.PerformLayout();
            this.PanTituloLojaVirtual.ResumeLayout(false);
            this.PanTituloLojaVirtual.PerformLayout();
            this.PanProdutos.ResumeLayout(false);
            this.PanProdutos.PerformLayout();
            this.PanTituloProdutos.ResumeLayout(false);
            this.PanTituloProdutos.PerformLayout();
            this.PanPedidos.ResumeLayout(false);
            this.PanPedidos.PerformLayout();
            this.PanTituloPedidos.ResumeLayout(false);
            this.PanTituloPedidos.PerformLayout();
            this.PanClientes.ResumeLayout(false);
            this.PanClientes.PerformLayout();
            this.PanTituloClientes.ResumeLayout(false);
            this.PanTituloClientes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProviderError)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PanTituloIxvinia;
        private System.Windows.Forms.Panel PanIxvinia;
        private System.Windows.Forms.Panel PanLojaVirtual;
        private System.Windows.Forms.Panel PanTituloLojaVirtual;
        private System.Windows.Forms.Panel PanProdutos;
        private System.Windows.Forms.Panel PanTituloProdutos;
        private System.Windows.Forms.Panel PanPedidos;
        private System.Windows.Forms.Panel PanTituloPedidos;
        private System.Windows.Forms.Panel PanClientes;
        private System.Windows.Forms.Panel PanTituloClientes;
        private System.Windows.Forms.Label LblInfoIxvinia2003;
        private System.Windows.Forms.Label LblTitLoja;
        private System.Windows.Forms.TextBox TxtEmpresa;
        private System.Windows.Forms.Label LblEmpresa;
        private System.Windows.Forms.TextBox TxtPosicao;
        private System.Windows.Forms.Label LblPosicao;
        private System.Windows.Forms.TextBox TxtIntervalo;
        private System.Windows.Forms.Label LblIntervalo;
        private System.Windows.Forms.CheckBox ChkIniciarAutomaticamente;
        private System.Windows.Forms.TextBox TxtEmail;
        private System.Windows.Forms.Label LblEmail;
        private System.Windows.Forms.TextBox TxtCodeAuth;
        private System.Windows.Forms.TextBox TxtUrlApi;
        private System.Windows.Forms.TextBox TxtIdLoja;
        private System.Windows.Forms.Label LblCodAuth;
        private System.Windows.Forms.Label LblUrlApi;
        private System.Windows.Forms.Label LblIdLoja;
        private System.Windows.Forms.Label LblMin;
        private System.Windows.Forms.Button BtnAddEmpEstoque;
        private System.Windows.Forms.TextBox TxtFatorMultiplicador;
        private System.Windows.Forms.Label LblFatorMult;
        private System.Windows.Forms.Button BtnOpcExtras;
        private System.Windows.Forms.ComboBox CbxTipoGarantia;
        private System.Windows.Forms.Label LblTipoGarantia;
        private System.Windows.Forms.CheckBox ChkSomentePrincipal;
        private System.Windows.Forms.CheckBox ChkSomarEstoques;
        private System.Windows.Forms.CheckBox ChkForcarVariacoes;
        private System.Windows.Forms.CheckBox ChkForcarProdutos;
        private System.Windows.Forms.TextBox TxtUrlImagens;
        private System.Windows.Forms.CheckBox ChkImagem;
        private System.Windows.Forms.TextBox TxtCatPromocao;
        private System.Windows.Forms.Label LblCatPromocao;
        private System.Windows.Forms.MaskedTextBox MskValFim;
        private System.Windows.Forms.MaskedTextBox MskValIni;
        private System.Windows.Forms.Label LblValidade;
        private System.Windows.Forms.TextBox TxtLista;
        private System.Windows.Forms.ComboBox CbxCusto;
        private System.Windows.Forms.CheckBox ChkIgnorarCodListaPromocao;
        private System.Windows.Forms.CheckBox ChkPromocao;
        private System.Windows.Forms.CheckBox ChkAtualizarCusto;
        private System.Windows.Forms.ComboBox CbxPreco;
        private System.Windows.Forms.CheckBox ChkAtualizarPrecos;
        private System.Windows.Forms.CheckBox ChkAtualizarEstoque;
        private System.Windows.Forms.CheckBox ChkExpProdutos;
        private System.Windows.Forms.CheckBox ChkPedidos;
        private System.Windows.Forms.Label LblStatusTray;
        private System.Windows.Forms.TextBox TxtStatusPed;
        private System.Windows.Forms.Button BtnStatusExtras;
        private System.Windows.Forms.ComboBox CbxTipoPedido;
        private System.Windows.Forms.Label LblTipoPedido;
        private System.Windows.Forms.CheckBox ChkExpandirItensComposto;
        private System.Windows.Forms.TextBox TxtCodOperacao;
        private System.Windows.Forms.Label LblCodOperacaoFiscal;
        private System.Windows.Forms.TextBox TxtCodStatusPedIxvinia;
        private System.Windows.Forms.Label LblCodStatusPedIxvinia;
        private System.Windows.Forms.Button BtnConfigAdd;
        private System.Windows.Forms.TextBox TxtCodStatusPedImp;
        private System.Windows.Forms.Label LblCodStatusPedTray;
        private System.Windows.Forms.MaskedTextBox MskDtPedFim;
        private System.Windows.Forms.MaskedTextBox MskDtPedIni;
        private System.Windows.Forms.Label LblDtPedIni;
        private System.Windows.Forms.CheckBox ChkClientes;
        private System.Windows.Forms.Button BtnConfigAddCli;
        private System.Windows.Forms.TextBox TxtCliStatusPed;
        private System.Windows.Forms.Label LblCliStatusPed;
        private System.Windows.Forms.Label LblDataFim;
        private System.Windows.Forms.MaskedTextBox MskDtCliFim;
        private System.Windows.Forms.MaskedTextBox MskDtCliIni;
        private System.Windows.Forms.Label LblDataIni;
        private System.Windows.Forms.Button BtnSalvar;
        private System.Windows.Forms.Button BtnFechar;
        private System.Windows.Forms.ErrorProvider ProviderError;
        private System.Windows.Forms.TextBox TxtListaPreferencial;
        private System.Windows.Forms.Label label1;
    }
}
