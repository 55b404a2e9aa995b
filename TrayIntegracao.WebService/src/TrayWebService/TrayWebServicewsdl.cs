namespace TrayIntegracao.WebService.TrayWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client of the store's SOAP service (rpc/encoded). The project creates it but calls none of
    /// its operations, so it holds only the endpoint.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TrayWebServicewsdlBinding", Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class TrayWebServicewsdl : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public TrayWebServicewsdl() {
            this.Url = "https://www.store.example/webservice/v2/ws_servidor.php";
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class Cliente {
        
        private string id_clienteField;
        
        private string cidadeField;
        
        private string ufField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_cliente {
            get {
                return this.id_clienteField;
            }
            set {
                this.id_clienteField = value;
            }
        }
        
        public string cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        public string uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
    }
}
