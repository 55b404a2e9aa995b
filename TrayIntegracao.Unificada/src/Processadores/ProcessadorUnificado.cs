/*
 * Wraps one reused ProcessadorSincronizacao and folds its three progress events into OnAcao and
 * its three log events into OnLog. Its end event is turned into a blocking call through an
 * AutoResetEvent. For each connection, call AplicarConfiguracoes and then IniciarProcessamento.
 */
using System.Threading;
using TrayIntegracao.Modelo;
using TrayIntegracao.Processador;

namespace TrayIntegracao.Unificada.Processadores
{
    /// <summary>
    /// Runs the integration of one connection at a time through ProcessadorSincronizacao and
    /// returns when that connection's run has ended, so the connections run one after another.
    /// </summary>
    public class ProcessadorUnificado
    {
        public event ProcessadorSincronizacao.Acao OnAcao;
        public event ProcessadorSincronizacao.Log OnLog;

        private readonly ProcessadorSincronizacao processador = new ProcessadorSincronizacao();
        private readonly AutoResetEvent fimProcesso = new AutoResetEvent(false);

        public ProcessadorUnificado()
        {
            processador.OnProgresso += (mensagem, quantidade, total) => OnAcao?.Invoke(mensagem, quantidade, total);
            processador.OnProcessoPed += (mensagem, quantidade, total) => OnAcao?.Invoke(mensagem, quantidade, total);
            processador.OnProcessoCli += (mensagem, quantidade, total) => OnAcao?.Invoke(mensagem, quantidade, total);
            processador.OnLog += mensagem => OnLog?.Invoke(mensagem);
            processador.OnLogPed += mensagem => OnLog?.Invoke(mensagem);
            processador.OnLogCli += mensagem => OnLog?.Invoke(mensagem);
            processador.OnFimProcesso += ativo => fimProcesso.Set();
        }

        public void AplicarConfiguracoes(ConfiguracaoGeral config, Banco banco)
        {
            processador.Aplicarconfiguracoes(config, banco);
        }

        public void IniciarProcessamento()
        {
            // Clears a signal left by an earlier end that no call waited for; without this,
            // WaitOne would return at once.
            fimProcesso.Reset();
            processador.IniciarProcessamento();

            // Waits only when the run is active after the start call; an end raised before WaitOne
            // stays set and releases the wait at once.
            if (processador.ProcessoAtivo)
                fimProcesso.WaitOne();
        }
    }
}
