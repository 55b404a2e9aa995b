/*
 * Lets the user edit a ConfiguracaoProduto's product export flags with checkboxes. On Load the
 * held settings are copied into the boxes. Confirmar writes every box back into that object, or
 * into a new one if none was given, raises OnOpcoes with it and closes the form. Retornar closes
 * the form without writing anything.
 */
using System;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Processador; 

namespace TrayIntegracao.Unificada
{
    public partial class FrmConfigAddPro : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used; then Load leaves all boxes unchecked
        /// and confirming creates a fresh object.
        /// </summary>
        private ConfiguracaoProduto _configProduto;

        public event DevolverOpcoes OnOpcoes;
        public delegate void DevolverOpcoes(ConfiguracaoProduto config);

        public FrmConfigAddPro()
        {
            InitializeComponent();
        }

        public FrmConfigAddPro(Banco config, ConfiguracaoProduto configProduto)
            : this()
        {
            // Confirming writes into this same instance rather than a copy.
            _configProduto = configProduto;
        }

        private void FrmConfigAddPro_Load(object sender, EventArgs e)
        {
            if (_configProduto != null)
            {
                ChkNumFabMod.Checked = _configProduto.UsarNumFabricanteComoModelo;
                ChkIgnorarCodBarPrincipal.Checked = _configProduto.IgnorarCodigoBarrasPrincipal;
                ChkNaoEnviarPrazoGarantia.Checked = _configProduto.NaoEnviarPrazoGarantia;
                // Nullable flags show as unchecked when null; once confirmed they are stored as
                // explicit true or false.
                ChkEntReservada.Checked = _configProduto.ConsiderarReservaEntrada ?? false;
                ChkNaoEnviarDescricaoDetalhada.Checked = _configProduto.NaoEnviarDescricaoDetalhada ?? false;
                ChkNaoAbaterQtdPendente.Checked = _configProduto.NaoAbaterPendenciaDoEstoque ?? false;
                ChkNaoEnviarMedidas.Checked = _configProduto.NaoEnviarMedidasDoProduto ?? false;
                ChkPrecoPromocaoComoPrincipal.Checked = _configProduto.AssumirPrecoPromocionalComoPrincipalSeValido ?? false;
                ChkConvEstqEmVenda.Checked = _configProduto.ConverterEstoquePrecoPorEmbVenda ?? false;                
            }            
        }

        private void Click_Botoes(object sender, EventArgs e)
        {
            Button btn = (sender as Button);
            // Buttons are told apart by Tag, not by name, so a button without a Tag does nothing.
            if (btn.Tag == null) return;

            switch (btn.Tag.ToString())
            {
                case "ConfOpcoes":
                    ConfirmarOpcoes();
                    break;
                case "Retornar":
                    FecharTela();
                    break;
                default:
                    break;
            }
        }

        private void ConfirmarOpcoes()
        {
            if (_configProduto == null)
                _configProduto = new ConfiguracaoProduto();

            _configProduto.UsarNumFabricanteComoModelo = ChkNumFabMod.Checked;
            _configProduto.IgnorarCodigoBarrasPrincipal = ChkIgnorarCodBarPrincipal.Checked;
            _configProduto.NaoEnviarPrazoGarantia = ChkNaoEnviarPrazoGarantia.Checked;
            _configProduto.ConsiderarReservaEntrada = ChkEntReservada.Checked;
            _configProduto.NaoEnviarDescricaoDetalhada = ChkNaoEnviarDescricaoDetalhada.Checked;
            _configProduto.NaoAbaterPendenciaDoEstoque = ChkNaoAbaterQtdPendente.Checked;
            _configProduto.NaoEnviarMedidasDoProduto = ChkNaoEnviarMedidas.Checked;
            _configProduto.AssumirPrecoPromocionalComoPrincipalSeValido = ChkPrecoPromocaoComoPrincipal.Checked;
            _configProduto.ConverterEstoquePrecoPorEmbVenda = ChkConvEstqEmVenda.Checked;

            // Subscribers receive the updated settings before the form closes; with no subscriber
            // the edits stay only in this form's field.
            if (OnOpcoes != null)
                OnOpcoes(_configProduto);

            FecharTela();
        }

        private void FecharTela()
        {
            Close();
        }
    }
}
