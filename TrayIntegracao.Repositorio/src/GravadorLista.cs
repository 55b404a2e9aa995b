/*
 * Appends timestamped entries to one text file per list type and weekday under the application's
 * "Lista" folder, and also writes standalone files under "Arquivos". GravarLista gets the folder
 * from CriarDiretorio and the path from ObterNomeArquivo. It then asks ArquivoEhDeHoje whether to
 * keep the existing text, read by LeituraArquivo, or start over. As a result each weekday file
 * holds only the current day's entries and is overwritten when the same weekday comes round again.
 * The two static fields hold the last folder and path computed, and every caller of the class
 * shares them.
 */
using System;
using System.IO;
using System.Text;
using TrayIntegracao.Modelo;

namespace TrayIntegracao.Repositorio
{
    public static class GravadorLista
    {
        #region propriedades estaticas
        /// <summary>
        /// Path of the list file chosen by the latest GravarLista call; it is reassigned on every
        /// call.
        /// </summary>
        private static string CaminhoArquivo;
        private static string DiretorioGravacao;
        #endregion

        /// <summary>
        /// Gravar arquivo com a relação de produtos que foram enviados pelo snapshop
        /// </summary>
        public static string GravarLista(string _linha, TipoLista _tipoLista)
        {
            try
            {
                // Returns only the newly formatted entry, not the whole file. Any failure,
                // including I/O errors wrapped by ArquivoEhDeHoje, comes back as an error message
                // string instead of an exception, so callers must inspect the text.
                DiretorioGravacao = CriarDiretorio("Lista");
                CaminhoArquivo = ObterNomeArquivo(DiretorioGravacao, _tipoLista);

                StringBuilder sbLog = new StringBuilder();

                // A file written today has today's date on its first line, so a match keeps the
                // day's entries and appends the new one. Otherwise the file is missing or left
                // from the same weekday of an earlier week, and it is replaced by the new entry
                // alone.
                if (ArquivoEhDeHoje(CaminhoArquivo))
                {
                    String textoExistente = LeituraArquivo(CaminhoArquivo);

                    _linha = ObterMensagem(_linha, _tipoLista);
                    sbLog.Append(_linha);
                    _linha = textoExistente + _linha;
                }
                else
                {
                    _linha = ObterMensagem(_linha, _tipoLista);
                    sbLog.Append(_linha);
                }

                // StreamWriter opened with just a path truncates the file, so the full text built
                // above is written back in one pass.
                using (StreamWriter sw = new StreamWriter(CaminhoArquivo))
                {
                    sw.Write(_linha);
                    sw.Close();
                }

                return sbLog.ToString();
            }
            catch (Exception ex)
            {
                string retorno = "Erro ao gravar lista de envio de " + Enum.GetName(typeof(TipoLista), _tipoLista) + ". " + ex.Message;

                return retorno;
            }
        }

        /// <summary>
        /// Cria o diretório de gravação do Log.
        /// </summary>
        public static string CriarDiretorio(string _pasta)
        {
            // The returned path ends in a backslash so ObterNomeArquivo can append the file name
            // directly; CreateDirectory runs only when the folder is missing.
            string diretorioGravacao = AppDomain.CurrentDomain.BaseDirectory + "\\" + _pasta + "\\";

            if (!Directory.Exists(diretorioGravacao))
            {
                Directory.CreateDirectory(diretorioGravacao);
            }

            return diretorioGravacao;
        }

        public static string ObterNomeArquivo(string _diretorio, TipoLista _tipoLista)
        {
            string caminhoArquivo = string.Empty;
            // The file name joins the enum name of the list type with the Semana value for today's
            // weekday. For example, TipoLista.Estoque on a Monday gives the directory, then
            // "Estoque", then the Segunda value, then ".txt". The switch covers all seven
            // DayOfWeek values.
            string tipoLista = Enum.GetName(typeof(TipoLista), _tipoLista);

            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Segunda);
                    break;
                case DayOfWeek.Tuesday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Terca);
                    break;
                case DayOfWeek.Wednesday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Quarta);
                    break;
                case DayOfWeek.Thursday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Quinta);
                    break;
                case DayOfWeek.Friday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Sexta);
                    break;
                case DayOfWeek.Saturday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Sabado);
                    break;
                case DayOfWeek.Sunday:
                    caminhoArquivo = string.Format("{0}{1}{2}.txt", _diretorio, tipoLista, Semana.Domingo);
                    break;
            }

            return caminhoArquivo;
        }

        /// <summary>
        /// Metodo que descobre se o arquivo foi criado hoje.
        /// </summary>
        public static bool ArquivoEhDeHoje(string caminhoArquivo)
        {
            try
            {
                // A missing file, or an empty one where ReadLine returns null, counts as not from
                // today. The date test is a substring match on the first line in the current
                // culture's short date format. Read errors are rethrown as ApplicationException
                // carrying only the original message.
                if (File.Exists(caminhoArquivo))
                {
                    StreamReader CopiaDadosArq = new StreamReader(caminhoArquivo);
                    string ler = CopiaDadosArq.ReadLine();
                    CopiaDadosArq.Close();
                    CopiaDadosArq.Dispose();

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

        public static string LeituraArquivo(string caminhoArquivo)
        {
            try
            {
                // Called only after ArquivoEhDeHoje found the file; errors are rethrown as
                // ApplicationException with the original message.
                StreamReader sr = new StreamReader(caminhoArquivo);
                string texto = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                return texto;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        public static string ObterMensagem(string _mensagem, TipoLista _tipoLista)
        {
            // Produces one line ending in a newline, shaped as "Data: <short date> <short time> -
            // Tipo de Envio: <type name> - Mensagem: <text>". The leading date is what
            // ArquivoEhDeHoje looks for on the next call.
            string tipoLista = Enum.GetName(typeof(TipoLista), _tipoLista);

            return "Data: " + DateTime.Now.ToShortDateString() + " "
                + DateTime.Now.ToShortTimeString() + " - Tipo de Envio: " + tipoLista + " - Mensagem: " + _mensagem + Environment.NewLine;
        }

        public static void GravarArquivo(string _conteudo, string nomeArquivo)
        {
            // Writes the content to a file in the "Arquivos" folder, creating or overwriting it;
            // unlike GravarLista there is no weekday rotation and exceptions are not caught.
            var diretorio = CriarDiretorio("Arquivos");
            
            var arquivo = Path.Combine(diretorio, nomeArquivo);

            System.IO.File.WriteAllText(arquivo, _conteudo);
        }
    }
}
