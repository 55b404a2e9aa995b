/*
 * Looks up a Brazilian postal code (CEP) against an HTTP service and returns the JSON reply either
 * as a dynamic object or as a typed result. Both methods build the same URL from the code, send
 * the request with the process's default credentials and read the whole body. They treat a non-OK
 * status, a null parse or a top-level "message" key as "not found". Any exception is caught and
 * its message is returned in the result instead.
 */
using Newtonsoft.Json;
using System;
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;

namespace TrayIntegracao.WebService
{
    public class ComunicacaoWebServiceClientes : ComunicacaoWebServiceBase
    {
        public ConfiguracaoGeral config;

        public ComunicacaoWebServiceClientes(ConfiguracaoGeral config) : base(config)
        {
            this.config = config;
        }

		/// <summary>
		/// On success this returns the parsed JSON. On failure it returns an ExpandoObject whose
		/// only member is message, so callers must test for that member.
		/// </summary>
		public object ConsultarCEP(string cep)
		{
			try
			{
				string url = "http://cep-server.example:88/producao/webapi/api/cep/" + cep;

				WebRequest request = WebRequest.Create(url);
				request.Credentials = CredentialCache.DefaultCredentials;

				WebResponse response = request.GetResponse();

				if (((HttpWebResponse)response).StatusCode != HttpStatusCode.OK)
				{
					dynamic erro = new ExpandoObject();
					erro.message = "Cep inválido ou inexistente";

					return erro;
				}

				Stream dataStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(dataStream);
				string responseFromServer = reader.ReadToEnd();

				reader.Close();
				response.Close();

				dynamic dynamic = JsonConvert.DeserializeObject<object>(responseFromServer);

				// A JSON object parses to a JObject, so ContainsKey resolves at runtime. An array
				// or scalar body fails here and ends in the catch.
				if (dynamic == null || dynamic.ContainsKey("message"))
				{
					dynamic erro = new ExpandoObject();
					erro.message = "Cep inválido ou inexistente";

					return erro;
				}
				return dynamic;
			}
			catch (Exception e)
			{
				dynamic erro = new ExpandoObject();
				erro.message = e.Message;

				return erro;
			}
		}

		/// <summary>
		/// Same lookup as ConsultarCEP, but the outcome is reported through Sucesso and Mensagem.
		/// Dados is filled only when the CEP is found.
		/// </summary>
		public EnderecoCepCorreios ConsultarCEPCorreios(string cep)
        {
			EnderecoCepCorreios entidadeMBE = new EnderecoCepCorreios();
			
			try
			{
				string url = "http://cep-server.example:88/producao/webapi/api/cep/" + cep;

				WebRequest request = WebRequest.Create(url);
				request.Credentials = CredentialCache.DefaultCredentials;

				WebResponse response = request.GetResponse();

				if (((HttpWebResponse)response).StatusCode != HttpStatusCode.OK)
				{
					entidadeMBE.Sucesso = false;
					entidadeMBE.Mensagem = "Cep inválido ou inexistente";

					return entidadeMBE;
				}

				Stream dataStream = response.GetResponseStream();
				StreamReader reader = new StreamReader(dataStream);
				string responseFromServer = reader.ReadToEnd();

				reader.Close();
				response.Close();

				dynamic dynamic = JsonConvert.DeserializeObject<object>(responseFromServer);

				if (dynamic == null || dynamic.ContainsKey("message"))
				{
					entidadeMBE.Sucesso = false;
					entidadeMBE.Mensagem = "Cep inválido ou inexistente";
				}
				else
				{
					entidadeMBE.Sucesso = true;
					entidadeMBE.Mensagem = "Cep localizado com sucesso!";
					// The body is parsed a second time, now into the typed address shape.
					entidadeMBE.Dados = JsonConvert.DeserializeObject<EnderecoCepCorreios.DadosEndereco>(responseFromServer);
				}

				return entidadeMBE;
			}
			catch (Exception e)
			{
				entidadeMBE.Sucesso = false;
				entidadeMBE.Mensagem = e.Message;

				return entidadeMBE;
			}
		}
    }
}
