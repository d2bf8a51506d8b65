// The client proxy of the SAP HR web service ZWS_HR_EMPLOYEE (a web reference: document/literal
// SOAP over HTTP), with the six update functions the service calls. The address comes from the
// appSetting timetrackService_TalrirelSAP_ZWS_HR_EMPLOYEE (timetrackService.exe.config).
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace timetrackService.TalrirelSAP
{
    /// <summary>
    /// The binding name and namespace given here are what every SoapDocumentMethod attribute below
    /// refers to, so they have to stay in step with those attributes.
    /// </summary>
    [WebServiceBinding(Name = "ZWS_HR_EMPLOYEE", Namespace = Ns)]
    public class ZWS_HR_EMPLOYEE : SoapHttpClientProtocol
    {
        /// <summary>
        /// One namespace serves as the SOAPAction prefix of all six calls, the namespace of the
        /// request and response elements and the XmlType of every data class, so changing it
        /// changes every message at once. For example, the address call's SOAPAction is this string
        /// followed by ":ZWS_HR_EMPLOYEE:ZhrFmUpdateAddressDataRequest".
        /// </summary>
        public const string Ns = "urn:sap-com:document:sap:soap:functions:mc-style";

        /// <summary>
        /// Each instance takes its endpoint from configuration when it is built. A caller may still
        /// assign Url afterwards to send that one instance elsewhere.
        /// </summary>
        public ZWS_HR_EMPLOYEE()
        {
            // A missing appSetting leaves Url null here rather than failing in the constructor, so
            // nothing checks the address until one of the six methods is called.
            Url = ConfigurationManager.AppSettings["timetrackService_TalrirelSAP_ZWS_HR_EMPLOYEE"];
        }

        /// <summary>
        /// Literal use with the Bare parameter style makes the argument object itself the body
        /// element ZhrFmUpdateAddressData in Ns, with no extra wrapper. The reply is read from the
        /// ZhrFmUpdateAddressDataResponse element.
        /// </summary>
        [SoapDocumentMethod(Ns + ":ZWS_HR_EMPLOYEE:ZhrFmUpdateAddressDataRequest", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ZhrFmUpdateAddressDataResponse", Namespace = Ns)]
        public ZhrFmUpdateAddressDataResponse ZhrFmUpdateAddressData([XmlElement("ZhrFmUpdateAddressData", Namespace = Ns)] ZhrFmUpdateAddressData ZhrFmUpdateAddressData1)
        {
            // Invoke serializes the array's single argument and returns the decoded outputs as an
            // object array whose element 0 is the return value, hence the index and the cast.
            return (ZhrFmUpdateAddressDataResponse)Invoke("ZhrFmUpdateAddressData", new object[] { ZhrFmUpdateAddressData1 })[0];
        }

        /// <summary>
        /// The bank call follows the same bare literal pattern as the address call. Only the action
        /// suffix, the element names and the Bapireturn1-based response differ.
        /// </summary>
        [SoapDocumentMethod(Ns + ":ZWS_HR_EMPLOYEE:ZhrFmUpdateBankDataRequest", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ZhrFmUpdateBankDataResponse", Namespace = Ns)]
        public ZhrFmUpdateBankDataResponse ZhrFmUpdateBankData([XmlElement("ZhrFmUpdateBankData", Namespace = Ns)] ZhrFmUpdateBankData ZhrFmUpdateBankData1)
        {
            // The string passed to Invoke must equal this method's own name, because the proxy
            // finds the method's SOAP attributes by that name.
            return (ZhrFmUpdateBankDataResponse)Invoke("ZhrFmUpdateBankData", new object[] { ZhrFmUpdateBankData1 })[0];
        }

        [SoapDocumentMethod(Ns + ":ZWS_HR_EMPLOYEE:ZhrFmUpdateFiscalDataRequest", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ZhrFmUpdateFiscalDataResponse", Namespace = Ns)]
        public ZhrFmUpdateFiscalDataResponse ZhrFmUpdateFiscalData([XmlElement("ZhrFmUpdateFiscalData", Namespace = Ns)] ZhrFmUpdateFiscalData ZhrFmUpdateFiscalData1)
        {
            // Nothing here inspects the reply, so the caller has to read ObjReturn on the returned
            // object to learn what the function reported.
            return (ZhrFmUpdateFiscalDataResponse)Invoke("ZhrFmUpdateFiscalData", new object[] { ZhrFmUpdateFiscalData1 })[0];
        }

        /// <summary>
        /// The personal-data request is the one class carrying a value-type field, so its PChildNr
        /// is only sent when the caller also sets PChildNrSpecified.
        /// </summary>
        [SoapDocumentMethod(Ns + ":ZWS_HR_EMPLOYEE:ZhrFmUpdatePersonalDataRequest", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ZhrFmUpdatePersonalDataResponse", Namespace = Ns)]
        public ZhrFmUpdatePersonalDataResponse ZhrFmUpdatePersonalData([XmlElement("ZhrFmUpdatePersonalData", Namespace = Ns)] ZhrFmUpdatePersonalData ZhrFmUpdatePersonalData1)
        {
            // A SOAP fault from the server comes out of Invoke as a SoapException rather than as a
            // null result.
            return (ZhrFmUpdatePersonalDataResponse)Invoke("ZhrFmUpdatePersonalData", new object[] { ZhrFmUpdatePersonalData1 })[0];
        }

        [SoapDocumentMethod(Ns + ":ZWS_HR_EMPLOYEE:ZhrFmUpdateCommDataRequest", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ZhrFmUpdateCommDataResponse", Namespace = Ns)]
        public ZhrFmUpdateCommDataResponse ZhrFmUpdateCommData([XmlElement("ZhrFmUpdateCommData", Namespace = Ns)] ZhrFmUpdateCommData ZhrFmUpdateCommData1)
        {
            // The cast assumes the reply element matched the declared return type. Element 0 holds
            // the whole response object, not just ObjReturn.
            return (ZhrFmUpdateCommDataResponse)Invoke("ZhrFmUpdateCommData", new object[] { ZhrFmUpdateCommData1 })[0];
        }

        /// <summary>
        /// The document call has the same shape as the others. Its request class is the one whose
        /// fields are listed after the PAuth1 element.
        /// </summary>
        [SoapDocumentMethod(Ns + ":ZWS_HR_EMPLOYEE:ZhrFmUpdateDocumentRequest", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ZhrFmUpdateDocumentResponse", Namespace = Ns)]
        public ZhrFmUpdateDocumentResponse ZhrFmUpdateDocument([XmlElement("ZhrFmUpdateDocument", Namespace = Ns)] ZhrFmUpdateDocument ZhrFmUpdateDocument1)
        {
            // As with the other calls, a renamed method must also change this string, or Invoke
            // will not find the method's attributes.
            return (ZhrFmUpdateDocumentResponse)Invoke("ZhrFmUpdateDocument", new object[] { ZhrFmUpdateDocument1 })[0];
        }
    }

    /// <summary>
    /// AnonymousType = true maps the class to an anonymous complex type, so the serializer writes
    /// no xsi:type. The element's name comes from the XmlElement on the method parameter instead.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateAddressData
    {
        /// <summary>
        /// The Unqualified form puts the child elements in no namespace while their parent is in
        /// Ns. A property left null is omitted from the request, so only the fields that are set
        /// are sent.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPernr { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBegda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEndda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PName2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PStras { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PLocat { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPstlz { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PLand1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PTelnr { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PCom01 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PNum01 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PCom02 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PNum02 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PCom03 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PNum03 { get; set; }
    }

    /// <summary>
    /// Each response class wraps the function's single output, ObjReturn.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateAddressDataResponse
    {
        /// <summary>
        /// The address reply is read into Bapiret2, whose element names are mixed case. The other
        /// five replies use Bapireturn1 with upper-case names, so the two return classes cannot
        /// stand in for one another.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Bapiret2 ObjReturn { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateBankData
    {
        /// <summary>
        /// XmlSerializer writes the elements in the order the properties are declared, which in
        /// this class is alphabetical. A new field therefore has to go where the service's schema
        /// expects it.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBankl { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBankn { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBanks { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBegda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBkont { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBnksa { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEmftx { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEndda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PIban { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPernr { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PWaers { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PZlsch { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PZweck { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateBankDataResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Bapireturn1 ObjReturn { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateFiscalData
    {
        /// <summary>
        /// The fiscal request keeps the same alphabetical order. A null string here is left out of
        /// the message rather than sent empty.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBegda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PCodrf { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEndda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PFname { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PHspse { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PIncat { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PMstat { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PNdeph { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PNrdep { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPernr { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PResid { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PWspse { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateFiscalDataResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Bapireturn1 ObjReturn { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdatePersonalData
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBegda { get; set; }
        /// <summary>
        /// An int cannot be null, so XmlSerializer pairs it with PChildNrSpecified. The element is
        /// written only when that flag is true, and setting PChildNr alone sends nothing.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int PChildNr { get; set; }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the message, while the serializer still reads it
        /// by its name suffix.
        /// </summary>
        [XmlIgnore] public bool PChildNrSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEndda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PMaritalStatus { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPernr { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdatePersonalDataResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Bapireturn1 ObjReturn { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateCommData
    {
        /// <summary>
        /// Every request class except the bank one opens with PBegda and PEndda; in the bank class
        /// they fall in alphabetical place instead.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBegda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEndda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPernr { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PUsrid { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PUsridLong { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PUsrty { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateCommDataResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Bapireturn1 ObjReturn { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateDocument
    {
        /// <summary>
        /// All the document fields are strings, so any formatting of the values is up to the
        /// caller.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PAuth1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PBegda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PEndda { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PExpid { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PFpdat { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PIcnum { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PIctyp { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PIscot { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PPernr { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class ZhrFmUpdateDocumentResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Bapireturn1 ObjReturn { get; set; }
    }

    /// <summary>The return structure of the address function.</summary>
    [XmlType(Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class Bapiret2
    {
        /// <summary>
        /// The element names come from the property names because XmlElement gives no name here.
        /// Renaming a property stops that field from being read from the reply.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Type { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Id { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Number { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Message { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MessageV1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MessageV2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MessageV3 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MessageV4 { get; set; }
    }

    /// <summary>The return structure of the other update functions.</summary>
    [XmlType(Namespace = ZWS_HR_EMPLOYEE.Ns)]
    public class Bapireturn1
    {
        /// <summary>
        /// The upper-case names must match the reply elements exactly, because XmlSerializer
        /// matches element names with case.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TYPE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string NUMBER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MESSAGE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MESSAGE_V1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MESSAGE_V2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MESSAGE_V3 { get; set; }
        /// <summary>
        /// A reply element with no matching property here is skipped, and the property that would
        /// have held it stays null.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MESSAGE_V4 { get; set; }
    }
}
