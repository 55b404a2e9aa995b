using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TrayIntegracao.Tests.Infra
{
    /// <summary>
    /// Answers the message boxes a form shows while a test drives it, keeping their texts: a timer
    /// of the test's thread ticks inside the box's modal loop and closes it with Resposta.
    /// </summary>
    public sealed class CaixasDeMensagem : IDisposable
    {
        private readonly Timer relogio = new Timer { Interval = 30 };

        public List<string> Textos { get; } = new List<string>();
        public DialogResult Resposta { get; set; } = DialogResult.OK;

        public CaixasDeMensagem()
        {
            relogio.Tick += (s, e) =>
            {
                foreach (var caixa in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    Textos.Add((string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa));
                    caixa.DialogResult = Resposta;
                }
            };
            relogio.Start();
        }

        public string Todas
        {
            get { return string.Join(" | ", Textos); }
        }

        public void Dispose()
        {
            relogio.Dispose();
        }
    }

    public static class Tela
    {
        private const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static T Campo<T>(object objeto, string nome)
        {
            var tipo = objeto as Type ?? objeto.GetType();
            return (T)tipo.GetField(nome, Privado).GetValue(objeto is Type ? null : objeto);
        }

        public static object Chamar(object objeto, string metodo, params object[] argumentos)
        {
            var tipo = objeto as Type ?? objeto.GetType();
            try
            {
                return tipo.GetMethod(metodo, Privado).Invoke(objeto is Type ? null : objeto, argumentos);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Runs acao on the first form of type T that opens while the test's thread waits in a
        /// modal loop (a ShowDialog), once.
        /// </summary>
        public static Timer QuandoAbrir<T>(Action<T> acao) where T : Form
        {
            return QuandoAbrir(f => f is T, f => acao((T)f));
        }

        private static Timer QuandoAbrir(Func<Form, bool> qual, Action<Form> acao)
        {
            var relogio = new Timer { Interval = 50 };
            relogio.Tick += (s, e) =>
            {
                var tela = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && qual(f));
                if (tela == null) return;
                relogio.Stop();
                acao(tela);
            };
            relogio.Start();
            return relogio;
        }

        /// <summary>Handles the thread's messages until condicao holds; false after the time is up.</summary>
        public static bool Esperar(Func<bool> condicao, int segundos = 60)
        {
            var limite = DateTime.Now.AddSeconds(segundos);
            while (!condicao())
            {
                if (DateTime.Now > limite) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Lets the form handle its pending messages (bindings, focus, paints).</summary>
        public static void Processar()
        {
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>Answers the next folder dialog with pasta, as a user picks it.</summary>
        public static Timer EscolherPasta(string pasta)
        {
            // Mono's folder dialog runs in a form of its own, which knows its dialog as owner.
            return QuandoAbrir(f => f.GetType().Name == "DialogForm", janela =>
            {
                var dialogo = (FolderBrowserDialog)janela.GetType().GetField("owner", Privado).GetValue(janela);
                dialogo.SelectedPath = pasta;
                janela.DialogResult = DialogResult.OK;
            });
        }
    }
}
