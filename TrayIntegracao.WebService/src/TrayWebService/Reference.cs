namespace TrayIntegracao.WebService.TrayWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class Pagamentos {
        
        private string cod_pedidoField;
        
        private string id_pagamentoField;
        
        private string forma_pagamentoField;
        
        private string valor_pagoField;
        
        private System.DateTime data_pagamentoField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string cod_pedido {
            get {
                return this.cod_pedidoField;
            }
            set {
                this.cod_pedidoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_pagamento {
            get {
                return this.id_pagamentoField;
            }
            set {
                this.id_pagamentoField = value;
            }
        }
        
        public string forma_pagamento {
            get {
                return this.forma_pagamentoField;
            }
            set {
                this.forma_pagamentoField = value;
            }
        }
        
        public string valor_pago {
            get {
                return this.valor_pagoField;
            }
            set {
                this.valor_pagoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime data_pagamento {
            get {
                return this.data_pagamentoField;
            }
            set {
                this.data_pagamentoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class DadosListaProdutos {
        
        private string idField;
        
        private string id_listaField;
        
        private string id_produtoField;
        
        private string quantidadeField;
        
        private string quantidade_compradaField;
        
        private string id_gradeField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_lista {
            get {
                return this.id_listaField;
            }
            set {
                this.id_listaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_produto {
            get {
                return this.id_produtoField;
            }
            set {
                this.id_produtoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string quantidade {
            get {
                return this.quantidadeField;
            }
            set {
                this.quantidadeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string quantidade_comprada {
            get {
                return this.quantidade_compradaField;
            }
            set {
                this.quantidade_compradaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_grade {
            get {
                return this.id_gradeField;
            }
            set {
                this.id_gradeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class DadosListaDesejos {
        
        private string idField;
        
        private string id_clienteField;
        
        private string id_eventosField;
        
        private string cliente_enderecosField;
        
        private string dataField;
        
        private string data_cadastroField;
        
        private string nomeField;
        
        private string data_finalizadoField;
        
        private string validadeField;
        
        private string urlField;
        
        private string recebimentoField;
        
        private string cartaoField;
        
        private string envia_emailField;
        
        private string mensagemField;
        
        private string statusField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_cliente {
            get {
                return this.id_clienteField;
            }
            set {
                this.id_clienteField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_eventos {
            get {
                return this.id_eventosField;
            }
            set {
                this.id_eventosField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string cliente_enderecos {
            get {
                return this.cliente_enderecosField;
            }
            set {
                this.cliente_enderecosField = value;
            }
        }
        
        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public string data_cadastro {
            get {
                return this.data_cadastroField;
            }
            set {
                this.data_cadastroField = value;
            }
        }
        
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        public string data_finalizado {
            get {
                return this.data_finalizadoField;
            }
            set {
                this.data_finalizadoField = value;
            }
        }
        
        public string validade {
            get {
                return this.validadeField;
            }
            set {
                this.validadeField = value;
            }
        }
        
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public string recebimento {
            get {
                return this.recebimentoField;
            }
            set {
                this.recebimentoField = value;
            }
        }
        
        public string cartao {
            get {
                return this.cartaoField;
            }
            set {
                this.cartaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string envia_email {
            get {
                return this.envia_emailField;
            }
            set {
                this.envia_emailField = value;
            }
        }
        
        public string mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class ProdutosRelacionados {
        
        private string id_produtoField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_produto {
            get {
                return this.id_produtoField;
            }
            set {
                this.id_produtoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class ProdutosKit {
        
        private string produtoField;
        
        private string tipo_descontoField;
        
        private string descontoField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string produto {
            get {
                return this.produtoField;
            }
            set {
                this.produtoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string tipo_desconto {
            get {
                return this.tipo_descontoField;
            }
            set {
                this.tipo_descontoField = value;
            }
        }
        
        public string desconto {
            get {
                return this.descontoField;
            }
            set {
                this.descontoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class Chaves {
        
        private string lojaField;
        
        private string userField;
        
        private string senhaField;
        
        private string chaveabacosField;
        
        private string ipabacosField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string loja {
            get {
                return this.lojaField;
            }
            set {
                this.lojaField = value;
            }
        }
        
        public string user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public string senha {
            get {
                return this.senhaField;
            }
            set {
                this.senhaField = value;
            }
        }
        
        public string chaveabacos {
            get {
                return this.chaveabacosField;
            }
            set {
                this.chaveabacosField = value;
            }
        }
        
        public string ipabacos {
            get {
                return this.ipabacosField;
            }
            set {
                this.ipabacosField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class StatusPedidos {
        
        private string protocoloField;
        
        private string pedidoField;
        
        private string id_statusField;
        
        private string statusField;
        
        private string dataField;
        
        private string horaField;
        
        private string serienotaField;
        
        private string numeronotaField;
        
        private string datanotaField;
        
        private string horanotaField;
        
        private string objetoField;
        
        private string volumeField;

        public string protocolo {
            get {
                return this.protocoloField;
            }
            set {
                this.protocoloField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string pedido {
            get {
                return this.pedidoField;
            }
            set {
                this.pedidoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_status {
            get {
                return this.id_statusField;
            }
            set {
                this.id_statusField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public string hora {
            get {
                return this.horaField;
            }
            set {
                this.horaField = value;
            }
        }
        
        public string serienota {
            get {
                return this.serienotaField;
            }
            set {
                this.serienotaField = value;
            }
        }
        
        public string numeronota {
            get {
                return this.numeronotaField;
            }
            set {
                this.numeronotaField = value;
            }
        }
        
        public string datanota {
            get {
                return this.datanotaField;
            }
            set {
                this.datanotaField = value;
            }
        }
        
        public string horanota {
            get {
                return this.horanotaField;
            }
            set {
                this.horanotaField = value;
            }
        }
        
        public string objeto {
            get {
                return this.objetoField;
            }
            set {
                this.objetoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class Parcela_pedido {
        
        private string id_parcelaField;
        
        private string id_pedidoField;
        
        private string forma_pagamentoField;
        
        private System.DateTime data_vencimentoField;
        
        private string valorField;
        
        private System.DateTime data_pagamentoField;
        
        private System.DateTime data_confirmacaoField;
        
        private string valor_pagoField;
        
        private string local_pagamentoField;
        
        private string observacaoField;
        
        private string id_forma_pagamentoField;
        
        private string qt_parcelasField;
        
        private string statusField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_parcela {
            get {
                return this.id_parcelaField;
            }
            set {
                this.id_parcelaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_pedido {
            get {
                return this.id_pedidoField;
            }
            set {
                this.id_pedidoField = value;
            }
        }
        
        public string forma_pagamento {
            get {
                return this.forma_pagamentoField;
            }
            set {
                this.forma_pagamentoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime data_vencimento {
            get {
                return this.data_vencimentoField;
            }
            set {
                this.data_vencimentoField = value;
            }
        }
        
        public string valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime data_pagamento {
            get {
                return this.data_pagamentoField;
            }
            set {
                this.data_pagamentoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="date")]
        public System.DateTime data_confirmacao {
            get {
                return this.data_confirmacaoField;
            }
            set {
                this.data_confirmacaoField = value;
            }
        }
        
        public string valor_pago {
            get {
                return this.valor_pagoField;
            }
            set {
                this.valor_pagoField = value;
            }
        }
        
        public string local_pagamento {
            get {
                return this.local_pagamentoField;
            }
            set {
                this.local_pagamentoField = value;
            }
        }
        
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_forma_pagamento {
            get {
                return this.id_forma_pagamentoField;
            }
            set {
                this.id_forma_pagamentoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string qt_parcelas {
            get {
                return this.qt_parcelasField;
            }
            set {
                this.qt_parcelasField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class Item_pedido {
        
        private string id_pedidoField;
        
        private string id_produtoField;
        
        private string id_gradeField;
        
        private string id_kitField;
        
        private string nome_produtoField;
        
        private string referenciaField;
        
        private string id_embalagemField;
        
        private string precoField;
        
        private string custoField;
        
        private string comissaoField;
        
        private string quantidadeField;
        
        private string brindeField;
        
        private string statusField;
        
        private string id_listaField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_pedido {
            get {
                return this.id_pedidoField;
            }
            set {
                this.id_pedidoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_produto {
            get {
                return this.id_produtoField;
            }
            set {
                this.id_produtoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_grade {
            get {
                return this.id_gradeField;
            }
            set {
                this.id_gradeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_kit {
            get {
                return this.id_kitField;
            }
            set {
                this.id_kitField = value;
            }
        }
        
        public string nome_produto {
            get {
                return this.nome_produtoField;
            }
            set {
                this.nome_produtoField = value;
            }
        }
        
        public string referencia {
            get {
                return this.referenciaField;
            }
            set {
                this.referenciaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_embalagem {
            get {
                return this.id_embalagemField;
            }
            set {
                this.id_embalagemField = value;
            }
        }
        
        public string preco {
            get {
                return this.precoField;
            }
            set {
                this.precoField = value;
            }
        }
        
        public string custo {
            get {
                return this.custoField;
            }
            set {
                this.custoField = value;
            }
        }
        
        public string comissao {
            get {
                return this.comissaoField;
            }
            set {
                this.comissaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string quantidade {
            get {
                return this.quantidadeField;
            }
            set {
                this.quantidadeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string brinde {
            get {
                return this.brindeField;
            }
            set {
                this.brindeField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_lista {
            get {
                return this.id_listaField;
            }
            set {
                this.id_listaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class Pedido {
        
        private string id_pedidoField;
        
        private string pedido_nfinField;
        
        private string freteField;
        
        private string id_clienteField;
        
        private string id_orcamentoField;
        
        private string id_site_parceiroField;
        
        private string id_local_vendaField;
        
        private string id_usuarioField;
        
        private string data_pedidoField;
        
        private string hora_pedidoField;
        
        private string data_envioField;
        
        private string hora_envioField;
        
        private string ip_origemField;
        
        private string totalField;
        
        private string descontoField;
        
        private string valor_cupomField;
        
        private string comissaoField;
        
        private string valor_freteField;
        
        private string frete_pagoField;
        
        private string cod_rastreamentoField;
        
        private string obs_lojaField;
        
        private string obs_clienteField;
        
        private string obs_pagamentoField;
        
        private string obs_freteField;
        
        private string valor_impostoField;
        
        private string valor_embalagemField;
        
        private string local_vendaField;
        
        private string nro_cupomField;
        
        private string parceiroField;
        
        private string statusField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_pedido {
            get {
                return this.id_pedidoField;
            }
            set {
                this.id_pedidoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string pedido_nfin {
            get {
                return this.pedido_nfinField;
            }
            set {
                this.pedido_nfinField = value;
            }
        }
        
        public string frete {
            get {
                return this.freteField;
            }
            set {
                this.freteField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_cliente {
            get {
                return this.id_clienteField;
            }
            set {
                this.id_clienteField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_orcamento {
            get {
                return this.id_orcamentoField;
            }
            set {
                this.id_orcamentoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_site_parceiro {
            get {
                return this.id_site_parceiroField;
            }
            set {
                this.id_site_parceiroField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_local_venda {
            get {
                return this.id_local_vendaField;
            }
            set {
                this.id_local_vendaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_usuario {
            get {
                return this.id_usuarioField;
            }
            set {
                this.id_usuarioField = value;
            }
        }
        
        public string data_pedido {
            get {
                return this.data_pedidoField;
            }
            set {
                this.data_pedidoField = value;
            }
        }
        
        public string hora_pedido {
            get {
                return this.hora_pedidoField;
            }
            set {
                this.hora_pedidoField = value;
            }
        }
        
        public string data_envio {
            get {
                return this.data_envioField;
            }
            set {
                this.data_envioField = value;
            }
        }
        
        public string hora_envio {
            get {
                return this.hora_envioField;
            }
            set {
                this.hora_envioField = value;
            }
        }
        
        public string ip_origem {
            get {
                return this.ip_origemField;
            }
            set {
                this.ip_origemField = value;
            }
        }
        
        public string total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        public string desconto {
            get {
                return this.descontoField;
            }
            set {
                this.descontoField = value;
            }
        }
        
        public string valor_cupom {
            get {
                return this.valor_cupomField;
            }
            set {
                this.valor_cupomField = value;
            }
        }
        
        public string comissao {
            get {
                return this.comissaoField;
            }
            set {
                this.comissaoField = value;
            }
        }
        
        public string valor_frete {
            get {
                return this.valor_freteField;
            }
            set {
                this.valor_freteField = value;
            }
        }
        
        public string frete_pago {
            get {
                return this.frete_pagoField;
            }
            set {
                this.frete_pagoField = value;
            }
        }
        
        public string cod_rastreamento {
            get {
                return this.cod_rastreamentoField;
            }
            set {
                this.cod_rastreamentoField = value;
            }
        }
        
        public string obs_loja {
            get {
                return this.obs_lojaField;
            }
            set {
                this.obs_lojaField = value;
            }
        }
        
        public string obs_cliente {
            get {
                return this.obs_clienteField;
            }
            set {
                this.obs_clienteField = value;
            }
        }
        
        public string obs_pagamento {
            get {
                return this.obs_pagamentoField;
            }
            set {
                this.obs_pagamentoField = value;
            }
        }
        
        public string obs_frete {
            get {
                return this.obs_freteField;
            }
            set {
                this.obs_freteField = value;
            }
        }
        
        public string valor_imposto {
            get {
                return this.valor_impostoField;
            }
            set {
                this.valor_impostoField = value;
            }
        }
        
        public string valor_embalagem {
            get {
                return this.valor_embalagemField;
            }
            set {
                this.valor_embalagemField = value;
            }
        }
        
        public string local_venda {
            get {
                return this.local_vendaField;
            }
            set {
                this.local_vendaField = value;
            }
        }
        
        public string nro_cupom {
            get {
                return this.nro_cupomField;
            }
            set {
                this.nro_cupomField = value;
            }
        }
        
        public string parceiro {
            get {
                return this.parceiroField;
            }
            set {
                this.parceiroField = value;
            }
        }
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class ClienteSemDadosPedidoAvancado {
        
        private string id_clienteField;
        
        private string paisField;
        
        private string revendaField;
        
        private string tipo_pessoaField;
        
        private string bloqueadoField;
        
        private string clienteField;
        
        private string cnpj_cpfField;
        
        private string ie_rgField;
        
        private string data_nascField;
        
        private string data_cadastroField;
        
        private string emailField;
        
        private string observacaoField;
        
        private string logradouroField;
        
        private string numeroField;
        
        private string bairroField;
        
        private string complementoField;
        
        private string cepField;
        
        private string cidadeField;
        
        private string ufField;
        
        private string telefoneField;
        
        private string faxField;
        
        private string celularField;
        
        private string sexoField;
        
        private string apelidoField;
        
        private string desconto_revendaField;
        
        private EnderecoCliente[] enderecosField;
        
        private DadoExtra[] dados_extrasField;
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string id_cliente {
            get {
                return this.id_clienteField;
            }
            set {
                this.id_clienteField = value;
            }
        }
        
        public string pais {
            get {
                return this.paisField;
            }
            set {
                this.paisField = value;
            }
        }
        
        public string revenda {
            get {
                return this.revendaField;
            }
            set {
                this.revendaField = value;
            }
        }
        
        public string tipo_pessoa {
            get {
                return this.tipo_pessoaField;
            }
            set {
                this.tipo_pessoaField = value;
            }
        }
        
        public string bloqueado {
            get {
                return this.bloqueadoField;
            }
            set {
                this.bloqueadoField = value;
            }
        }
        
        public string cliente {
            get {
                return this.clienteField;
            }
            set {
                this.clienteField = value;
            }
        }
        
        public string cnpj_cpf {
            get {
                return this.cnpj_cpfField;
            }
            set {
                this.cnpj_cpfField = value;
            }
        }
        
        public string ie_rg {
            get {
                return this.ie_rgField;
            }
            set {
                this.ie_rgField = value;
            }
        }
        
        public string data_nasc {
            get {
                return this.data_nascField;
            }
            set {
                this.data_nascField = value;
            }
        }
        
        public string data_cadastro {
            get {
                return this.data_cadastroField;
            }
            set {
                this.data_cadastroField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        public string logradouro {
            get {
                return this.logradouroField;
            }
            set {
                this.logradouroField = value;
            }
        }
        
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        public string bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        public string complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }
        
        public string cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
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
        
        public string telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
            }
        }
        
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public string celular {
            get {
                return this.celularField;
            }
            set {
                this.celularField = value;
            }
        }
        
        public string sexo {
            get {
                return this.sexoField;
            }
            set {
                this.sexoField = value;
            }
        }
        
        public string apelido {
            get {
                return this.apelidoField;
            }
            set {
                this.apelidoField = value;
            }
        }
        
        public string desconto_revenda {
            get {
                return this.desconto_revendaField;
            }
            set {
                this.desconto_revendaField = value;
            }
        }
        
        public EnderecoCliente[] enderecos {
            get {
                return this.enderecosField;
            }
            set {
                this.enderecosField = value;
            }
        }
        
        public DadoExtra[] dados_extras {
            get {
                return this.dados_extrasField;
            }
            set {
                this.dados_extrasField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class EnderecoCliente {
        
        private string tipoField;
        
        private string descricaoField;
        
        private string tipo_entregaField;
        
        private string destinatarioField;
        
        private string logradouroField;
        
        private string numeroField;
        
        private string complementoField;
        
        private string bairroField;
        
        private string cidadeField;
        
        private string ufField;
        
        private string cepField;
        
        private string paisField;
        
        public string tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
        
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        public string tipo_entrega {
            get {
                return this.tipo_entregaField;
            }
            set {
                this.tipo_entregaField = value;
            }
        }
        
        public string destinatario {
            get {
                return this.destinatarioField;
            }
            set {
                this.destinatarioField = value;
            }
        }
        
        public string logradouro {
            get {
                return this.logradouroField;
            }
            set {
                this.logradouroField = value;
            }
        }
        
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        public string complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }
        
        public string bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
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
        
        public string cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
            }
        }
        
        public string pais {
            get {
                return this.paisField;
            }
            set {
                this.paisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="https://www.store.example/webservice/v2/ws_servidor.php")]
    public partial class DadoExtra {
        
        private string campoField;
        
        private string valorField;
        
        public string campo {
            get {
                return this.campoField;
            }
            set {
                this.campoField = value;
            }
        }
        
        public string valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
}
