/*
 * Runs synchronization work on one background thread and forwards the progress and log callbacks
 * of the product, order and client processors to its own public events. Each entry point aborts
 * any earlier worker, records one entry in listaProcessosAtivos, sets ProcessoAtivo and starts a
 * thread that runs one of the Realizar methods. When the worker ends it raises OnFimProcesso, and
 * the internal handler removes an entry and clears ProcessoAtivo once the list is empty.
 * Aplicarconfiguracoes must run first, because every worker builds its processors from the stored
 * configuration and database settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;
using System.Threading.Tasks;
using IXVINIA.Framework.Helpers;
using TrayIntegracao.Modelo.DTO;

namespace TrayIntegracao.Processador
{
    public class ProcessadorSincronizacao
    {
        #region DELEGATE

        /// <summary>
        /// The three progress delegates share one signature (message, items done, total), so each
        /// caller can tell apart the product, client and order streams only by which event fires.
        /// </summary>
        public delegate void Acao(string mensagem, int quantidade, int total);
        public delegate void AcaoCli(string mensagem, int quantidade, int total);
        public delegate void AcaoPed(string mensagem, int quantidade, int total);
        public delegate void FimProcesso(bool ativo);
        public delegate void Log(string mensagem);
        public delegate void LogCli(string mensagem);
        public delegate void LogImagem(int index, string resultado);
        public delegate void LogPed(string mensagem);
        public delegate void ListaMarcas(string id, string slug, string nome);
        public delegate void ListaStatusPed(int id, string nome, bool ativo);
        public delegate void ProcessarListaEstoque(ListaEstoque estoquePendente);

        #endregion

        #region EVENTOS
        /// <summary>
        /// These events are raised from the worker thread, not the thread that started the run, so
        /// subscribers that touch UI state must marshal the call themselves.
        /// </summary>
        public event Acao OnProgresso;
        public event Log OnLog;
        public event LogImagem OnLogImagem;
        public event AcaoPed OnProcessoPed;
        public event LogPed OnLogPed;
        public event AcaoCli OnProcessoCli;
        public event LogCli OnLogCli;
        public event FimProcesso OnFimProcesso;
        public event ListaStatusPed OnListaStatusPed;
        public event ListaMarcas OnListaMarcas;
        public event ProcessarListaEstoque OnListaEstoque;

        #endregion

        #region ATRIBUTOS
        private ProcessadorProdutos processadorProduto;
        private ProcessadorPedidos processadorPed;
        private ProcessadorClientes processadorCli;
        private RepositorioEmpresa repEmp;
        private ConfiguracaoGeral configuracao;
        private Banco configBanco;
        private Thread ThreadPrincipal = null;
        public bool ProcessoAtivo = false;

        #endregion
        public ProcessadorSincronizacao()
        {
            // The class listens to its own completion event, so this handler is always the first
            // subscriber and the direct OnFimProcesso(...) calls below never find the event null.
            OnFimProcesso += ProcessadorSincronizacao_OnFimProcesso;
        }

        /// <summary>
        /// Holds one entry per started worker, which acts as a counter. Add(Count + 1) on an empty
        /// list stores 1, and the handler removes the first entry no matter what value it holds.
        /// </summary>
        private readonly List<int> listaProcessosAtivos = new List<int>();

        /// <summary>
        /// The bool argument is not read. Each raise removes one entry, and ProcessoAtivo goes
        /// false only when that leaves the list empty. On an already empty list the raise simply
        /// sets ProcessoAtivo to false.
        /// </summary>
        public void ProcessadorSincronizacao_OnFimProcesso(bool ativo)
        {
            if (listaProcessosAtivos.Count > 0)
                listaProcessosAtivos.Remove(listaProcessosAtivos.FirstOrDefault());

            if (listaProcessosAtivos.Count == 0)
            {
                ProcessoAtivo = false;
            }
        }

        #region METODOS
        public void Aplicarconfiguracoes(ConfiguracaoGeral configGeral, Banco configBanco)
        {
            // These stored references are what every worker thread later reads, so changes the
            // caller makes to configGeral after this call are visible to the next run.
            this.configuracao = configGeral;
            this.configBanco = configBanco;
            repEmp = new RepositorioEmpresa(configBanco);
            // This replaces the caller's Empresa object with the repository record looked up by
            // its Codigo, so configGeral itself changes.
            configGeral.Empresa = repEmp.ObterEmpresa(configGeral.Empresa.Codigo);
        }

        public void IniciarProcessamento()
        {
            // A run that is still marked active makes this call do nothing; PararProcessamento or
            // the worker's completion must clear the flag first.
            if (ProcessoAtivo) return;

            listaProcessosAtivos.Clear();

            // RelacaoErros is a shared static list. Resetting it here means the error mail at the
            // end of RealizarProcessos reports only this run.
            if (TrayIntegracao.Modelo.DTO.Configuracoes.RelacaoErros == null)
                TrayIntegracao.Modelo.DTO.Configuracoes.RelacaoErros = new List<string>();
            else
                TrayIntegracao.Modelo.DTO.Configuracoes.RelacaoErros.Clear();

            Geral.ContadorRequisicoes = 0;

            // The debug switches replace the task choices only when both Fl_Debug and
            // Fl_Desenvolvimento are set.
            if (ConfigDebug.Fl_Debug)
            {
                if (ConfigDebug.Fl_Desenvolvimento)
                {
                    configuracao.ExportarProdutos = ConfigDebug.Fl_Produtos;
                    configuracao.ImportarClientes = ConfigDebug.Fl_Clientes;
                    configuracao.ImportarPedidos = ConfigDebug.Fl_Pedidos;
                    configuracao.ConfigProduto.ForcarAtualizacao = ConfigDebug.ForcarAtualizacaoProduto;
                    configuracao.ConfigProduto.ForcarAtualizacaoVariacaoes = ConfigDebug.ForcarAtualizacaoVariacao;
                }
            }

            // A thread is created only if at least one task is enabled. Otherwise no entry is
            // added and ProcessoAtivo stays false.
            if (configuracao.ImportarClientes || configuracao.ImportarPedidos || configuracao.ExportarProdutos || configuracao.ConfigProduto.AtualizarEstoque || configuracao.ConfigProduto.AtualizarPreco)
            {
                if (ThreadPrincipal != null)
                    ThreadPrincipal.Abort();
                ThreadPrincipal = new Thread(RealizarProcessos) {IsBackground = true};
                ThreadPrincipal.Start();
                // The entry is added after Start, so the worker is already running when the
                // counter and flag are set.
                listaProcessosAtivos.Add(listaProcessosAtivos.Count + 1);

            }

            if (listaProcessosAtivos.Count > 0)
                ProcessoAtivo = true;

        }
        /// <summary>
        /// Runs the product, order-status and brand actions named by the dictionary keys. Unlike
        /// IniciarProcessamento it does not check which tasks are enabled in the configuration.
        /// </summary>
        public void ProcessarOpcoes(Dictionary<string, object> opcoes)
        {
            if (ProcessoAtivo) return;

            listaProcessosAtivos.Clear();

            if (ThreadPrincipal != null)
                ThreadPrincipal.Abort();
            ThreadPrincipal = new Thread(() => RealizarProcessoOpcoes(opcoes)) {IsBackground = true};
            // This raise happens before the entry is added, so ProcessoAtivo stays true on
            // return while the thread keeps running.
            OnFimProcesso(true);
            // Here the list was just cleared, so this entry is 1 and the worker's single
            // OnFimProcesso(false) brings the count back to 0.
            listaProcessosAtivos.Add(listaProcessosAtivos.Count + 1);
            if (listaProcessosAtivos.Count > 0) ProcessoAtivo = true;
            ThreadPrincipal.Start();
        }

        /// <summary>
        /// Follows the same start sequence as ProcessarOpcoes but has no ProcessoAtivo guard, so it
        /// replaces a running worker. Start failures are rethrown with a Portuguese prefix and the
        /// inner message.
        /// </summary>
        public void ImportarAnunciosExcel(List<ProdutoAnuncio> lista)
        {
            try
            {
                listaProcessosAtivos.Clear();
                if (ThreadPrincipal != null)
                    ThreadPrincipal.Abort();
                ThreadPrincipal = new Thread(() => RealizarImportacao(lista)) { IsBackground = true };
                OnFimProcesso(true);
                listaProcessosAtivos.Add(listaProcessosAtivos.Count + 1);
                if (listaProcessosAtivos.Count > 0)   ProcessoAtivo = true;
                ThreadPrincipal.Start();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao importar/atualizar anúncios via Excel/Arquivo CSV: " + ex.Message);
            }
        }

        /// <summary>
        /// The same sequence applies to image rows. Per-image results reach callers through
        /// OnLogImagem as (index, result) pairs.
        /// </summary>
        public void ImportarImagensProduto(List<ImagemCSV> imagens)
        {
            try
            {
                listaProcessosAtivos.Clear();
                if (ThreadPrincipal != null)
                    ThreadPrincipal.Abort();
                ThreadPrincipal = new Thread(() => RealizarImportacaoImagens(imagens)) { IsBackground = true };
                OnFimProcesso(true);
                listaProcessosAtivos.Add(listaProcessosAtivos.Count + 1);

                if (listaProcessosAtivos.Count > 0) 
                    ProcessoAtivo = true;

                ThreadPrincipal.Start();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao importar/atualizar imagens via Excel/Arquivo CSV: " + ex.Message);
            }
        }
        public void ProcessarAjusteEstoque(List<ListaEstoque> lista)
        {
            try
            {
                // processadorProduto is assigned only inside the worker methods, so this needs an
                // earlier run to have created it; otherwise the call fails on a null reference.
                processadorProduto.ProcessarAjusteEstoque(lista);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region THREADS

        /// <summary>
        /// Processamento principal da integração dos produtos.
        /// </summary>
        private void RealizarProcessos()
        {
            //----- Realizar importação de cliente
            if (configuracao.ImportarClientes)
            {
                // Clients, then orders, then products run one after another on this single thread.
                // A task starts only when the previous one has returned.
                processadorCli = new ProcessadorClientes(configBanco, configuracao);
                processadorCli.OnAcaoCli += ProcessadorCli_onAcaoCli;
                processadorCli.OnLogCli += ProcessadorCli_onLogCli;
                processadorCli.ProcessarClientes();
            }

            //----- Realizar importação de pedido
            if (configuracao.ImportarPedidos)
            {
                processadorPed = new ProcessadorPedidos(configBanco, configuracao);
                processadorPed.OnAcao += ProcessadorPed_OnAcao;
                processadorPed.OnLog += ProcessadorPed_OnLog;
                processadorPed.ProcessarPedidos();
            }

            //----- Realizar integração de produto
            if (configuracao.ExportarProdutos || configuracao.ConfigProduto.AtualizarPreco || configuracao.ConfigProduto.AtualizarEstoque)
            {
                // Price or stock updates alone are enough to create the product processor, even
                // when ExportarProdutos is off.
                processadorProduto = new ProcessadorProdutos(configBanco, configuracao);

                processadorProduto.OnLog += ProcessadorOnLog;
                processadorProduto.OnAcao += ProcessadorOnAcao;
                processadorProduto.IniciarProcesso();
            }

            // Mail goes out only when errors were collected and at least one address is set in
            // configuracao.Emails.
            if (TrayIntegracao.Modelo.DTO.Configuracoes.RelacaoErros.Count > 0 && !string.IsNullOrEmpty(configuracao.Emails))
                MontarEmailParaEnvio();

            // The flag passed here is ignored by the internal handler. What matters is that
            // exactly one entry is removed.
            OnFimProcesso(ProcessoAtivo);
        }

        /// <summary>
        /// Processa processo em Thread seguindo as opções informadas
        /// </summary>
        private void RealizarProcessoOpcoes(object opcoes)
        {
            // The lambda always passes a Dictionary<string, object>, so this cast succeeds. A null
            // dictionary or one with no entries returns before OnFimProcesso is raised, so the
            // entry added by ProcessarOpcoes stays in the list and ProcessoAtivo stays true.
            var dictionary = (Dictionary<string, object>)opcoes;
            if (dictionary == null || dictionary.Count == 0) return;

            // Both processors are built up front whether or not their keys are present, because
            // the loop can need either one.
            processadorProduto = new ProcessadorProdutos(configBanco, configuracao);
            processadorProduto.OnLog += ProcessadorOnLog;
            processadorProduto.OnAcao += ProcessadorOnAcao;
            processadorProduto.OnListaMarcas += ProcessadorOnListaMarcas;
            processadorProduto.OnListaEstoque += ProcessadorOnListaEstoque;

            processadorPed = new ProcessadorPedidos(configBanco, configuracao);
            processadorPed.OnAcao += ProcessadorPed_OnAcao;
            processadorPed.OnLog += ProcessadorPed_OnLog;
            processadorPed.OnListaStatusPed += ProcessadorPed_OnListaStatusPed;

            foreach (var pair in dictionary)
            {
                // The keys are matched exactly, including case. The Produtos value must be a boxed
                // EnumTipoOpcoesProduto or the cast throws. Unknown keys are skipped, and actions
                // run in the dictionary's enumeration order.
                if (pair.Key.Equals("Produtos"))
                    processadorProduto.ProcessarOpcoesProduto((EnumTipoOpcoesProduto)pair.Value);

                if (pair.Key.Equals("StatusPed"))
                    processadorPed.ProcessarOpcoesPedido(dictionary);

                if (pair.Key.Equals("Marcas"))
                    processadorProduto.ListarMarcas();
            }
            // The completion is raised before Abort so the counter and flag are updated while the
            // thread can still run code.
            OnFimProcesso(false);
            ThreadPrincipal.Abort();
        }

        /// <summary>
        /// Realiza a importação dos anúncios dos produtos lidos de um arquivo CSV.
        /// </summary>
        /// <param name="anuncios">CSV Lido</param>
        private void RealizarImportacao(List<ProdutoAnuncio> anuncios)
        {
            processadorProduto = new ProcessadorProdutos(configBanco, configuracao);

            processadorProduto.OnLog += ProcessadorOnLog;
            processadorProduto.OnAcao += ProcessadorOnAcao;
            try
            {
                // The completion and Abort lines run only on success. After a failure the message
                // goes to OnLog, OnFimProcesso is not raised and ProcessoAtivo stays true until
                // PararProcessamento.
                processadorProduto.ImportarAnuncios(anuncios);
                OnFimProcesso(false);
                ThreadPrincipal.Abort();
            }
            catch (Exception ex)
            {
                OnLog?.Invoke(ex.Message);
            }
        }
        private void RealizarImportacaoImagens(List<ImagemCSV> imagens)
        {
            processadorProduto = new ProcessadorProdutos(configBanco, configuracao);

            processadorProduto.OnLog += ProcessadorOnLog;
            processadorProduto.OnAcao += ProcessadorOnAcao;
            processadorProduto.OnImagem += ProcessadorOnLogImagem;
            try
            {
                // This works like RealizarImportacao and adds OnImagem, so each image's result is
                // reported on its own.
                processadorProduto.ImportarImagens(imagens);
                OnFimProcesso(false);
                ThreadPrincipal.Abort();
            }
            catch (Exception ex)
            {
                OnLog?.Invoke(ex.Message);
            }
        }
        #endregion

        public void PararProcessamento()
        {
            try
            {
                // Any exception from Abort is swallowed, so stopping always goes on to clear the
                // list.
                if (ThreadPrincipal != null) ThreadPrincipal.Abort();
            }
            catch { }

            if (listaProcessosAtivos.Count > 0)
                listaProcessosAtivos.Clear();

            // The list was just cleared, so this always sets ProcessoAtivo to false.
            ProcessoAtivo = listaProcessosAtivos.Any();
        }
        #endregion


        #region EVENTOS PROCESSADOR PRODUTO
        private void ProcessadorOnAcao(string mensagem, int quantidade, int total)
        {
            OnProgresso?.Invoke(mensagem, quantidade, total);
        }

        private void ProcessadorOnLog(string mensagem)
        {
            OnLog?.Invoke(mensagem);
        }

        private void ProcessadorOnLogImagem(int index, string resultado)
        {
            OnLogImagem?.Invoke(index, resultado);
        }

        private void ProcessadorOnListaMarcas(string id, string slug, string nome)
        {
            // OnListaMarcas and OnListaEstoque are called directly, without the ?. guard the other
            // relays use, so they need a subscriber before these callbacks fire.
            OnListaMarcas(id, slug, nome);
        }

        private void ProcessadorOnListaEstoque(ListaEstoque estoquePendente)
        {
            OnListaEstoque(estoquePendente);
        }
        #endregion

        #region EVENTOS PROCESSADOR PEDIDO
        private void ProcessadorPed_OnLog(string mensagem)
        {
            OnLogPed?.Invoke(mensagem);
        }

        private void ProcessadorPed_OnAcao(string mensagem, int quantidade, int total)
        {
            OnProcessoPed?.Invoke(mensagem, quantidade, total);
        }
        #endregion

        #region EVENTOS PROCESSADOR CLIENTE
        private void ProcessadorCli_onAcaoCli(string mensagem, int quantidade, int total)
        {
            OnProcessoCli?.Invoke(mensagem, quantidade, total);
        }

        private void ProcessadorCli_onLogCli(string mensagem)
        {
            OnLogCli?.Invoke(mensagem);
        }
        #endregion


        private void ProcessadorPed_OnListaStatusPed(int id, string nome, bool ativo)
        {
            OnListaStatusPed?.Invoke(id, nome, ativo);
        }

        /// <summary>
        /// Monta o email para ser enviado
        /// </summary>
        private void MontarEmailParaEnvio()
        {
            // The recipient list is taken straight from configuracao.Emails. The sender, subject
            // and priority are fixed values.
            var err = new EmailRequestIxvinia
            {
                NomeRemetente = "Integração Loja Virtual",
                Remetente = "suporte@integracao.example",
                Titulo = "Erros na Integração com a Loja Virtual",
                Prioridade = true,
                SolicitarConfirmacao = false,
                ReceberCopia = false,
                Destinatarios = configuracao.Emails
            };

            foreach (string msg in TrayIntegracao.Modelo.DTO.Configuracoes.RelacaoErros)
            {
                // Messages are joined back to back, with no separator added between them.
                err.Mensagem += msg;
            }

            // The returned Task is not awaited, so this method returns at the first await inside
            // EnviarEmailErros and the worker goes on to raise OnFimProcesso. Send results come
            // back later through OnLog.
            EnviarEmailErros(err);
        }

        /// <summary>
        /// Envia email informando os erros que ocorreram
        /// </summary>
        async Task EnviarEmailErros(EmailRequestIxvinia err)
        {
            try
            {
                var gh = new GerenteEmailHelper();
                EmailResponse resp = await gh.EnviaEmail(err);

                // A failed response and a thrown exception are both reported through OnLog and
                // never rethrown, so a mail error cannot end the worker thread.
                if (!resp.IsSucesso)
                    OnLog?.Invoke("Erro ao enviar email de Log? " + resp.Mensagem);
            }
            catch (Exception ex)
            {
                var mensagem = "Erro ao enviar email de Log: " + ex.Message;
                OnLog?.Invoke(mensagem);
            }
        }
    }
}
