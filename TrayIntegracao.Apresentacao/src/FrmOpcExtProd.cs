/*
 * Lets the user edit a ConfiguracaoProduto in a dialog of checkboxes. On load, the given
 * configuration is copied into the boxes. Confirmar copies them back into that same object
 * (creating one if none was given) and closes with DialogResult.OK. Retornar closes with Cancel
 * and writes nothing, so callers should read _configProduto only after OK.
 */
using System;
using System.Windows.Forms;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmOpcExtProd : Form
    {
        /// <summary>
        /// Holds the caller's own object, so confirming changes it in place. With the parameterless
        /// constructor it stays null until confirmation.
        /// </summary>
        public ConfiguracaoProduto _configProduto { get; private set; }

        public FrmOpcExtProd()
        {
            InitializeComponent();
            // Confirmar has no DialogResult in the designer, so OK comes only from
            // ConfirmarOpcoes.
            BtnConfOpcoes.Click += (sender, e) => { ConfirmarOpcoes(); };
        }

        public FrmOpcExtProd(ConfiguracaoProduto configProduto)
            : this()
        {
            _configProduto = configProduto;
        }

        private void FrmOpcExtProd_Load(object sender, EventArgs e)
        {
            // Without a configuration, every box keeps its designer default, unchecked.
            if (_configProduto != null)
            {
                ChkNumFabMod.Checked = _configProduto.UsarNumFabricanteComoModelo;
                ChkIgnorarCodBarPrincipal.Checked = _configProduto.IgnorarCodigoBarrasPrincipal;
                ChkNaoEnviarPrazoGarantia.Checked = _configProduto.NaoEnviarPrazoGarantia;
                // These settings are nullable: null shows as unchecked, and confirming then stores
                // an explicit false.
                ChkEntReservada.Checked = _configProduto.ConsiderarReservaEntrada ?? false;
                ChkNaoEnviarDescricaoDetalhada.Checked = _configProduto.NaoEnviarDescricaoDetalhada ?? false;
                ChkNaoAbaterQtdPendente.Checked = _configProduto.NaoAbaterPendenciaDoEstoque ?? false;
                ChkNaoEnviarMedidas.Checked = _configProduto.NaoEnviarMedidasDoProduto ?? false;
                ChkPrecoPromocaoComoPrincipal.Checked = _configProduto.AssumirPrecoPromocionalComoPrincipalSeValido ?? false;
                ChkConvEstqEmVenda.Checked = _configProduto.ConverterEstoquePrecoPorEmbVenda ?? false;
            }
        }

        private void ConfirmarOpcoes()
        {
            if (_configProduto == null) _configProduto = new ConfiguracaoProduto();
            _configProduto.UsarNumFabricanteComoModelo = ChkNumFabMod.Checked;
            _configProduto.IgnorarCodigoBarrasPrincipal = ChkIgnorarCodBarPrincipal.Checked;
            _configProduto.NaoEnviarPrazoGarantia = ChkNaoEnviarPrazoGarantia.Checked;
            _configProduto.ConsiderarReservaEntrada = ChkEntReservada.Checked;
            _configProduto.NaoEnviarDescricaoDetalhada = ChkNaoEnviarDescricaoDetalhada.Checked;
            _configProduto.NaoAbaterPendenciaDoEstoque = ChkNaoAbaterQtdPendente.Checked;
            _configProduto.NaoEnviarMedidasDoProduto = ChkNaoEnviarMedidas.Checked;
            _configProduto.AssumirPrecoPromocionalComoPrincipalSeValido = ChkPrecoPromocaoComoPrincipal.Checked;
            _configProduto.ConverterEstoquePrecoPorEmbVenda = ChkConvEstqEmVenda.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
