using WelneLin.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace WelneLin.Core
{
    /// <summary>
    /// Downloads and date lookups use the folder given to the constructor, while uploads name their
    /// own folder. Each request gets a new set of credentials.
    /// </summary>
    public class FtpManager
    {
        private readonly string FullFtpHost;
        private readonly string FullHttpHost;

        /// <summary>
        /// origemFolder is appended directly to each host prefix. With "docs", downloading "a.txt"
        /// requests FTPHOSTFTP + "docs/a.txt".
        /// </summary>
        public FtpManager(string origemFolder)
        {
            FullFtpHost = FtpCredentials.FTPHOSTFTP + origemFolder;
            FullHttpHost = FtpCredentials.FTPHOSTHTTP + origemFolder;
        }

        /// <summary>
        /// Checks run in order: the name is present, the name has an extension, the destination is
        /// present. On failure, Data holds the value that failed, or an empty string after an
        /// exception.
        /// </summary>
        public Result<string> DonwloadFile(string filenameWithExtension, string destineFolder)
        {
            try
            {
                //Verificadndo o nome do arquivo informado, se é vazio ou não
                if (string.IsNullOrEmpty(filenameWithExtension) || string.IsNullOrWhiteSpace(filenameWithExtension))
                    return Result<string>.Failure(filenameWithExtension, $"Não informado o nome do arquivo para donwload!");

                //Verificando se o nome do arquivo informado contém extensão
                if (Path.HasExtension(Path.GetFileName(filenameWithExtension)))
                {
                    //Verificadndo o destino informado para download, se é vazio ou não
                    if (string.IsNullOrEmpty(destineFolder) || string.IsNullOrWhiteSpace(destineFolder))
                        return Result<string>.Failure(destineFolder, $"Não informado destino do donwload!");

                    //Verificando se a pasta existe, se não, cria-a
                    if (!Directory.Exists(destineFolder))
                        Directory.CreateDirectory(destineFolder);

                    //Combina o pasta de destino com o nome do arquivo
                    string downloadPath = Path.Combine(destineFolder, filenameWithExtension);

                    // By now the folder exists. FileMode.Create overwrites any local file with the
                    // same name.
                    DonwloadExecute(filenameWithExtension, downloadPath);

                    return Result<string>.Success(filenameWithExtension, "Donwload efetuado com sucesso!");
                }
                else
                    return Result<string>.Failure(filenameWithExtension, $"O nome do arquivo {filenameWithExtension} não contém a extensão obrigatória!");

            }
            catch (Exception ex)
            {
                // Only one level of inner exception is added to the message.
                string mensagemErro = "Falha no dowload do arquivo: " + ex.Message;
                if (ex.InnerException != null) mensagemErro += $" - {ex.InnerException.Message}";
                return Result<string>.Failure(string.Empty, mensagemErro);
            }
        }

        /// <summary>
        /// The target ignores the constructor folder. "C:\tmp\a.pdf" sent to "in" goes to
        /// FTPHOSTFTP + "in/a.pdf". On failure, Data holds the input that failed.
        /// </summary>
        public Result<string> UploadFile(string fullFileName, string destineFtpFolder)
        {
            try
            {
                //Verifica se o arquivo existe
                if (!File.Exists(fullFileName))
                    return Result<string>.Failure(fullFileName, $"{fullFileName} não encontrado!");

                //Verificadndo o destino informado para upload, se é vazio ou não
                if (string.IsNullOrEmpty(destineFtpFolder) || string.IsNullOrWhiteSpace(destineFtpFolder))
                    return Result<string>.Failure(destineFtpFolder, $"Não informado destino do Upload!");

                // Cria a requisição FTP
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(FtpCredentials.FTPHOSTFTP + $"{destineFtpFolder}/" + Path.GetFileName(fullFileName));
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = GetCredentials();
                request.UseBinary = true;
                // The control connection stays open after the response, so later requests to the
                // same server can reuse it.
                request.KeepAlive = true;

                // Lê o arquivo local em bytes
                byte[] fileContents = File.ReadAllBytes(fullFileName);
                // ReadAllBytes loads the whole file into memory. It throws for files over 2 GB,
                // and that exception ends in the catch below.
                request.ContentLength = fileContents.Length;

                // Escreve os bytes no stream da requisição
                using (Stream requestStream = request.GetRequestStream())
                {
                    // The using block closes the request stream before GetResponse. The upload
                    // only finishes once the stream is closed.
                    requestStream.Write(fileContents, 0, fileContents.Length);
                }

                // Obtém a resposta
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return Result<string>.Success(fullFileName, $"Upload concluído com sucesso!");
                }

            }
            catch (Exception ex)
            {
                string mensagemErro = "Falha no uploado do Arquivo: - " + ex.Message;
                if (ex.InnerException != null) mensagemErro += $" - {ex.InnerException.Message}";
                return Result<string>.Failure(fullFileName, mensagemErro);
            }
        }

        /// <summary>
        /// fullFileName is relative to the constructor folder. On failure, Data is the current time
        /// rather than a file date, so check IsSuccess before reading it.
        /// </summary>
        public Result<DateTime> GetFileDate(string fullFileName)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(FullFtpHost + "/" + fullFileName);
                request.Method = WebRequestMethods.Ftp.GetDateTimestamp;
                request.Credentials = GetCredentials();
                request.UsePassive = true;

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return Result<DateTime>.Success(response.LastModified, "Sucesso!"); // Retorna a data e hora da última modificação do arquivo
                }
            }
            catch (WebException ex)
            {
                // Only WebException becomes a Failure here; other exceptions reach the caller.
                // ex.Response is null when no FTP reply arrived.
                FtpWebResponse response = (FtpWebResponse)ex.Response;
                // A missing file comes back as status 550, ActionNotTakenFileUnavailable.
                if (response != null && response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    return Result<DateTime>.Failure(DateTime.Now, $"Arquivo não encontrado para verificar data.");
                }
                return Result<DateTime>.Failure(DateTime.Now, $"Erro ao obter data: {ex.Message}");
            }
        }

        /// <summary>
        /// Executa o donwload do arquivo baixandu o mesmo contido na pasta de origem do FTP para a máquina atual.
        /// </summary>
        /// <param name="targetFile">Nome (E extensão) do arquivo a ser baixado.</param>
        /// <param name="fullPath">Caminho completo aonde o arquivo será saldo</param>
        private void DonwloadExecute(string targetFile, string fullPath)
        {
            // Errors here are not caught; DonwloadFile turns them into a Failure.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(FullFtpHost + $"/" + targetFile);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = GetCredentials();

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream responseStream = response.GetResponseStream())
            using (FileStream fileStream = new FileStream(fullPath, FileMode.Create))
                responseStream.CopyTo(fileStream);
        }

        /// <summary>
        /// Retorna o objeto de credenciais do FTP
        /// </summary>
        /// <returns>Objeto NetworkCredential contendo as credenciais cadastradas</returns>
        private NetworkCredential GetCredentials()
        {
            return new NetworkCredential(FtpCredentials.FTPUSER, FtpCredentials.FTPPASSOWORD);
        }
    }
}
