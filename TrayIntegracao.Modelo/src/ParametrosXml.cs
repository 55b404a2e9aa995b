/*
 * Holds eight values marked as XML attributes and writes them by hand as one self-closing
 * ParametrosXml element. GerarXml returns that element as a string framed by double-quote
 * characters, and SalvarXml writes it without the framing to a fixed file under C:\Temp. Both
 * escape each string with SecurityElement.Escape and keep the same attribute order.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo
{
    [XmlRoot]
    public class ParametrosXml
    {
        #region PROPRIEDADES

        [XmlIgnore]
        private const string NomeArquivo = "ParametrosTrayIntegracao.XML";

        [XmlAttribute]
        public string Aplicacao { get; set; }

        [XmlAttribute]
        public string Instalacao { get; set; }

        [XmlAttribute]
        public string Versao { get; set; }

        [XmlAttribute]
        public string Data { get; set; }

        [XmlAttribute]
        public string Download { get; set; }

        [XmlAttribute]
        public string Origem { get; set; }

        [XmlAttribute]
        public bool Update { get; set; }

        [XmlAttribute]
        public string VersaoBase { get; set; }

        #endregion

        /// <summary>
        /// A null string property escapes to null and prints as an empty attribute. Update prints
        /// through bool.ToString as True or False, not in the lowercase form that XmlSerializer
        /// writes.
        /// </summary>
        public string GerarXml()
        {
            StringBuilder xml = new StringBuilder();
            // The quote opened here and the one closed last wrap the whole element, so a consumer
            // must strip both before parsing it as XML.
            xml.Append("\"<ParametrosXml");
            // Values sit inside single quotes, and Escape turns a'b into a&apos;b, so no value can
            // end its attribute early.
            xml.Append(string.Format(" Aplicacao='{0}'", SecurityElement.Escape(Aplicacao)));
            xml.Append(string.Format(" Instalacao='{0}'", SecurityElement.Escape(Instalacao)));
            xml.Append(string.Format(" Versao='{0}'", SecurityElement.Escape(Versao)));
            xml.Append(string.Format(" Data='{0}'", SecurityElement.Escape(Data)));
            xml.Append(string.Format(" Download='{0}'", SecurityElement.Escape(Download)));
            xml.Append(string.Format(" Origem='{0}'", SecurityElement.Escape(Origem)));
            xml.Append(string.Format(" Update='{0}'", Update));
            xml.Append(string.Format(" VersaoBase='{0}'", SecurityElement.Escape(VersaoBase)));
            xml.Append(" />\"");
            return xml.ToString();
        }

        public void SalvarXml()
        {
            try
            {
                // CreateDirectory does nothing if the folder exists, and WriteAllText replaces any
                // earlier file, so each call leaves only the latest values.
                Directory.CreateDirectory("C:\\Temp");
                string arquivo = string.Format("C:\\Temp\\{0}", NomeArquivo);

                StringBuilder xml = new StringBuilder();
                xml.Append("<ParametrosXml");
                xml.Append(string.Format(" Aplicacao='{0}'", SecurityElement.Escape(Aplicacao)));
                xml.Append(string.Format(" Instalacao='{0}'", SecurityElement.Escape(Instalacao)));
                xml.Append(string.Format(" Versao='{0}'", SecurityElement.Escape(Versao)));
                xml.Append(string.Format(" Data='{0}'", SecurityElement.Escape(Data)));
                xml.Append(string.Format(" Download='{0}'", SecurityElement.Escape(Download)));
                xml.Append(string.Format(" Origem='{0}'", SecurityElement.Escape(Origem)));
                xml.Append(string.Format(" Update='{0}'", Update));
                xml.Append(string.Format(" VersaoBase='{0}'", SecurityElement.Escape(VersaoBase)));
                xml.Append(" />");

                File.WriteAllText(arquivo, xml.ToString());
            }
            catch (Exception e)
            {
                // Callers receive only the original message text inside ApplicationException, not
                // the original exception as an inner one.
                throw new ApplicationException(string.Format("Erro ao criar XML: {0}", e.Message));
            }
        }
    }
}
