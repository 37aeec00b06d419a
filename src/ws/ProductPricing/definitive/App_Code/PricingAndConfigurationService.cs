/*
 * Declares the SOAP contract of a pricing and configuration service for WCF: five operations, the
 * message classes that carry each request and answer body, and the XmlSerializer types that fix
 * element names, namespaces and order on the wire. A call arrives as a bare body element in the
 * PPC namespace. WCF picks the operation by its Action and deserializes the request's fields from
 * the SharedObjects namespace. The implementation wraps its answer object in the matching
 * Response1 class, whose single body member is serialized in the sequence its Order values give.
 * The three namespaces are shared through Namespaces, imported with using static so attributes can
 * name them directly.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace PromoStandards.PPC.Contract
{
    using static Namespaces;

    /// <summary>
    /// Namespace URIs used by every attribute below: PPC holds the operation roots and many
    /// response elements, SO the shared fields, and ISO4217 only the currency enum's type. Changing
    /// one changes the qualified names clients must send and read, and the tests hard-code the
    /// first two.
    /// </summary>
    public static class Namespaces
    {
        public const string PPC = "http://www.promostandards.org/WSDL/PricingAndConfiguration/1.0.0/";
        public const string SO = "http://www.promostandards.org/WSDL/PricingAndConfiguration/1.0.0/SharedObjects/";
        public const string ISO4217 = "http://www.isotc211.org/iso4217/";
    }

    /// <summary>
    /// XmlSerializerFormat on each operation replaces the DataContractSerializer, so the
    /// XmlElement, XmlArray and XmlType attributes below decide the XML. SupportFaults sends faults
    /// through the same serializer.
    /// </summary>
    [ServiceContract(Namespace = PPC)]
    public interface PricingAndConfigurationService
    {
        /// <summary>
        /// Action is the bare operation name, so a call's SOAPAction header must carry exactly that
        /// text for WCF to route it here; the tests send it in quotes, as SOAP 1.1 allows.
        /// </summary>
        [OperationContract(Action = "getAvailableLocations"), XmlSerializerFormat(SupportFaults = true)]
        getAvailableLocationsResponse1 getAvailableLocations(getAvailableLocationsRequest1 request);

        [OperationContract(Action = "getDecorationColors"), XmlSerializerFormat(SupportFaults = true)]
        getDecorationColorsResponse1 getDecorationColors(getDecorationColorsRequest1 request);

        [OperationContract(Action = "getFobPoints"), XmlSerializerFormat(SupportFaults = true)]
        getFobPointsResponse1 getFobPoints(getFobPointsRequest1 request);

        [OperationContract(Action = "getAvailableCharges"), XmlSerializerFormat(SupportFaults = true)]
        getAvailableChargesResponse1 getAvailableCharges(getAvailableChargesRequest1 request);

        [OperationContract(Action = "getConfigurationAndPricing"), XmlSerializerFormat(SupportFaults = true)]
        getConfigurationAndPricingResponse1 getConfigurationAndPricing(getConfigurationAndPricingRequest1 request);
    }

    /// <summary>
    /// IsWrapped = false puts the single body member straight into the SOAP Body, so the Body's
    /// child is the GetAvailableLocationsRequest element itself, not a wrapper named after the
    /// operation. Every message class here follows this pattern.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class getAvailableLocationsRequest1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetAvailableLocationsRequest GetAvailableLocationsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class getAvailableLocationsResponse1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetAvailableLocationsResponse GetAvailableLocationsResponse;

        /// <summary>
        /// A response is built by handing over the finished body object; only that member is
        /// serialized, so the class adds no XML of its own.
        /// </summary>
        public getAvailableLocationsResponse1(GetAvailableLocationsResponse response)
        {
            GetAvailableLocationsResponse = response;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class getDecorationColorsRequest1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetDecorationColorsRequest GetDecorationColorsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class getDecorationColorsResponse1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetDecorationColorsResponse GetDecorationColorsResponse;

        public getDecorationColorsResponse1(GetDecorationColorsResponse response)
        {
            GetDecorationColorsResponse = response;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class getFobPointsRequest1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetFobPointsRequest GetFobPointsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class getFobPointsResponse1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetFobPointsResponse GetFobPointsResponse;

        public getFobPointsResponse1(GetFobPointsResponse response)
        {
            GetFobPointsResponse = response;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class getAvailableChargesRequest1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetAvailableChargesRequest GetAvailableChargesRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class getAvailableChargesResponse1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetAvailableChargesResponse GetAvailableChargesResponse;

        public getAvailableChargesResponse1(GetAvailableChargesResponse response)
        {
            GetAvailableChargesResponse = response;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class getConfigurationAndPricingRequest1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetConfigurationAndPricingRequest GetConfigurationAndPricingRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class getConfigurationAndPricingResponse1
    {
        [MessageBodyMember(Namespace = PPC, Order = 0)] public GetConfigurationAndPricingResponse GetConfigurationAndPricingResponse;

        public getConfigurationAndPricingResponse1(GetConfigurationAndPricingResponse response)
        {
            GetConfigurationAndPricingResponse = response;
        }
    }

    // No Order on the requests: Mono reads an ordered sequence only up to the first element that the type does not hold.
    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetAvailableLocationsRequest
    {
        /// <summary>
        /// This request type reads only productId. The wsVersion, id, password and localization
        /// elements a client sends are skipped as unknown, so this operation has nothing to check
        /// them with.
        /// </summary>
        [XmlElement(Namespace = SO)] public string productId;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetDecorationColorsRequest
    {
        /// <summary>
        /// An absent element leaves its string null. A sent element with no field here, such as the
        /// locationId the tests send, is skipped rather than failing the call.
        /// </summary>
        [XmlElement(Namespace = SO)] public string wsVersion;
        [XmlElement(Namespace = SO)] public string id;
        [XmlElement(Namespace = SO)] public string password;
        [XmlElement(Namespace = SO)] public string productId;
        [XmlElement(Namespace = SO)] public string localizationCountry;
        [XmlElement(Namespace = SO)] public string localizationLanguage;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetFobPointsRequest
    {
        [XmlElement(Namespace = SO)] public string wsVersion;
        [XmlElement(Namespace = SO)] public string id;
        [XmlElement(Namespace = SO)] public string password;
        [XmlElement(Namespace = SO)] public string productId;
        [XmlElement(Namespace = SO)] public string localizationCountry;
        [XmlElement(Namespace = SO)] public string localizationLanguage;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetAvailableChargesRequest
    {
        [XmlElement(Namespace = SO)] public string wsVersion;
        [XmlElement(Namespace = SO)] public string id;
        [XmlElement(Namespace = SO)] public string password;
        [XmlElement(Namespace = SO)] public string productId;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetConfigurationAndPricingRequest
    {
        [XmlElement(Namespace = SO)] public string wsVersion;
        [XmlElement(Namespace = SO)] public string id;
        [XmlElement(Namespace = SO)] public string password;
        [XmlElement(Namespace = SO)] public string productId;
        [XmlElement(Namespace = SO)] public string partId;
        /// <summary>
        /// An omitted currency stays CAD, the enum's zero value, and an omitted priceType stays
        /// Customer, so a missing element cannot be told from one sent with that value. A code
        /// outside the enum, such as EUR, makes deserialization fail.
        /// </summary>
        [XmlElement(Namespace = SO)] public CurrencyCodeType currency;
        [XmlElement(Namespace = SO)] public string fobId;
        [XmlElement(Namespace = SO)] public priceType priceType;
        [XmlElement(Namespace = SO)] public string localizationCountry;
        [XmlElement(Namespace = SO)] public string localizationLanguage;
        /// <summary>
        /// For the same reason an absent configurationType reads as Blank.
        /// </summary>
        [XmlElement(Namespace = SO)] public configurationType configurationType;
    }

    [XmlType(Namespace = SO)]
    public class ErrorMessage
    {
        /// <summary>
        /// Both fields take the SO namespace from XmlType. An int has no Specified flag, so code is
        /// written even when it is 0.
        /// </summary>
        [XmlElement(Order = 0)] public int code;
        [XmlElement(Order = 1)] public string description;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetAvailableLocationsResponse
    {
        /// <summary>
        /// Once one member has an Order, XmlSerializer requires it on all of them, and it writes
        /// elements in that order. A null array leaves AvailableLocationArray out, while an empty
        /// one writes the wrapper with no items. Unlike the other responses, this one has no
        /// ErrorMessage.
        /// </summary>
        [XmlArray(Order = 0)] public AvailableLocation[] AvailableLocationArray;
    }

    [XmlType(Namespace = PPC)]
    public class AvailableLocation
    {
        /// <summary>
        /// Array items are named after their type, AvailableLocation here, while the fields inside
        /// take the namespace each attribute gives.
        /// </summary>
        [XmlElement(Namespace = SO, Order = 0)] public int locationId;
        [XmlElement(Namespace = SO, Order = 1)] public string locationName;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetDecorationColorsResponse
    {
        /// <summary>
        /// Members without a Namespace take the XmlType namespace, PPC here, while ErrorMessage
        /// sits in SO. The namespace is set per element, and moving one changes the name clients
        /// look up.
        /// </summary>
        [XmlElement(Order = 0)] public GetDecorationColorsResponseDecorationColors DecorationColors;
        [XmlElement(Namespace = SO, Order = 1)] public ErrorMessage ErrorMessage;
    }

    [XmlType(Namespace = PPC)]
    public class GetDecorationColorsResponseDecorationColors
    {
        [XmlArray(Order = 0)] public Color[] ColorArray;
        [XmlElement(Namespace = SO, Order = 1)] public string productId;
        [XmlElement(Namespace = SO, Order = 2)] public int locationId;
        [XmlArray(Order = 3)] public DecorationMethod[] DecorationMethodArray;
        /// <summary>
        /// Plain bools are always written, as false when never set.
        /// </summary>
        [XmlElement(Order = 4)] public bool pmsMatch;
        [XmlElement(Order = 5)] public bool fullColor;
    }

    [XmlType(Namespace = PPC)]
    public class Color
    {
        [XmlElement(Namespace = SO, Order = 0)] public string colorId;
        [XmlElement(Namespace = SO, Order = 1)] public string colorName;
    }

    [XmlType(Namespace = PPC)]
    public class DecorationMethod
    {
        [XmlElement(Namespace = SO, Order = 0)] public int decorationId;
        [XmlElement(Namespace = SO, Order = 1)] public string decorationName;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetFobPointsResponse
    {
        [XmlArray(Order = 0)] public FobPoint[] FobPointArray;
        [XmlElement(Namespace = SO, Order = 1)] public ErrorMessage ErrorMessage;
    }

    [XmlType(Namespace = PPC)]
    public class FobPoint
    {
        [XmlElement(Namespace = SO, Order = 0)] public string fobId;
        /// <summary>
        /// fobCity, fobState and fobCountry are in PPC, while fobId and fobPostalCode are in SO;
        /// the tests' expected strings depend on this split.
        /// </summary>
        [XmlElement(Order = 1)] public string fobCity;
        [XmlElement(Order = 2)] public string fobState;
        [XmlElement(Namespace = SO, Order = 3)] public string fobPostalCode;
        [XmlElement(Order = 4)] public string fobCountry;
        [XmlArray(Order = 5)] public CurrencySupported[] CurrencySupportedArray;
        [XmlArray(Order = 6)] public Product[] ProductArray;
    }

    [XmlType(Namespace = PPC)]
    public class CurrencySupported
    {
        [XmlElement(Namespace = SO, Order = 0)] public CurrencyCodeType currency;
    }

    [XmlType(Namespace = PPC)]
    public class Product
    {
        [XmlElement(Namespace = SO, Order = 0)] public string productId;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetAvailableChargesResponse
    {
        [XmlArray(Order = 0)] public AvailableCharge[] AvailableChargeArray;
        [XmlElement(Namespace = SO, Order = 1)] public ErrorMessage ErrorMessage;
    }

    [XmlType(Namespace = PPC)]
    public class AvailableCharge
    {
        [XmlElement(Namespace = SO, Order = 0)] public int chargeId;
        [XmlElement(Namespace = SO, Order = 1)] public string chargeName;
        [XmlElement(Namespace = SO, Order = 2)] public string chargeDescription;
        [XmlElement(Namespace = SO, Order = 3)] public chargeType chargeType;
    }

    [XmlRoot(Namespace = PPC), XmlType(Namespace = PPC)]
    public class GetConfigurationAndPricingResponse
    {
        [XmlElement(Order = 0)] public Configuration Configuration;
        [XmlElement(Namespace = SO, Order = 1)] public ErrorMessage ErrorMessage;
    }

    [XmlType(Namespace = PPC)]
    public class Configuration
    {
        [XmlArray(Order = 0)] public Part[] PartArray;
        [XmlArray(Order = 1)] public Location[] LocationArray;
        [XmlElement(Namespace = SO, Order = 2)] public string productId;
        [XmlElement(Namespace = SO, Order = 3)] public CurrencyCodeType currency;
        /// <summary>
        /// Unlike the other arrays, this wrapper lives in SO and its items are named Fob, not
        /// FobArrayFob. IsNullable = false leaves a null entry out instead of writing a nil
        /// element.
        /// </summary>
        [XmlArray(Namespace = SO, Order = 4), XmlArrayItem("Fob", IsNullable = false)] public FobArrayFob[] FobArray;
        [XmlElement(Namespace = SO, Order = 5)] public priceType priceType;
    }

    [XmlType(Namespace = PPC)]
    public class Part
    {
        [XmlElement(Namespace = SO, Order = 0)] public string partId;
        [XmlElement(Namespace = SO, Order = 1)] public string partDescription;
        [XmlArray(Order = 2)] public PartPrice[] PartPriceArray;
        [XmlElement(Namespace = SO, Order = 3)] public int partGroup;
        [XmlElement(Namespace = SO, Order = 4)] public int nextPartGroup;
        /// <summary>
        /// XmlSerializer's Specified pattern: nextPartGroup is written only while this flag is
        /// true, and the flag itself never appears in the XML.
        /// </summary>
        [XmlIgnore] public bool nextPartGroupSpecified;
        [XmlElement(Namespace = SO, Order = 5)] public bool partGroupRequired;
        [XmlElement(Namespace = SO, Order = 6)] public string partGroupDescription;
        [XmlElement(Namespace = SO, Order = 7)] public decimal ratio;
        /// <summary>
        /// A nullable with IsNullable = true writes null as an empty element marked xsi:nil instead
        /// of dropping it, so defaultPart and the decoration sizes below are always present.
        /// </summary>
        [XmlElement(Namespace = SO, IsNullable = true, Order = 8)] public bool? defaultPart;
        [XmlArray(Order = 9), XmlArrayItem("LocationId")] public PartLocationId[] LocationIdArray;
    }

    [XmlType(Namespace = PPC)]
    public class PartPrice
    {
        [XmlElement(Order = 0)] public int minQuantity;
        [XmlElement(Order = 1)] public decimal price;
        [XmlElement(Order = 2)] public string discountCode;
        [XmlElement(Order = 3)] public PartPricePriceUom priceUom;
        /// <summary>
        /// Written as xs:dateTime. A value whose Kind is unspecified carries no offset, as the
        /// tests' year-start and year-end dates show.
        /// </summary>
        [XmlElement(Order = 4)] public DateTime priceEffectiveDate;
        [XmlElement(Order = 5)] public DateTime priceExpiryDate;
    }

    [XmlType(Namespace = SO)]
    public class FobArrayFob
    {
        [XmlElement(Order = 0)] public string fobId;
        [XmlElement(Order = 1)] public string fobPostalCode;
    }

    [XmlType(Namespace = PPC)]
    public class PartLocationId
    {
        [XmlElement(Namespace = SO, Order = 0)] public int locationId;
    }

    [XmlType(Namespace = PPC)]
    public class Location
    {
        [XmlElement(Namespace = SO, Order = 0)] public int locationId;
        [XmlElement(Namespace = SO, Order = 1)] public string locationName;
        [XmlArray(Order = 2)] public Decoration[] DecorationArray;
        [XmlElement(Namespace = SO, Order = 3)] public int decorationsIncluded;
        [XmlElement(Namespace = SO, Order = 4)] public bool defaultLocation;
        [XmlElement(Namespace = SO, Order = 5)] public int maxDecoration;
        [XmlElement(Namespace = SO, Order = 6)] public int minDecoration;
    }

    [XmlType(Namespace = PPC)]
    public class Decoration
    {
        [XmlElement(Namespace = SO, Order = 0)] public int decorationId;
        [XmlElement(Namespace = SO, Order = 1)] public string decorationName;
        [XmlElement(Namespace = SO, Order = 2)] public string decorationGeometry;
        /// <summary>
        /// A null size goes out as a nil element, which the tests read as an empty
        /// decorationDiameter when the row holds NULL.
        /// </summary>
        [XmlElement(Namespace = SO, IsNullable = true, Order = 3)] public decimal? decorationHeight;
        [XmlElement(Namespace = SO, IsNullable = true, Order = 4)] public decimal? decorationWidth;
        [XmlElement(Namespace = SO, IsNullable = true, Order = 5)] public decimal? decorationDiameter;
        [XmlElement(Namespace = SO, Order = 6)] public decorationUom decorationUom;
        [XmlElement(Order = 7)] public bool allowSubForDefaultLocation;
        [XmlElement(Order = 8)] public bool allowSubForDefaultMethod;
        /// <summary>
        /// Order only ranks members, so the jump from 8 to 14 still writes defaultDecoration last.
        /// </summary>
        [XmlElement(Order = 14)] public bool defaultDecoration;
    }

    /// <summary>
    /// Enum member names are the wire text, so renaming a member changes what is sent and accepted.
    /// Here, only these two currencies can be sent or accepted.
    /// </summary>
    [XmlType(Namespace = ISO4217)]
    public enum CurrencyCodeType { CAD, USD }

    [XmlType(Namespace = SO)]
    public enum priceType { Customer, List, Net }

    [XmlType(Namespace = SO)]
    public enum configurationType { Blank, Decorated }

    [XmlType(Namespace = SO)]
    public enum chargeType { Setup }

    [XmlType(Namespace = SO)]
    public enum decorationUom { Inches }

    [XmlType(Namespace = SO)]
    public enum PartPricePriceUom { EA }
}
