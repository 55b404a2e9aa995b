/*
 * Starts the application: reads positional command-line arguments, uses a lock file in the
 * executable's folder to refuse a second start, then runs one of two main forms. Main calls
 * ChecarInstanciaAberta before any form exists; that check may change the auto-start setting in
 * Geral, creates the lock file through CriarLockExecucao when none exists, and returns true
 * whenever start must stop, including on any error.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using TrayIntegracao.Modelo;
using TrayIntegracao.Unificada;

namespace TrayIntegracao.Apresentacao
{
    static class TrayIntegracao
    {
        /// <summary>
        /// Lock file whose mere existence blocks a new start; its lines are key=value pairs written
        /// by CriarLockExecucao.
        /// </summary>
        private static readonly string arquivoLock = $@"{AppDomain.CurrentDomain.BaseDirectory}\TrayIntegracaoLock.lck";
        private static readonly string ixviniaUpdate = $"{AppDomain.CurrentDomain.BaseDirectory}\\IXVINIAUpdate\\IXVINIAUpdate20.exe";
        private static readonly string execName = "TrayIntegracao.exe";
        private static readonly string origemFolder = "TrayIntegracao";
        private static readonly string targetFile = "TrayIntegracao.zip";
        private static readonly string donwloadDestine = $"{AppDomain.CurrentDomain.BaseDirectory}\\Temp";
        private static readonly DateTime execDate = File.GetLastWriteTime(Application.ExecutablePath);

        /// <summary>
        /// O ponto de entrada principal para o aplicativo
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The third argument picks the form; a missing or unparsable value such as "sim"
            // leaves false, so the main form opens.
            bool cadastroProduto = false;
            
            if (args.Length > 2)
                bool.TryParse(args[2], out cadastroProduto);

            // Returning here ends the process before visual styles or any form are set up.
            if (ChecarInstanciaAberta(args))
                return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (cadastroProduto)
                Application.Run(new FrmUnificado());
            else
                Application.Run(new FrmPrincipal1());
        }

        /// <summary>
        /// Métodod para checar se o programa já está aberto.
        /// </summary>
        private static bool ChecarInstanciaAberta(string[] args)
        {
            try
            {
                #region Parâmetros

                /*
                    -nolock     --> Não verifica se já existe alguma instância aberta (não cria arquivo de lock). É útil para fins de teste e quando existe algum processo problemático rodando;
                    true/false  --> (2º parâmetro) Seta se vai iniciar automaticamente;
                    true/false  --> (3º parâmetro) Abre a tela unificada no lugar da tela principal.
                */

                #endregion

                bool nolock = false;

                if (args != null && args.Length > 0)
                {
                    // Only the first position is checked for the flag, so passing the later
                    // arguments still needs some first argument, e.g. "-x false true".
                    nolock = args[0].Equals("-nolock", StringComparison.OrdinalIgnoreCase);

                    if (args.Length > 1)
                    {
                        bool atualizacao_automatica;

                        bool.TryParse(args[1].ToString(), out atualizacao_automatica);

                        // Only a non-true value changes the setting: "false" or "abc" set
                        // IniciarAutomaticamente to false, while "true" leaves it as it was.
                        if (!atualizacao_automatica)
                            Geral.IniciarAutomaticamente = atualizacao_automatica;
                    }
                }

                // The auto-start argument above is applied even when -nolock skips the lock check.
                if (nolock)
                    return false;

                // No lock file means no other instance is recorded, so the file is created and
                // start continues.
                if (!File.Exists(arquivoLock))
                {
                    CriarLockExecucao();
                    return false;
                }

                string[] infoExecLock = File.ReadAllLines(arquivoLock);

                StringBuilder msg = new StringBuilder();

                for (int i = 0; i < infoExecLock.Length; i++)
                {
                    string[] s = infoExecLock[i].Split('=');
                    // A line "Data=x" becomes "Data: x"; only the text up to a second '=' is kept,
                    // and a line without '=' throws and lands in the catch below.
                    msg.AppendLine(s[0] + ": " + s[1]);
                }

                MessageBox.Show($"Já existe uma instância aberta em:\n{msg}",
                                "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including one from CriarLockExecucao, is shown and treated as an
                // open instance, so the application does not start.
                MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
        }

        /// <summary>
        /// Métodod para escrever no arquivo de Lock.
        /// </summary>
        private static void CriarLockExecucao()
        {
            try
            {
                string[] infoExec = new string[2];

                infoExec[0] = $"Estação={Environment.MachineName}";
                // Records which machine took the lock and when, shown to the user on a blocked
                // start.
                infoExec[1] = $"Data={DateTime.Now:dd-MM-yyyy HH:mm:ss}";

                File.WriteAllLines(arquivoLock, infoExec);
            }
            catch (Exception ex)
            {
                // Rewrapping keeps only the message; ChecarInstanciaAberta catches it and stops
                // the start.
                throw new Exception($"Erro ao criar bloqueio de execução: {ex.Message}");
            }
        }
    }
}
