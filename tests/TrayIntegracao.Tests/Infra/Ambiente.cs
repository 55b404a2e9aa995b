/*
 * Locates the solution folder and the test data copied beside the test binaries, and runs the bash
 * scripts in scripts/ that the fixtures use to set up servers.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace TrayIntegracao.Tests.Infra
{
    /// <summary>
    /// The project's folders and scripts as the tests run them.
    /// </summary>
    public static class Ambiente
    {
        public static string Raiz
        {
            get
            {
                var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Walks up from the output folder until one holds TrayIntegracao.sln.
                while (!File.Exists(Path.Combine(pasta.FullName, "TrayIntegracao.sln")))
                    pasta = pasta.Parent;
                return pasta.FullName;
            }
        }

        public static string Dados(string arquivo)
        {
            // Data files are taken from the output folder, not from Raiz.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados", arquivo);
        }

        /// <summary>Runs a script of scripts/ and returns its output; a failure throws.</summary>
        public static string Script(string nome, string argumentos)
        {
            // The arguments are appended as given, so callers quote paths themselves, as
            // BancoFirebird does.
            var info = new ProcessStartInfo("bash", "\"" + Path.Combine(Raiz, "scripts", nome) + "\" " + argumentos)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var processo = Process.Start(info))
            {
                // Standard output comes first and standard error after it; on a non-zero exit both
                // go into the exception message.
                string saida = processo.StandardOutput.ReadToEnd() + processo.StandardError.ReadToEnd();
                processo.WaitForExit();
                if (processo.ExitCode != 0)
                    throw new InvalidOperationException(nome + " " + argumentos + ": " + saida);
                return saida;
            }
        }
    }
}
