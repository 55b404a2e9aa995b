/*
 * Plain classes that mirror the JSON of the store's REST responses and hold no logic. Each Obj*
 * wrapper mirrors one envelope key, such as {"Brand": {...}}, so its property name has to match
 * that key for a name-matching deserializer to fill it. List responses pair a Paging block with
 * their items. Scalars are all strings, so callers parse numbers and dates themselves, and a key
 * absent from the JSON leaves its member null.
 */
using System.Collections;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo.JSON
{
    /// <summary>
    /// Paging block of every store list. The client continues from page and stops once offset
    /// reaches total.
    /// </summary>
    public class Paging
    {
        /// <summary>
        /// Kept as text, so compare these only after parsing: as strings "9" compares greater than
        /// "10".
        /// </summary>
        public string total { get; set; }
        public string page { get; set; }
        public string offset { get; set; }
    }

    public class Url
    {
    }

    public class Thumbs
    {
    }

    /// <summary>
    /// Orders holds untyped {"Order": {...}} items; they are converted with Geral.ToListObject.
    /// </summary>
    public class ObjPedidos
    {
        public Paging paging { get; set; }
        public ArrayList Orders { get; set; }
    }

    public class ObjDadosPedido
    {
        public Order Order { get; set; }
    }

    public class ObjBrand
    {
        public Brand Brand { get; set; }
    }

    public class ObjBrands
    {
        public Paging paging { get; set; }
        /// <summary>
        /// Untyped like ObjPedidos.Orders, so each item has to be converted before its members can
        /// be read.
        /// </summary>
        public ArrayList Brands { get; set; }
    }

    public class ObjCategory
    {
        public Category Category { get; set; }
    }

    public class ObjVariant
    {
        public Variant Variant { get; set; }
    }

    public class ObjVariant2
    {
        /// <summary>
        /// Uses the same JSON key "Variant" as ObjVariant but the Variant2 shape, so one envelope
        /// can be read into either type; ObjVariants lists these.
        /// </summary>
        public Variant2 Variant { get; set; }
    }

    public class ObjVariants
    {
        /// <summary>
        /// A typed list with no paging block, unlike the ArrayList lists above.
        /// </summary>
        public List<ObjVariant2> Variants { get; set; }
    }

    public class ObjDadosNotas
    {
        /// <summary>
        /// Each item stays an untyped object, and reading its shape is left to the caller.
        /// </summary>
        public object[] OrderInvoices { get; set; }
    }

    /// <summary>
    /// The order as read from /orders/{id}/complete. List items of /orders carry only the scalar
    /// members.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Amounts such as total, discount and shipment_value are text too, and need parsing with
        /// the decimal separator the JSON uses.
        /// </summary>
        public string id { get; set; }
        public string status { get; set; }
        public string customer_id { get; set; }
        public string customer_note { get; set; }
        public string store_note { get; set; }
        public string partner_id { get; set; }
        public string point_sale { get; set; }
        public string payment_method { get; set; }
        public string payment_method_id { get; set; }
        public string payment_method_rate { get; set; }
        public string shipment { get; set; }
        public string shipment_value { get; set; }
        public string partial_total { get; set; }
        public string total { get; set; }
        public string discount { get; set; }
        public string total_comission { get; set; }
        public string sending_code { get; set; }
        public coupon coupon { get; set; }
        public Customer Customer { get; set; }
        /// <summary>
        /// Each element is itself a wrapper, so the JSON reads "ProductsSold": [{"ProductsSold":
        /// {...}}, ...] and an item's data sits at ProductsSold[i].ProductsSold. Payment[i].Payment
        /// and MlOrder[i].MlOrder follow the same pattern.
        /// </summary>
        public ProductsSolds[] ProductsSold { get; set; }
        public Payments[] Payment { get; set; }
        public MarketplaceOrderClass[] MarketplaceOrder { get; set; }
        public MlOrderClass[] MlOrder { get; set; }
    }

    public class Customer
    {
        public string id { get; set; }
        public string type { get; set; }
        public string cpf { get; set; }
        public string cnpj { get; set; }
        public string name { get; set; }
        public string company_name { get; set; }
        public string rg { get; set; }
        public string state_inscription { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string cellphone { get; set; }
        public string birth_date { get; set; }
        public string created { get; set; }
        public string credit_limit { get; set; }
        public string observation { get; set; }
        public string partner_id { get; set; }
        public string zip_code { get; set; }
        public string address { get; set; }
        public string number { get; set; }
        public string complement { get; set; }
        public string neighborhood { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        /// <summary>
        /// An array of wrappers like ProductsSold: each address is at
        /// CustomerAddresses[i].CustomerAddress, and its type says which kind it is.
        /// </summary>
        public CustomerAddresses[] CustomerAddresses { get; set; }
    }

    public class CustomerAddresses
    {
        public CustomerAddress CustomerAddress { get; set; }
    }

    /// <summary>
    /// An address of the order: the delivery address of the order is read as one.
    /// </summary>
    public class Shippings
    {
        public string zip_code { get; set; }
        public string address { get; set; }
        public string number { get; set; }
        public string complement { get; set; }
        public string neighborhood { get; set; }
        public string city { get; set; }
        public string state { get; set; }
    }

    /// <summary>
    /// type "0" is the billing address, "1" a delivery address.
    /// </summary>
    public class CustomerAddress : Shippings
    {
        /// <summary>
        /// Held as text, so a check must use the strings "0" and "1", not numbers; the address
        /// fields themselves are inherited from Shippings.
        /// </summary>
        public string type { get; set; }
    }

    public class ProductsSolds
    {
        public ProductSold ProductsSold { get; set; }
    }

    public class ProductSold
    {
        public string id { get; set; }
        public string product_id { get; set; }
        public string order_id { get; set; }
        public string reference { get; set; }
        public string quantity { get; set; }
        public string price { get; set; }
        public List<SkuVariant> Sku { get; set; }
    }

    public class Payments
    {
        public Payment Payment { get; set; }
    }

    public class Payment
    {
        public string id { get; set; }
        public string method { get; set; }
        public string value { get; set; }
        public string date { get; set; }
    }

    /// <summary>
    /// Wrapper of the marketplace user, in the way MarketplaceOrderClass wraps MarketplaceOrder.
    /// </summary>
    public class MlOrderClass
    {
        public MlOrder MlOrder { get; set; }
    }

    public class MlOrder
    {
        public string user_id { get; set; }
    }
}
