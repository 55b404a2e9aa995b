/*
 * Holds the general configuration, a log writer and a web service client for subclasses, all set
 * by the constructor; if creating the client throws, the field stays null.
 */
using TrayIntegracao.Modelo;
using TrayIntegracao.Repositorio;

namespace TrayIntegracao.WebService
{

    public class ComunicacaoWebServiceBase
    {
        /// <summary>
        /// Delegate para o log
        /// </summary>
        public delegate void AcaoLog(string mensagem);
        protected ConfiguracaoGeral configGeral;

        protected TrayWebService.TrayWebServicewsdl webService;

        protected GravadorLog GravaLog;
        public ComunicacaoWebServiceBase(ConfiguracaoGeral configGeral)
        {
            this.configGeral = configGeral;
            GravaLog = new GravadorLog();

            try
            {
                this.webService = new TrayWebService.TrayWebServicewsdl();
            }
            catch
            {
                // Subclasses must null-check webService before calling it.
                this.webService = null;
            }
        }
    }
}
