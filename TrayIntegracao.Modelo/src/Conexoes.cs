/*
 * XML root holding the Banco list and the last connection and platform. The constructor starts a
 * new instance with an empty list instead of null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo
{
    [XmlRoot()]
    public class Conexoes
    {
        [XmlElement()]
        public List<Banco> ListaBancos { get; set; }
        [XmlElement()]
        public string UltimaConexao { get; set; }
        [XmlElement()]
        public int UltimaPlataforma { get; set; }

        public Conexoes()
        {
            ListaBancos = new List<Banco>();
        }
    }
}
