using System;
using System.Windows.Forms;
using TrayIntegracao.Unificada;

namespace TrayIntegracao.Unificada
{
    /// <summary>
    /// Entry point; WinForms needs the STA thread.
    /// </summary>
    static class TrayIntegracaoUnificada
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmUnificado());
        }
    }
}
