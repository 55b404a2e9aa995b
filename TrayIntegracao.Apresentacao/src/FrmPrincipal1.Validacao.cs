/*
 * Holds the main form's helpers for status callbacks, field validation, file picking and saving
 * settings. ProgressoCli, OnLogCli and OnFimProcesso can be called from any thread and re-post
 * themselves to the UI thread before touching controls. ValidarCampos checks either one control,
 * named by its Name, or every field when given an empty string. It records each problem both as an
 * ErrorProvider icon and as a line in the shared Mensagens list. Checks for the ad and image tabs
 * go to ValidarAbaAnuncio and ValidarAbaImagem, which stop at the first problem and show a message
 * box. SalvarConfiguracoes serializes the current configuration to XML and stores it through
 * RepositorioFiltro on the selected connection.
 */
using System;
using System.Windows.Forms;
using TrayIntegracao.Modelo;
using System.IO;
using TrayIntegracao.Processador;
using TrayIntegracao.Repositorio;
using TrayIntegracao.Repositorio.ExecutorSql;

namespace TrayIntegracao.Apresentacao {
    public partial class FrmPrincipal1 : Form {

        /// <summary>
        /// Reports progress as a label text plus a percentage computed with integer division, so
        /// the value is truncated: 7 of 30 gives 700 / 30 = 23. A total of zero resets the bar to 0
        /// instead of dividing by zero. Off the UI thread the call is queued with BeginInvoke, so
        /// the worker does not wait for the repaint.
        /// </summary>
        private void ProgressoCli(string mensagem, int quantidade, int total) {
            if(InvokeRequired) {
                BeginInvoke(new MethodInvoker(() => ProgressoCli(mensagem, quantidade, total)));
            } else {
                LblProcessos.Text = mensagem;
                // Refresh repaints the label and bar at once, so the text changes even if the UI
                // thread is busy before it next pumps paint messages.
                LblProcessos.Refresh();
                if(total == 0)
                    PbProcessos.Value = 0;
                else
                    PbProcessos.Value = (int)((quantidade * 100) / total);
                PbProcessos.Refresh();
            }
        }

        /// <summary>
        /// Adds each log message as a new list item. Calls from worker threads are posted with
        /// BeginInvoke rather than waited on.
        /// </summary>
        private void OnLogCli(string mensagem) {
            if(InvokeRequired) {
                BeginInvoke(new MethodInvoker(() => OnLogCli(mensagem)));
            } else {
                LbxLogPedidos.Items.Add(mensagem);
            }
        }

        /// <summary>
        /// True shows the execution data group and leaves the buttons as they are. False hides the
        /// group and restores the idle state: Executar, the options button and the file button are
        /// enabled, and Parar is disabled.
        /// </summary>
        private void OnFimProcesso(bool processoAtivo) {
            if(InvokeRequired) {
                BeginInvoke(new MethodInvoker(() => OnFimProcesso(processoAtivo)));
            } else {
                GbxDadosExec.Visible = processoAtivo;
                if(!processoAtivo) {
                    BtnExecutar.Enabled = true;
                    BtnParar.Enabled = false;
                    BtnProcOpcoes.Enabled = true;
                    BtnProcArq.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Handler for the additional-settings form's action event; it replaces the form's
        /// ConfigAdd reference with the object received.
        /// </summary>
        private void FrmConfigAdd_OnAcao(ConfiguracoesAdicionais _configAdd) {
            ConfigAdd = _configAdd;
        }

        /// <summary>
        /// Does nothing when no connection is selected. If the connection test passes, it loads
        /// platforms, companies and platform settings in that order, then runs the Firebird check
        /// for Firebird servers and the SQL Server check for any other type. An exception in any
        /// step skips the steps after it and is shown as an error box. A failed test only shows a
        /// warning.
        /// </summary>
        private void ChecarConexoes() {
            if(CbxConexoes.SelectedItem == null)
                return;
            var banco = CbxConexoes.SelectedItem as Banco;
            var repo = new RepositorioBase(banco);
            if(repo.TestarConexao()) {
                try {
                    CarregarPlataformas(banco);
                    CarregarEmpresas(banco);
                    CarregarConfigPlataforma();
                    // The Executor is built on the same Banco that was just tested, so the
                    // server-specific checks use that connection.
                    var exec = new Executor(banco);
                    if(banco.TipoServidor == TipoBanco.Firebird) {
                        VerificarFirebird(exec);
                    } else {
                        VerificarSQLServer(exec);
                    }
                } catch(Exception ex) {
                    MessageBox.Show(ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else {
                MessageBox.Show("Falha na conexão com banco de dados!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// _campo is a control's Name; an empty string means full validation, and it must not be
        /// null because Equals is called on it. Mensagens and the ErrorProvider are cleared first,
        /// so only problems found by this call remain. Returns true only when no message was added.
        /// </summary>
        private bool ValidarCampos(string _campo) {
            Mensagens.Clear();
            ProviderError.Clear();

            // Ad-tab fields are handed to ValidarAbaAnuncio and its result is returned at once,
            // skipping every check below. BtnCarregar is turned into an empty string so that the
            // whole ad tab is checked.
            if(_campo.Equals(TxtPastaExcel.Name) || _campo.Equals(TxtArquivo.Name) || _campo.Equals(BtnCarregar.Name))
                return ValidarAbaAnuncio(_campo.Equals(BtnCarregar.Name) ? string.Empty : _campo);

            #region Conexões
            // Each block runs when its control is the one named or on full validation. It sets the
            // icon text and then copies that same text into Mensagens, so the list matches the
            // icons.
            if(_campo.Equals(CbxConexoes.Name) || string.IsNullOrEmpty(_campo)) {
                // An empty list and a list with no selection are reported with different messages.
                if(CbxConexoes.Items.Count == 0) {
                    ProviderError.SetError(CbxConexoes, "Nenhumm conexão informada!");
                    Mensagens.Add(ProviderError.GetError(CbxConexoes));
                } else {
                    if(CbxConexoes.SelectedItem == null) {
                        ProviderError.SetError(CbxConexoes, "Nenhuma conexão selecionada!");
                        Mensagens.Add(ProviderError.GetError(CbxConexoes));
                    }
                }
            }
            #endregion

            #region Empresa
            if(_campo.Equals(CbxEmpresas.Name) || string.IsNullOrEmpty(_campo)) {
                // The company combo is treated as not loaded when it has no DataSource, rather
                // than by counting its items.
                if(CbxEmpresas.DataSource == null) {
                    ProviderError.SetError(CbxEmpresas, "Nenhuma Empresa informada!");
                    Mensagens.Add(ProviderError.GetError(CbxEmpresas));
                } else {
                    if(CbxEmpresas.SelectedItem == null) {
                        ProviderError.SetError(CbxEmpresas, "Nenhuma empresa selecionada!");
                        Mensagens.Add(ProviderError.GetError(CbxEmpresas));
                    }
                }
            }
            #endregion

            #region Posição Transação
            // Blank, non-numeric and zero are each rejected with their own message. Negative
            // numbers such as "-3" parse and are not zero, so they pass.
            if(_campo.Equals(TxtPosicao.Name) || string.IsNullOrEmpty(_campo)) {
                int valor;
                if(string.IsNullOrEmpty(TxtPosicao.Text) || string.IsNullOrWhiteSpace(TxtPosicao.Text)) {
                    ProviderError.SetError(TxtPosicao, "Informe a posição para marcar transação!");
                    Mensagens.Add(ProviderError.GetError(TxtPosicao));
                } else {
                    if(!int.TryParse(TxtPosicao.Text, out valor)) {
                        ProviderError.SetError(TxtPosicao, "Posição da Transação inválida!");
                        Mensagens.Add(ProviderError.GetError(TxtPosicao));
                    } else {
                        if(valor == 0) {
                            ProviderError.SetError(TxtPosicao, "Posição da Transação não pode ser zero!");
                            Mensagens.Add(ProviderError.GetError(TxtPosicao));
                        }
                    }
                }
            }
            #endregion

            #region Intervalo Execução
            if(_campo.Equals(TxtIntervalo.Name) || string.IsNullOrEmpty(_campo)) {
                // A blank box is first filled with "1", so an empty interval is never an error.
                // TryParse writes straight into the intervalo field, which changes even when only
                // this control is validated, and becomes 0 if parsing fails.
                if(string.IsNullOrEmpty(TxtIntervalo.Text) || string.IsNullOrWhiteSpace(TxtIntervalo.Text))
                    TxtIntervalo.Text = "1";
                if(!int.TryParse(TxtIntervalo.Text, out intervalo)) {
                    ProviderError.SetError(TxtIntervalo, "Intervalo de execução inválido!");
                    Mensagens.Add(ProviderError.GetError(TxtIntervalo));
                }
            }
            #endregion

            #region Abas TRAY

            // Scratch target for the TryParse calls below; only success or failure is used, and
            // the parsed numbers are discarded.
            var value = 0;

            #region Id Loja Virtual
            // The store id, API URL and Code Auth checks also run when the save button is named,
            // so validating for BtnSalvar covers the API connection fields.
            if(_campo.Equals(TxtIdLoja.Name) || _campo.Equals(BtnSalvar.Name) || string.IsNullOrEmpty(_campo)) {
                if(!int.TryParse(TxtIdLoja.Text, out value)) {
                    ProviderError.SetError(TxtIdLoja, "Id da Loja virtual não é um número válido");
                    Mensagens.Add(ProviderError.GetError(TxtIdLoja));
                }
            }
            #endregion

            #region Url da API
            // Only a blank value is rejected; the URL's format is not checked.
            if(_campo.Equals(TxtUrlApi.Name) || _campo.Equals(BtnSalvar.Name) || string.IsNullOrEmpty(_campo)) {
                if(string.IsNullOrEmpty(TxtUrlApi.Text) || string.IsNullOrWhiteSpace(TxtUrlApi.Text)) {
                    ProviderError.SetError(TxtUrlApi, "Para usar Comunicação pela API, informe a URL da mesma!");
                    Mensagens.Add(ProviderError.GetError(TxtUrlApi));
                }
            }
            #endregion

            #region Code Auth
            if(_campo.Equals(TxtCodeAuth.Name) || _campo.Equals(BtnSalvar.Name) || string.IsNullOrEmpty(_campo)) {
                if(string.IsNullOrEmpty(TxtCodeAuth.Text) || string.IsNullOrWhiteSpace(TxtCodeAuth.Text)) {
                    ProviderError.SetError(TxtCodeAuth, "Para usar Comunicação pela API, informe o Code Auth da API!");
                    Mensagens.Add(ProviderError.GetError(TxtCodeAuth));
                }
            }
            #endregion

            #region Email
            if(_campo.Equals(TxtEmail.Name) || string.IsNullOrEmpty(_campo)) {
                if(!string.IsNullOrEmpty(TxtEmail.Text)) {
                    var emails = TxtEmail.Text.Split(',');
                    foreach(var email in emails) {
                        if(!Geral.ValidarEmail(email)) {
                            ProviderError.SetError(TxtEmail, "Endereço de e-mail " + email + " é inválido!");
                            Mensagens.Add(ProviderError.GetError(TxtEmail));
                        }
                    }
                }
            }
            #endregion

            #region Lista Preço Preferencial
            if(_campo.Equals(TxtListaPrecoPreferencial.Name) || string.IsNullOrEmpty(_campo)) {
                if(!int.TryParse(TxtListaPrecoPreferencial.Text, out value)) {
                    ProviderError.SetError(TxtListaPrecoPreferencial, "Lista Preço Preferencial inválida!");
                    Mensagens.Add(ProviderError.GetError(TxtListaPrecoPreferencial));
                }
            }
            #endregion

            #region Fator Multiplicador
            // On success the text is rewritten with "N9": nine decimals and group separators in
            // the current culture, so "2" becomes "2.000000000" under en-US. The default decimal
            // parse accepts group separators, so the rewritten text passes the next validation.
            if(_campo.Equals(TxtFatorMultiplicador.Name) || string.IsNullOrEmpty(_campo)) {
                decimal fator;
                if(!decimal.TryParse(TxtFatorMultiplicador.Text, out fator)) {
                    ProviderError.SetError(TxtFatorMultiplicador, "Fator Multiplicador de Preços ínválido!");
                    Mensagens.Add(ProviderError.GetError(TxtFatorMultiplicador));
                } else
                    TxtFatorMultiplicador.Text = fator.ToString("N9");
            }
            #endregion

            #region Promoção
            // Promotion list and dates are checked only while ChkPromocao is ticked; otherwise
            // they are skipped even on full validation.
            if(ChkPromocao.Checked) {

                #region Lista Promoção
                if(_campo.Equals(TxtLista.Name) || string.IsNullOrEmpty(_campo)) {
                    if(!int.TryParse(TxtLista.Text, out value)) {
                        ProviderError.SetError(TxtLista, "Código da Lista de Promoção inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtLista));
                    }
                }
                #endregion

                #region Data válida Inicial
                if(_campo.Equals(MskValIni.Name) || string.IsNullOrEmpty(_campo)) {
                    DateTime data;
                    // MaskCompleted rejects partly typed dates. DateTime.TryParse, in the current
                    // culture, then rejects complete but impossible ones such as 31/02/2020. Both
                    // cases give the same message.
                    if(!MskValIni.MaskCompleted) {
                        ProviderError.SetError(MskValIni, "Data Validade Inicial da Promoção inválida!");
                        Mensagens.Add(ProviderError.GetError(MskValIni));
                    } else {
                        if(!DateTime.TryParse(MskValIni.Text, out data)) {
                            ProviderError.SetError(MskValIni, "Data Validade Inicial da Promoção inválida!");
                            Mensagens.Add(ProviderError.GetError(MskValIni));
                        }
                    }
                }
                #endregion

                #region Data válida Final
                if(_campo.Equals(MskValFim.Name) || string.IsNullOrEmpty(_campo)) {
                    DateTime data;
                    if(!MskValFim.MaskCompleted) {
                        ProviderError.SetError(MskValFim, "Data Validade Final da Promoção inválida!");
                        Mensagens.Add(ProviderError.GetError(MskValFim));
                    } else {
                        if(!DateTime.TryParse(MskValFim.Text, out data)) {
                            ProviderError.SetError(MskValFim, "Data Validade Final da Promoção inválida!");
                            Mensagens.Add(ProviderError.GetError(MskValFim));
                        }
                    }
                }
                #endregion
            }
            #endregion Promoção

            #region Categoria
            // The promotional category is outside the promotion block, so it is checked even when
            // ChkPromocao is unticked.
            if(_campo.Equals(TxtCatPromocao.Name) || string.IsNullOrEmpty(_campo)) {
                if(!int.TryParse(TxtCatPromocao.Text, out value)) {
                    ProviderError.SetError(TxtCatPromocao, "Categoria Promocional inválida!");
                    Mensagens.Add(ProviderError.GetError(TxtCatPromocao));
                }
            }
            #endregion

            #region Imagens
            // The image URL is required only while ChkImagem is ticked, and only blankness is
            // checked.
            if(ChkImagem.Checked) {
                if(_campo.Equals(TxtUrlImagens.Name) || string.IsNullOrEmpty(_campo)) {
                    if(string.IsNullOrEmpty(TxtUrlImagens.Text) || string.IsNullOrWhiteSpace(TxtUrlImagens.Text)) {
                        ProviderError.SetError(TxtUrlImagens, "Informe a URL das imagens dos produtos");
                        Mensagens.Add(ProviderError.GetError(TxtUrlImagens));
                    }
                }
            }
            #endregion Imagens

            #region Pedido
            // The order fields below are checked only while ChkPedidos is ticked.
            if(ChkPedidos.Checked) {
                #region Status Pedido Loja Virtual
                if(_campo.Equals(TxtStatusPed.Name) || string.IsNullOrEmpty(_campo)) {
                    if(string.IsNullOrEmpty(TxtStatusPed.Text) || string.IsNullOrWhiteSpace(TxtStatusPed.Text)) {
                        ProviderError.SetError(TxtStatusPed, "Informe o Status do Pedido a importar da loja virtual!");
                        Mensagens.Add(ProviderError.GetError(TxtStatusPed));
                    }
                }
                #endregion

                #region Data Pedido Inicial
                // The first test looks at the control's own Name rather than at _campo. In
                // practice this date is checked on full validation, not when this control alone is
                // named, unless its Name is empty.
                if(string.IsNullOrEmpty(MskDtPedIni.Name) || string.IsNullOrEmpty(_campo)) {
                    // The untouched mask text "__/__/____" means the date was left blank, which is
                    // allowed. Only a date the user started typing is checked.
                    if(!MskDtPedIni.Text.Equals("__/__/____")) {
                        DateTime data;
                        if(!MskDtPedIni.MaskCompleted) {
                            ProviderError.SetError(MskDtPedIni, "Data Inicial do Pedido inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtPedIni));
                        } else {
                            if(!DateTime.TryParse(MskDtPedIni.Text, out data)) {
                                ProviderError.SetError(MskDtPedIni, "Data Inicial do Pedido inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtPedIni));
                            }
                        }
                    }
                }
                #endregion

                #region Data Pedido Final
                if(string.IsNullOrEmpty(MskDtPedFim.Name) || string.IsNullOrEmpty(_campo)) {
                    if(!MskDtPedFim.Text.Equals("__/__/____")) {
                        DateTime data;
                        if(!MskDtPedFim.MaskCompleted) {
                            ProviderError.SetError(MskDtPedFim, "Data Final do Pedido inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtPedFim));
                        } else {
                            if(!DateTime.TryParse(MskDtPedFim.Text, out data)) {
                                ProviderError.SetError(MskDtPedFim, "Data Final do Pedido inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtPedFim));
                            }
                        }
                    }
                }
                #endregion

                #region Status Pedido Importado
                // A blank box becomes "0", which parses, so zero is accepted here. Only
                // non-numeric text fails.
                if(_campo.Equals(TxtCodStatusPedImp.Name) || string.IsNullOrEmpty(_campo)) {
                    if(string.IsNullOrEmpty(TxtCodStatusPedImp.Text) || string.IsNullOrWhiteSpace(TxtCodStatusPedImp.Text))
                        TxtCodStatusPedImp.Text = "0";
                    if(!int.TryParse(TxtCodStatusPedImp.Text, out value)) {
                        ProviderError.SetError(TxtCodStatusPedImp, "Código Status Pedido Importado inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodStatusPedImp));
                    }
                }
                #endregion

                #region Status Pedido Gerado Ixvinia
                // A blank box becomes "0" and is then rejected by the tmp <= 0 test, so this code
                // is in effect required and must be positive. Non-numeric text leaves tmp at 0, so
                // both checks fire and the same message is added twice.
                if(_campo.Equals(TxtCodStatusPedIxvinia.Name) || string.IsNullOrEmpty(_campo)) {
                    if(string.IsNullOrEmpty(TxtCodStatusPedIxvinia.Text) || string.IsNullOrWhiteSpace(TxtCodStatusPedIxvinia.Text))
                        TxtCodStatusPedIxvinia.Text = "0";
                    int tmp;
                    if(!int.TryParse(TxtCodStatusPedIxvinia.Text, out tmp)) {
                        ProviderError.SetError(TxtCodStatusPedIxvinia, "Código Status Pedido Gerado inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodStatusPedIxvinia));
                    }
                    if(tmp <= 0) {
                        ProviderError.SetError(TxtCodStatusPedIxvinia, "Código Status Pedido Gerado inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodStatusPedIxvinia));
                    }
                }
                #endregion

                #region Código Operação Fiscal
                // Zero means no fiscal operation was given. Non-numeric text adds both the
                // invalid-code and the please-inform messages, because a failed parse leaves tmp
                // at 0. Negative codes pass.
                if(_campo.Equals(TxtCodOperacao.Name) || string.IsNullOrEmpty(_campo)) {
                    if(string.IsNullOrEmpty(TxtCodOperacao.Text) || string.IsNullOrWhiteSpace(TxtCodOperacao.Text))
                        TxtCodOperacao.Text = "0";
                    int tmp;
                    if(!int.TryParse(TxtCodOperacao.Text, out tmp)) {
                        ProviderError.SetError(TxtCodOperacao, "Código Operação Fiscal Inválido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodOperacao));
                    }
                    if(tmp == 0) {
                        ProviderError.SetError(TxtCodOperacao, "Informe o Código da Operação Fiscal do Pedido!");
                        Mensagens.Add(ProviderError.GetError(TxtCodOperacao));
                    }
                }
                #endregion

            }
            #endregion Pedido

            #region Cliente 
            // The client-import dates follow the same rules as the order dates: the control-Name
            // test, the blank mask allowed, then mask and parse checks.
            if(ChkClientes.Checked) {
                #region Data Pedido Inicial
                if(string.IsNullOrEmpty(MskDtCliIni.Name) || string.IsNullOrEmpty(_campo)) {
                    if(!MskDtCliIni.Text.Equals("__/__/____")) {
                        DateTime data;
                        if(!MskDtCliIni.MaskCompleted) {
                            ProviderError.SetError(MskDtCliIni, "Data Inicial do Pedido pelo cliente inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtCliIni));
                        } else {
                            if(!DateTime.TryParse(MskDtCliIni.Text, out data)) {
                                ProviderError.SetError(MskDtCliIni, "Data Inicial do Pedido pelo cliente inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtCliIni));
                            }
                        }
                    }
                }
                #endregion

                #region Data Pedido Final
                if(string.IsNullOrEmpty(MskDtCliFim.Name) || string.IsNullOrEmpty(_campo)) {
                    if(!MskDtCliFim.Text.Equals("__/__/____")) {
                        DateTime data;
                        if(!MskDtCliFim.MaskCompleted) {
                            ProviderError.SetError(MskDtCliFim, "Data Final do Pedido pelo cliente inválida!");
                            Mensagens.Add(ProviderError.GetError(MskDtCliFim));
                        } else {
                            if(!DateTime.TryParse(MskDtCliFim.Text, out data)) {
                                ProviderError.SetError(MskDtCliFim, "Data Final do Pedido pelo cliente inválida!");
                                Mensagens.Add(ProviderError.GetError(MskDtCliFim));
                            }
                        }
                    }
                }
                #endregion

                // The order status for client import is required while ChkClientes is ticked; only
                // blankness is checked.
                if(_campo.Equals(TxtCliStatusPed.Name) || string.IsNullOrEmpty(_campo)) {
                    if(string.IsNullOrEmpty(TxtCliStatusPed.Text) || string.IsNullOrWhiteSpace(TxtCliStatusPed.Text)) {
                        ProviderError.SetError(TxtCliStatusPed, "Informe o Status do Pedido a importar pelo cliente da loja virtual!");
                        Mensagens.Add(ProviderError.GetError(TxtCliStatusPed));
                    }
                }
            }
            #endregion

            // On full validation with orders or clients enabled, ConfigAddCli.TipoCli must be one
            // or more uppercase ASCII letters: "PF" passes, while "pf", "P1" and "" fail. No
            // control holds this value, so the text goes only to Mensagens, with no icon.
            if(ChkPedidos.Checked || ChkClientes.Checked) {
                if(string.IsNullOrEmpty(_campo)) {
                    if(!System.Text.RegularExpressions.Regex.IsMatch(ConfigAddCli.TipoCli, "^[A-Z]+$"))
                        Mensagens.Add("Tipo de Entidade inválido. Não pode ficar em branco e só são permitidas letras!");
                }
            }

            #endregion

            // The result depends only on whether any message was collected above.
            if(Mensagens.Count > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Unlike ValidarCampos, this stops at the first problem, shows a message box, moves focus
        /// to the field and returns false. The sheet-name field is required only when the Excel
        /// option is selected.
        /// </summary>
        private bool ValidarAbaAnuncio(string campo) {
            if(campo.Equals(TxtPastaExcel.Name) || string.IsNullOrEmpty(campo)) {
                if(RbExcel.Checked) {
                    if(string.IsNullOrEmpty(TxtPastaExcel.Text)) {
                        MessageBox.Show("Informe o nome da Pasta (Aba e/ou Planilha) do Arquivo!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TxtPastaExcel.Focus();
                        return false;
                    }
                }
            }
            // The file is checked in order: not blank, exists on disk, then extension. The
            // extension is compared in uppercase, so "plan.Xlsx" passes. XLS, XLSX and CSV are all
            // accepted whichever option is selected.
            if(campo.Equals(TxtArquivo.Name) || string.IsNullOrEmpty(campo)) {
                if(string.IsNullOrEmpty(TxtArquivo.Text)) {
                    MessageBox.Show("Informe o arquivo para ser carregado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtArquivo.Focus();
                    return false;
                }
                if(!File.Exists(TxtArquivo.Text)) {
                    MessageBox.Show("Arquivo não encontrado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtArquivo.Focus();
                    return false;
                }
                var fileInfo = new FileInfo(TxtArquivo.Text);
                if(!fileInfo.Extension.ToUpper().Equals(".XLS") && !fileInfo.Extension.ToUpper().Equals(".XLSX") && !fileInfo.Extension.ToUpper().Equals(".CSV")) {
                    MessageBox.Show("Arquivo com extensão não permitida! Apenas extensões XLS, XLSX ou CSV são permitidos", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtArquivo.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same blank, exists and extension checks as the ad tab, applied to the image file box.
        /// Excel extensions pass here even though ObterArquivoImg offers only CSV in its filter.
        /// </summary>
        private bool ValidarAbaImagem(string campo) {
            if(campo.Equals(TxtImgArquivo.Name) || string.IsNullOrEmpty(campo)) {
                if(string.IsNullOrEmpty(TxtImgArquivo.Text)) {
                    MessageBox.Show("Informe o arquivo para ser carregado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtImgArquivo.Focus();
                    return false;
                }
                if(!File.Exists(TxtImgArquivo.Text)) {
                    MessageBox.Show("Arquivo não encontrado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtImgArquivo.Focus();
                    return false;
                }
                var fileInfo = new FileInfo(TxtImgArquivo.Text);
                if(!fileInfo.Extension.ToUpper().Equals(".XLS") && !fileInfo.Extension.ToUpper().Equals(".XLSX") && !fileInfo.Extension.ToUpper().Equals(".CSV")) {
                    MessageBox.Show("Arquivo com extensão não permitida! Apenas extensões XLS, XLSX ou CSV são permitidos", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TxtImgArquivo.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The dialog's filter follows the selected option: CSV when RbArquivoCSV is checked,
        /// otherwise Excel. RestoreDirectory puts the process's current directory back after the
        /// dialog closes. The chosen path is copied only on OK, but focus returns to the box either
        /// way.
        /// </summary>
        private void ObterArquivo() {
            var openFile = new OpenFileDialog {
                Title = "Selecione o arquivo desejado...",
                RestoreDirectory = true
            };
            if(RbArquivoCSV.Checked)
                openFile.Filter = "Arquivos Separados por Ponto-e-Vírgula (;) (*.csv)|*.csv";
            else
                openFile.Filter = "Arquivo Excel(*.xls, *.xlsx)|*.xls; *.xlsx";
            if(openFile.ShowDialog() == DialogResult.OK)
                TxtArquivo.Text = openFile.FileName;
            TxtArquivo.Focus();
        }

        /// <summary>
        /// The image picker always filters for CSV. As with the ad picker, the path is written only
        /// on OK.
        /// </summary>
        private void ObterArquivoImg() {
            var openFile = new OpenFileDialog {
                Title = "Selecione o arquivo desejado...",
                RestoreDirectory = true,
                Filter = "Arquivos Separados por Ponto-e-Vírgula (;) (*.csv)|*.csv"
            };
            if(openFile.ShowDialog() == DialogResult.OK)
                TxtImgArquivo.Text = openFile.FileName;
            TxtImgArquivo.Focus();
        }

        /// <summary>
        /// Nothing is saved unless PreencherDadosConfiguracao returns true. The configuration is
        /// serialized to XML first, then the platform code is taken from the combo. That code
        /// becomes the Filtro's Programa key and the XML its Registro.
        /// </summary>
        private void SalvarConfiguracoes() {
            if(!PreencherDadosConfiguracao())
                return;

            var strConfig = Configuracao.ToXmlString();
            // SelectedValue is cast straight to int, so the platform combo must have a value
            // selected. This cast and the serialization run outside the try below, so exceptions
            // from them are not turned into the error box.
            Modelo.DTO.Configuracoes.CodPlataforma = (int)CbxPlataforma.SelectedValue;
            var filtro = new Filtro {
                Programa = Modelo.DTO.Configuracoes.CodPlataforma.ToString(),
                Registro = strConfig
            };
            var banco = CbxConexoes.SelectedItem as Banco;

            try {
                #region Salvando
                // The repository is built on the selected connection; any exception while saving
                // is shown with the message in a second line.
                var repoFiltro = new RepositorioFiltro(banco);
                repoFiltro.SalvarFiltro(filtro);
                #endregion
            } catch(Exception ex) {
                MessageBox.Show("Ocorreram problemas ao salvar a configuração." + Environment.NewLine + ex.Message, "Erro",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
