/*
 * Writes general log entries to one text file per weekday under the application's "Log" folder,
 * and also collects each written entry in the shared Configuracoes.RelacaoErros list. GravarLog
 * picks the path from today's weekday and asks ArquivoEhDeHoje whether the file's first line
 * carries today's date. Only then does it keep the old text via LeituraArquivoLog, and it rewrites
 * the file with the new entry at the end. A file left from the same weekday of an earlier week is
 * therefore replaced on the first write of the day. The instance fields hold the folder and path
 * for the call in progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TrayIntegracao.Modelo;
using TrayIntegracao.Modelo.DTO;

namespace TrayIntegracao.Repositorio
{
    public class GravadorLog
    {
        #region Propriedades em comum

        /// <summary>
        /// Set by GravarLog on each call, built from DiretorioGravacao, which CriarDiretorio fills.
        /// </summary>
        private string CaminhoArquivo;
        private string DiretorioGravacao;

        #endregion

        public GravadorLog()
        {

        }

        /// <summary>
        /// Gravar arquivo de log
        /// </summary>
        public string GravarLog(string mensagem)
        {
            try
            {
                this.CaminhoArquivo = string.Empty;
                // CriarDiretorio fills DiretorioGravacao, which the switch below joins with the
                // weekday value, so it must run before the path is built.
                this.CriarDiretorio();

                // Each weekday maps to a file named after its Semana value; on a Friday, for
                // example, the path is the Log folder plus the Sexta value plus ".txt".
                switch (DateTime.Now.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Segunda);
                        break;
                    case DayOfWeek.Tuesday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Terca);
                        break;
                    case DayOfWeek.Wednesday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Quarta);
                        break;
                    case DayOfWeek.Thursday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Quinta);
                        break;
                    case DayOfWeek.Friday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Sexta);
                        break;
                    case DayOfWeek.Saturday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Sabado);
                        break;
                    case DayOfWeek.Sunday:
                        CaminhoArquivo = string.Format("{0}{1}.txt", this.DiretorioGravacao, Semana.Domingo);
                        break;
                    default:
                        CaminhoArquivo = this.DiretorioGravacao + "DiaNaoDefinido.txt";
                        break;
                }

                StringBuilder sbLog = new StringBuilder();

                // When the file already holds today's entries, the new entry goes after them;
                // otherwise only the new entry is written and the older content is discarded.
                if (ArquivoEhDeHoje(CaminhoArquivo))
                {
                    String textoExistente = LeituraArquivoLog(CaminhoArquivo);

                    mensagem = ObterMensagem(mensagem);
                    sbLog.Append(mensagem);
                    mensagem = textoExistente + mensagem;
                }
                else
                {
                    mensagem = ObterMensagem(mensagem);
                    sbLog.Append(mensagem);
                }

                // Opening StreamWriter with a path truncates the file, so the text assembled above
                // becomes the file's whole new content.
                using (StreamWriter sw = new StreamWriter(CaminhoArquivo))
                {
                    sw.Write(mensagem);
                    sw.Close();
                }

                // The list is created on first use and receives every successfully written entry,
                // already formatted with date and time; nothing here ever removes entries.
                if (Configuracoes.RelacaoErros == null) Configuracoes.RelacaoErros = new List<string>();
                Configuracoes.RelacaoErros.Add(sbLog.ToString());

                return sbLog.ToString();
            }
            catch (Exception ex)
            {
                // Errors are returned as text, not thrown. Because mensagem is reassigned above, a
                // late failure returns the formatted entry instead of the raw message. That entry
                // may be preceded by the file's previous content.
                string retorno = "Erro ao gravar arquivo de log. " + ex.Message + " - Mensagem: " + mensagem;

                return retorno;
            }
        }

        /// <summary>
        /// Cria o diretório de gravação do Log.
        /// </summary>
        private void CriarDiretorio()
        {
            // The folder path ends in a backslash so the weekday file name can be appended
            // directly.
            this.DiretorioGravacao = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\";
            if (!Directory.Exists(this.DiretorioGravacao))
            {
                Directory.CreateDirectory(this.DiretorioGravacao);
            }
        }

        /// <summary>
        /// Obter mensagem a ser gravada no log
        /// </summary>
        /// <param name="mensagem"> Descrição da mensagem que será gravada.</param>
        private static string ObterMensagem(string mensagem)
        {
            // Same layout as the list writer without the type field: "Data: <short date> <short
            // time> - Mensagem: <text>" plus a newline. The leading date is what ArquivoEhDeHoje
            // matches on the next call.
            return "Data: " + DateTime.Now.ToShortDateString() + " "
                + DateTime.Now.ToShortTimeString() + " - Mensagem: " + mensagem + Environment.NewLine;
        }

        /// <summary>
        /// Metodo que descobre se o arquivo foi criado hoje.
        /// </summary>
        private static bool ArquivoEhDeHoje(string caminhoArquivo)
        {
            try
            {
                // Decides between appending and overwriting; errors from opening or reading the
                // file are rethrown as ApplicationException with the original message only.
                if (File.Exists(caminhoArquivo))
                {
                    StreamReader CopiaDadosArq = new StreamReader(caminhoArquivo);
                    string ler = CopiaDadosArq.ReadLine();
                    CopiaDadosArq.Close();
                    CopiaDadosArq.Dispose();

                    // This is a substring match on the first line only. An existing but empty file
                    // makes ReadLine return null and counts as not from today.
                    if (ler != null && ler.Contains(DateTime.Now.ToShortDateString()))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }


        /// <summary>
        /// Ler arquivo
        /// </summary>
        private static string LeituraArquivoLog(string caminhoArquivo)
        {
            try
            {
                // Returns an empty string when the file is absent; read errors are rethrown as
                // ApplicationException with the original message only.
                if (File.Exists(caminhoArquivo))
                {
                    StreamReader sr = new StreamReader(caminhoArquivo);
                    string texto = sr.ReadToEnd();
                    sr.Close();
                    sr.Dispose();
                    return texto;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
    }
}
