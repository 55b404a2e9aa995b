/*
 * Appends one semicolon-separated record per call to a daily CSV file under the application's
 * "Apuracao" folder, with separate files for stock and for product sends. GravarLog runs
 * CriarDiretorio and ObterNomeArquivo to set the two static fields, then formats the record. It
 * writes the header only when the file does not exist yet. Failures are rethrown as a new
 * Exception with a prefixed message, unlike the text-returning writers.
 */
using System;
using System.IO;
using System.Text;
using TrayIntegracao.Modelo;


namespace TrayIntegracao.Repositorio
{
    public static class GravadorLogPelriNia
    {
        #region propriedades estaticas
        private static string DiretorioGravacao;
        private static string NomeArquivo;
        #endregion

        /// <summary>
        /// Cria o diretório de gravação do Log.
        /// </summary>
        private static void CriarDiretorio()
        {
            DiretorioGravacao = AppDomain.CurrentDomain.BaseDirectory + "\\Apuracao";
            if (!Directory.Exists(DiretorioGravacao))
                Directory.CreateDirectory(DiretorioGravacao);
        }

        private static void ObterNomeArquivo(TipoLista tipo)
        {
            // The date part is year_month_day with zero padding, so files sort by date; every
            // TipoLista other than Estoque shares the "produtos" file.
            string data = string.Format("{0:0000}_{1:00}_{2:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            string nomeArquivo = tipo == TipoLista.Estoque ? "estoque" : "produtos";
            NomeArquivo = DiretorioGravacao + "\\Apuracao_" + nomeArquivo + "_" + data + ".csv";
        }

        public static void GravarLog(LogPelriNia logPelriNia, TipoLista tipoLista)
        {
            try
            {
                CriarDiretorio();
                ObterNomeArquivo(tipoLista);

                StringBuilder mensagem = new StringBuilder();
                mensagem.Append(string.Format("{0};", logPelriNia.CodProduto));
                mensagem.Append(string.Format("{0};", logPelriNia.CodAnuncio));
                // Trim is called on IdTray and Disponivel, so a null in either throws and surfaces
                // through the catch below.
                mensagem.Append($"{logPelriNia.IdTray.Trim()};");
                // N2, N4 and N0 follow the current culture, so group and decimal separators vary;
                // N0 also rounds, so 12.6 becomes "13".
                mensagem.Append(string.Format("{0:N2};", logPelriNia.AliqIpi));
                mensagem.Append(string.Format("{0:N4};", logPelriNia.PrecoVenda));
                mensagem.Append(string.Format("{0:N0};", logPelriNia.QuantEstoque));
                mensagem.Append(string.Format("{0:N4};", logPelriNia.QuantEstoqueReal));
                mensagem.Append(string.Format("{0:dd/MM/yyyy HH:mm:ss};", logPelriNia.DataHora));
                mensagem.Append($"{logPelriNia.Disponivel.Trim()};");
                mensagem.Append($"{logPelriNia.Sucesso}");

                // The header is written only when the file is created, so each file starts with
                // exactly one header line. Its ten columns match the ten fields appended above.
                if (!File.Exists(NomeArquivo))
                {
                    string cabecalho = "Produto;Anuncio;IdTray;AliqIPI;PrecoVenda;EstoqueEnviado;EstoqueReal;DataHora;Disponivel;Sucesso";
                    File.WriteAllText(NomeArquivo, cabecalho + Environment.NewLine);
                    File.AppendAllText(NomeArquivo, mensagem + Environment.NewLine);
                }
                else
                    File.AppendAllText(NomeArquivo, mensagem + Environment.NewLine);
            }
            catch (Exception ex)
            {
                string retorno = "Erro ao gravar log de apuração de envio. " + ex.Message;

                throw new Exception(retorno);
            }
        }
    }
}
