/*
 * Data classes that hold JSON payloads of a remote store API: coupons, product tax codes, brands,
 * products, categories, variants, order statuses and marketplace orders. Each class is a bag of
 * auto-properties with no behavior. Their lowercase snake_case names follow the JSON keys, so a
 * serializer that matches by name binds them without attributes. Nearly every scalar is a string,
 * so prices, stock, weights, flags and dates stay as text until callers parse them. List responses
 * pair a Paging object with the item collection, and single items may come wrapped in a
 * one-property class named after their JSON key.
 */
using System.Collections;
using System.Collections.Generic;

namespace TrayIntegracao.Modelo.JSON
{
    /// <summary>
    /// discount is text whose meaning depends on type, so the same digits are read either as a
    /// percentage or as an absolute amount; the class itself does no parsing.
    /// </summary>
    public class coupon
    {
        public string code { get; set; }
        public string discount { get; set; }
        //Porcentagem ou Valor absoluto
        public string type { get; set; }
    }

    /// <summary>
    /// All four fields are strings, so the identifiers and the CFOP code travel as text, and
    /// nothing in this class enforces the length noted on cfop.
    /// </summary>
    public class ProductCfop
    {
        public string product_id { get; set; }
        //Apenas quando o produto é uma variação.
        public string variation_id { get; set; }
        //CFOP do produto que será registrado na nota fiscal (Máx: 4 caractéres) 
        public string cfop { get; set; }
        //ID da NF no sistema do cliente
        public string order_invoice_id { get; set; }
    }

    public class Brand
    {
        public string id { get; set; }
        public string slug { get; set; }
        public string brand { get; set; }
    }

    /// <summary>
    /// Flat product shape with six fixed picture_source slots instead of an image list;
    /// related_categories is a single string here, whereas ProductObj holds it as a list.
    /// </summary>
    public class Product
    {
        public string id { get; set; }
        public string ean { get; set; }
        public string name { get; set; }
        public string ncm { get; set; }
        public string description { get; set; }
        public string description_small { get; set; }
        public string price { get; set; }
        public string cost_price { get; set; }
        public string promotional_price { get; set; }
        public string start_promotion { get; set; }
        public string end_promotion { get; set; }
        public string brand { get; set; }
        public string model { get; set; }
        public string weight { get; set; }
        public string lenght { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string stock { get; set; }
        public string category_id { get; set; }
        public string available { get; set; }
        public string reference { get; set; }
        public string picture_source_1 { get; set; }
        public string picture_source_2 { get; set; }
        public string picture_source_3 { get; set; }
        public string picture_source_4 { get; set; }
        public string picture_source_5 { get; set; }
        public string picture_source_6 { get; set; }
        /// <summary>
        /// Meta tags are held as an array here, while most other collections in these classes are
        /// generic Lists.
        /// </summary>
        public MetaTags[] metatag { get; set; }
        public string payment_option { get; set; }
        public string related_categories { get; set; }
        public string release_date { get; set; }
    }

    public class Category
    {
        public string id { get; set; }
        public string parent_id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string slug { get; set; }
    }

    /// <summary>
    /// Variant is the element type of ProductObj.Variant. Variant2 has the same core fields plus
    /// payment options, colors, images, SKU pairs and a URL, so a richer variant payload needs
    /// Variant2 to keep those keys.
    /// </summary>
    public class Variant
    {
        public string id { get; set; }
        public string ean { get; set; }
        public string order { get; set; }
        public string product_id { get; set; }
        public string price { get; set; }
        public string cost_price { get; set; }
        public string stock { get; set; }
        public string minimum_stock { get; set; }
        public string reference { get; set; }
        public string weight { get; set; }
        public string cubic_weight { get; set; }
        public string length { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string start_promotion { get; set; }
        public string end_promotion { get; set; }
        public string promotional_price { get; set; }
        public string available { get; set; }
    }

    public class Variant2
    {
        public string id { get; set; }
        public string ean { get; set; }
        public string order { get; set; }
        public string product_id { get; set; }
        public string price { get; set; }
        public string cost_price { get; set; }
        public string dollar_cost_price { get; set; }
        public string stock { get; set; }
        public string minimum_stock { get; set; }
        public string reference { get; set; }
        public string weight { get; set; }
        public string length { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string start_promotion { get; set; }
        public string end_promotion { get; set; }
        public string promotional_price { get; set; }
        public string payment_option { get; set; }
        /// <summary>
        /// This list is typed as PaymentOptionDetail here, while ProductObj keeps the same key as
        /// List&lt;object&gt;.
        /// </summary>
        public List<PaymentOptionDetail> payment_option_details { get; set; }
        public string available { get; set; }
        public string illustrative_image { get; set; }
        public string quantity_sold { get; set; }
        public string color_id_1 { get; set; }
        public string color_id_2 { get; set; }
        public string payment_option_html { get; set; }
        public string cubic_weight { get; set; }
        /// <summary>
        /// Each element is a type/value pair of text.
        /// </summary>
        public List<SkuVariant> Sku { get; set; }
        public Url url { get; set; }
        public List<VariantImage> VariantImage { get; set; }
    }

    /// <summary>
    /// plots, value and tax are strings, so any installment arithmetic needs parsing by the caller
    /// first.
    /// </summary>
    public class PaymentOptionDetail
    {
        public string display_name { get; set; }
        public string type { get; set; }
        public string plots { get; set; }
        public string value { get; set; }
        public string tax { get; set; }
    }

    public class VariantImage
    {
        public string http { get; set; }
        public string https { get; set; }
        public Thumbs thumbs { get; set; }
    }

    public class SkuVariant
    {
        public string type { get; set; }
        public string value { get; set; }
    }

    public class MetaTags
    {
        public string type { get; set; }
        public string content { get; set; }
        public string local { get; set; }
    }

    /// <summary>
    /// Products is an untyped ArrayList, so each element arrives as object and must be cast or
    /// converted by the caller. sort and the filter members are object, so any JSON shape binds to
    /// them without a schema. ProductsTray is the typed alternative for product lists.
    /// </summary>
    public class ObjProducts
    {
        public Paging paging { get; set; }
        public object sort { get; set; }
        public object avaliableFilters { get; set; }
        public object appliedFilters { get; set; }
        public ArrayList Products { get; set; }
    }

    /// <summary>
    /// The same paging envelope as ObjProducts. OrderStatuses is also an ArrayList, so entries are
    /// not typed as OrderStatus until the caller converts them.
    /// </summary>
    public class ObjOrderStatus
    {
        public Paging paging { get; set; }
        public object sort { get; set; }
        public object avalableFilters { get; set; }
        public object appliedFilters { get; set; }
        public ArrayList OrderStatuses { get; set; }
    }
    /// <summary>
    /// All three fields are strings, show_backoffice included, so any flag it carries is compared
    /// as text.
    /// </summary>
    public class OrderStatus
    {
        public string id { get; set; }
        public string status { get; set; }
        public string show_backoffice { get; set; }
    }

    /// <summary>
    /// The single property's name matches the key the order object is nested under, so
    /// deserializing the outer JSON gives the inner MarketplaceOrder through this property.
    /// </summary>
    public class MarketplaceOrderClass
    {
        public MarketplaceOrder MarketplaceOrder { get; set; }
    }


    /// <summary>
    /// created and updated stay as raw strings, so no date format or time zone is assumed at this
    /// level.
    /// </summary>
    public class MarketplaceOrder
    {
        public string id { get; set; }
        public string order_id { get; set; }
        public string marketplace_name { get; set; }
        public string marketplace_seller_name { get; set; }
        public string marketplace_seller_id { get; set; }
        public string marketplace_document { get; set; }
        public string payment_responsible_document { get; set; }
        public string marketplace_order_id { get; set; }
        public string marketplace_shipping_id { get; set; }
        public string marketplace_shipping_type { get; set; }
        public string marketplace_internal_status { get; set; }
        public string marketplace_printing_available { get; set; }
        public string created { get; set; }
        public string updated { get; set; }
    }


    /// <summary>
    /// The fullest product record, with its variants in Variant and its categories in
    /// related_categories and all_categories. Collections whose item shape is not modeled
    /// (Properties, payment_option_details, AdditionalInfos) are List&lt;object&gt;, so their items
    /// stay as whatever the serializer makes of untyped values.
    /// </summary>
    public class ProductObj
    {
        public string modified { get; set; }
        public string ean { get; set; }
        public string is_kit { get; set; }
        public string slug { get; set; }
        public string ncm { get; set; }
        public string activation_date { get; set; }
        public string deactivation_date { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string price { get; set; }
        public string cost_price { get; set; }
        public string dollar_cost_price { get; set; }
        public string promotional_price { get; set; }
        public string start_promotion { get; set; }
        public string end_promotion { get; set; }
        public string brand { get; set; }
        public string brand_id { get; set; }
        public string model { get; set; }
        public string weight { get; set; }
        public string length { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string stock { get; set; }
        public string category_id { get; set; }
        public string available { get; set; }
        public string availability { get; set; }
        public string reference { get; set; }
        public string hot { get; set; }
        public string release { get; set; }
        public string additional_button { get; set; }
        public string has_variation { get; set; }
        public string rating { get; set; }
        public string count_rating { get; set; }
        public string quantity_sold { get; set; }
        public string created { get; set; }
        public List<object> Properties { get; set; }
        public string payment_option { get; set; }
        public List<object> payment_option_details { get; set; }
        public List<string> related_categories { get; set; }
        public string release_date { get; set; }
        public string shortcut { get; set; }
        public string virtual_product { get; set; }
        public string minimum_stock { get; set; }
        public string minimum_stock_alert { get; set; }
        public string free_shipping { get; set; }
        public string video { get; set; }
        public MetaTags[] metatag { get; set; }
        public string payment_option_html { get; set; }
        public string upon_request { get; set; }
        public string available_for_purchase { get; set; }
        public List<string> all_categories { get; set; }
        public List<object> AdditionalInfos { get; set; }
        public string id_campaign { get; set; }
        public string kit_has_variation { get; set; }
        public List<Variant> Variant { get; set; }
    }

    /// <summary>
    /// Wraps ProductObj under the key Product, so list entries shaped as an object with a Product
    /// member bind directly.
    /// </summary>
    public class ProductResponse
    {
        public ProductObj Product { get; set; }
    }

    /// <summary>
    /// Typed counterpart of ObjProducts: each list element must still be unwrapped through its
    /// Product property to reach the fields.
    /// </summary>
    public class ProductsTray
    {
        public Paging paging { get; set; }
        public List<ProductResponse> Products { get; set; }
    }

    /// <summary>
    /// The same paging, sort and filter envelope as ObjProducts, but with the Brands list typed
    /// instead of an ArrayList.
    /// </summary>
    public class RootObjBrands
    {
        public Paging paging { get; set; }
        public object sort { get; set; }
        public object availableFilters { get; set; }
        public object appliedFilters { get; set; }
        public List<ObjBrand> Brands { get; set; }
    }
}
