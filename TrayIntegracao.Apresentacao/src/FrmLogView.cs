using System;
using System.Windows.Forms;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Apresentacao
{
    public partial class FrmLogView : Form
    {
        private LogIntegracao Log;

        public FrmLogView()
        {
            InitializeComponent();
            // With no log given, Load leaves every field empty.
            this.Log = null;
        }
        public FrmLogView(LogIntegracao log) : this()
        {
            this.Log = log;
        }
        /// <summary>
        /// Caso receba o log não vazio irá setar os dados
        /// </summary>
        private void FrmLogView_Load(object sender, EventArgs e)
        {
            if (this.Log != null) this.SetarDados();
        }
        /// <summary>
        /// Evento para poopular os dados do form
        /// </summary>
        private void SetarDados()
        {
            this.TxtIdLog.Text = this.Log.IdLog.ToString();
            // This format yields exactly the 14 digits the "00/00/0000 00:00:00" mask expects, so
            // the separators line up.
            this.MskDataLog.Text = this.Log.DataLog.ToString("dd/MM/yyyy HH:mm:ss");
            this.TxtTipoOperacao.Text = this.Log.Operacao.ToString();
            this.TxtTabela.Text = this.Log.Tabela;
            this.TxtObservacoes.Text = this.Log.Observacoes;
        }

        /// <summary>
        /// Evento para fechar o form
        /// </summary>
        private void BtnFechar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
