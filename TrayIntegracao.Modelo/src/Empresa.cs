/*
 * Company record in which only Codigo and Nome go to XML, and display text, equality and hashing
 * all use that same pair. For example, Codigo 7 with Nome "Loja" shows as "7-Loja". Id and
 * TipoDeduzirImpostoValorUnit are left out of XML and of equality, so two instances that differ
 * only there compare equal.
 */
using System.Xml.Serialization;

namespace TrayIntegracao.Modelo
{
    [XmlRoot]
    public class Empresa
    {
        [XmlElement]
        public int Codigo { get; set; }
        [XmlElement]
        public string Nome { get; set; }
        [XmlIgnore]
        public string Id { get; set; }
        [XmlIgnore]
        public int TipoDeduzirImpostoValorUnit { get; set; }
        [XmlIgnore]
        public string NomeCompleto { get { return string.Format("{0}-{1}", Codigo, Nome); } }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Codigo, Nome);
        }

        public override bool Equals(object obj)
        {            
            if (obj is Empresa)
            {
                Empresa emp = (Empresa)obj;
                if (emp.Codigo == this.Codigo && emp.Nome == this.Nome)
                {
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Codigo.GetHashCode() * 397) ^ (Nome == null ? 0 : Nome.GetHashCode());
            }
        }
    }
}
