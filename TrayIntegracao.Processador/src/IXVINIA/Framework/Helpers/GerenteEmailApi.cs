/*
 * Validates a sender and its recipient lists, packs the message, flags and attachment bytes into
 * an EmailRequestIxvinia, and posts it as JSON to a fixed HTTP endpoint, returning the reply as an
 * EmailResponse. The long EnviaEmail overload does all validation and copying, then hands the
 * request to the one-argument overload, which calls ExecutaConsulta. ExecutaConsulta serializes
 * through CreateHttpRequestMessage and sends with a fresh HttpClient. Replies with a 2xx status
 * and replies with a 500 status are both deserialized. Any other status, and any failure during
 * the call, surfaces as a new Exception. The only state shared between calls is the constant
 * address.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Web;
using TrayIntegracao.Modelo;

namespace IXVINIA.Framework.Helpers
{
    public class GerenteEmailHelper
    {
        /// <summary>
        /// Every request goes to this one address, and the key travels as a query-string parameter
        /// rather than a header.
        /// </summary>
        private const string GestorEmailApi = "http://sendmail.example/Servicos/GestorEmail/Api/GerenteEmail?chave=CHAVE_API";

        /// <summary>
        /// Validation failures throw before any network call and are not wrapped by
        /// ExecutaConsulta's catch. Each attachment stream is read whole into memory, and anexos
        /// may be null.
        /// </summary>
        public async Task<EmailResponse> EnviaEmail(string emailDe, string nomeRemetente, string emailPara, string emailCC, string emailCCO, bool prioridade, bool receberCopia, bool solicitarConfirmacao, string assunto, string htmlBody, System.Collections.Generic.List<Attachment> anexos)
        {
            // The sender is checked first, so an invalid sender throws before any recipient is
            // examined.
            if (!Geral.ValidarEmail(emailDe))
            {
                throw new Exception("Email de envio informado inválido. Por favor verifique. Email informado: " + emailDe);
            }

            // htmlBody must not be null, because ToString is called on it.
            var emailReq = new EmailRequestIxvinia
            {
                Mensagem = htmlBody.ToString(),
                NomeRemetente = nomeRemetente,
                Prioridade = true,
                Remetente = emailDe,
                SolicitarConfirmacao = false,
                Titulo = assunto,
                ReceberCopia = false,
                ChaveEmpresaEmail = string.Empty,
                ChaveConfirmacao = string.Empty,
                IdUsuario = 0
            };

            // Semicolon separators are turned into commas before validation, so "a@x;b@y" reaches
            // ValidarEmail and the request as "a@x,b@y". Null inputs stay null.
            emailPara = emailPara?.Replace(';', ',');
            emailCC = emailCC?.Replace(';', ',');
            emailCCO = emailCCO?.Replace(';', ',');

            // A null or empty recipient list is skipped without error, and its field stays null.
            // Nothing here requires that any recipient be present.
            if (!string.IsNullOrEmpty(emailPara))
            {
                // ValidarEmail receives the whole comma-joined list, so a list of several
                // addresses passes only if that method accepts the joined string.
                if (!Geral.ValidarEmail(emailPara))
                {
                    throw new Exception("Email informado inválido. Por favor verifique. Email informado: " + emailPara);
                }
                emailReq.Destinatarios = emailPara;
            }

            if (!string.IsNullOrEmpty(emailCC))
            {
                if (!Geral.ValidarEmail(emailCC))
                {
                    throw new Exception("Email informado para cópia inválido. Por favor verifique. Email informado: " + emailCC);
                }
                emailReq.DestinatariosCC = emailCC;
            }

            if (!string.IsNullOrEmpty(emailCCO))
            {
                if (!Geral.ValidarEmail(emailCCO))
                {
                    throw new Exception("Email informado para cópia oculta inválida. Por favor verifique. Email informado: " + emailCCO);
                }
                emailReq.DestinatariosCCO = emailCCO;
            }

            // These overwrite the initializer defaults, so only the caller's flags are sent.
            emailReq.Prioridade = prioridade;
            emailReq.SolicitarConfirmacao = solicitarConfirmacao;
            emailReq.ReceberCopia = receberCopia;

            if (anexos != null)
            {
                foreach (Attachment att in anexos)
                {
                    // Each Attachment becomes one ArquivoAnexoIxvinia, and only its Name and bytes
                    // are carried.
                    ArquivoAnexoIxvinia aa = new ArquivoAnexoIxvinia();
                    aa.NomeArquivo = att.Name;
                    // Reading Length and setting Position both need a seekable stream. For a
                    // 1,500-byte stream this array holds 1,500 bytes. If Read returns 0 early, the
                    // unread tail stays zero-filled.
                    aa.Arquivo = new byte[att.ContentStream.Length];
                    // The buffer is sized to the full stream Length and is filled from the
                    // start of the stream, one Read after another until it is full.
                    att.ContentStream.Position = 0;
                    // lido counts the bytes copied so far. For example, a 10,000-byte stream read
                    // as 4,096, 4,096 and 1,808 bytes moves lido to 4,096, then 8,192, then
                    // 10,000, and the loop stops.
                    int lido = 0, n;
                    while (lido < aa.Arquivo.Length && (n = att.ContentStream.Read(aa.Arquivo, lido, aa.Arquivo.Length - lido)) > 0)
                        lido += n;

                    // Anexos stays null unless at least one attachment is given.
                    if (emailReq.Anexos == null)
                        emailReq.Anexos = new System.Collections.Generic.List<ArquivoAnexoIxvinia>();

                    emailReq.Anexos.Add(aa);
                }
            }

            return await EnviaEmail(emailReq);
        }

        /// <summary>
        /// Sends a request exactly as given, with no address validation or flag defaults applied.
        /// </summary>
        public async Task<EmailResponse> EnviaEmail(EmailRequestIxvinia emailReq)
        {
            return await ExecutaConsulta(emailReq);
        }

        /// <summary>
        /// The try covers client setup, the POST and deserialization, so every failure here reaches
        /// the caller as a plain Exception.
        /// </summary>
        public async Task<EmailResponse> ExecutaConsulta(EmailRequestIxvinia emailRe)
        {
            try
            {
                EmailResponse response = null;
                // Creates a new client on each call, and the Accept header is set on this client
                // alone.
                HttpClient client = new HttpClient();
                string address = GerenteEmailHelper.GestorEmailApi;


                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var requestMessage = this.CreateHttpRequestMessage(emailRe);

                var result = await client.PostAsync(address, requestMessage);

                if (result.IsSuccessStatusCode)
                {
                    var resposta = await result.Content.ReadAsStringAsync();
                    // A 2xx reply whose body is not valid JSON throws, and that throw is caught
                    // below.
                    response = JsonConvert.DeserializeObject<EmailResponse>(resposta);
                    return response;
                }
                else if (result.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // A 500 reply is returned normally with its deserialized body instead of
                    // throwing, so callers must inspect the EmailResponse fields.
                    var resposta = await result.Content.ReadAsStringAsync();

                    response = JsonConvert.DeserializeObject<EmailResponse>(resposta);
                    return response;
                }
                else
                {
                    // Any other non-success status throws HttpRequestException here, so the return
                    // below is never reached for those codes.
                    result.EnsureSuccessStatusCode();
                    return response;
                }
            }
            catch (Exception e)
            {
                // Only the inner exception's Message survives in the new text. Its type and stack
                // trace are not carried over.
                string mensagem = "Falha na comunicação com o servico IxviniaWeb API. " + e.Message + "Verifique se o serviço está ativo se o endereço de conexão está correto.";
                throw new Exception(mensagem);
            }
        }

        /// <summary>
        /// Generic, so any object can be wrapped as JSON content without converting it to a string
        /// first.
        /// </summary>
        private HttpContent CreateHttpRequestMessage<T>(T data)
        {
            MediaTypeHeaderValue contentType = new MediaTypeHeaderValue("application/json");
            JsonMediaTypeFormatter jsonFormatter = new JsonMediaTypeFormatter();
            // The body is serialized with JsonMediaTypeFormatter's default settings.
            HttpContent result = new ObjectContent<T>(data, jsonFormatter, contentType);
            return result;
        }
    }

    /// <summary>
    /// The byte array goes into the JSON body, which Json.NET writes as a base64 string.
    /// </summary>
    public class ArquivoAnexoIxvinia
    {
        public string NomeArquivo { get; set; }

        public byte[] Arquivo { get; set; }
    }

    public class EmailRequestIxvinia
    {
        public string NomeRemetente { get; set; }

        public string Titulo { get; set; }

        public string Mensagem { get; set; }

        public string Destinatarios { get; set; }

        public string DestinatariosCC { get; set; }

        public string DestinatariosCCO { get; set; }

        public string Remetente { get; set; }

        /// <summary>
        /// These flags are nullable, but the long EnviaEmail overload always assigns them.
        /// </summary>
        public bool? Prioridade { get; set; }

        public bool? ReceberCopia { get; set; }

        public bool? SolicitarConfirmacao { get; set; }

        public string ChaveEmpresaEmail { get; set; }

        public string ChaveConfirmacao { get; set; }

        /// <summary>
        /// The long EnviaEmail overload always sends 0 here.
        /// </summary>
        public int IdUsuario { get; set; }

        public System.Collections.Generic.List<ArquivoAnexoIxvinia> Anexos { get; set; }
    }

    /// <summary>
    /// Filled from the reply body on 2xx and 500 statuses.
    /// </summary>
    public class EmailResponse
    {
        public int IdEmail { get; set; }

        public string Codigo { get; set; }

        public string Mensagem { get; set; }

        public bool IsSucesso { get; set; }
    }
}
