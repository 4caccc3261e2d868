/*
 * Sends one SOAP 1.1 POST per call. SendRequest serializes the input and wraps it in an Envelope
 * and Body, under an element named after the method in the contract's namespace. It posts this
 * with a SOAPAction built from the namespace, contract and method, then reads the reply's
 * {method}Result element back into T. Every instance shares one HttpClient and one serializer
 * cache.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Skeleton.Mobile.Framework.Data.Soap.Models;

namespace Skeleton.Mobile.Framework.Data.Soap.SoapWebRepository
{
    /// <summary>
    /// Calls the operations of a SOAP web service contract over HTTP; SOAP 1.1 is the only version.
    /// </summary>
    public class SoapManager
    {
        public enum SoapVersion
        {
            Soap11
        }

        static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly HttpClient Client = new HttpClient();
        static readonly ConcurrentDictionary<(Type, string, string), XmlSerializer> Serializers = new ConcurrentDictionary<(Type, string, string), XmlSerializer>();

        readonly string webServiceURL;
        readonly string xmlNamespace;
        readonly string contractName;

        public SoapManager(string webServiceURL, string xmlNamespace, SoapVersion soapVersion, string contractName)
        {
            this.webServiceURL = webServiceURL;
            this.xmlNamespace = xmlNamespace;
            this.contractName = contractName;
        }

        /// <summary>
        /// Sends the input as the body of the operation and reads the "{method}Result" element of the
        /// reply into T. A SOAP fault or a transport failure comes back as the reply's Exception; a
        /// cancelled token throws.
        /// </summary>
        public async Task<SoapResult<T>> SendRequest<T>(string method, object input, CancellationToken token)
        {
            // A null input throws here, before the try, instead of coming back in the result.
            var inputType = input.GetType();
            var inputName = inputType.GetCustomAttribute<XmlRootAttribute>()?.ElementName ?? inputType.Name;
            var inputXml = new XDocument();
            using (var writer = inputXml.CreateWriter())
            {
                // The root takes the contract's namespace, replacing any set by XmlRoot; child
                // elements keep their own XmlElement namespaces.
                GetSerializer(inputType, inputName).Serialize(writer, input);
            }

            var envelope = new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Envelope),
                new XElement(Envelope + "Body", new XElement(XName.Get(method, xmlNamespace), inputXml.Root)));

            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, webServiceURL)
                {
                    Content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml")
                };
                request.Headers.TryAddWithoutValidation("SOAPAction", $"\"{xmlNamespace.TrimEnd('/')}/{contractName}/{method}\"");

                using var response = await Client.SendAsync(request, token);
                var body = await response.Content.ReadAsStringAsync(token);

                XDocument reply;
                try
                {
                    reply = XDocument.Parse(body);
                }
                catch (XmlException)
                {
                    // For a body that is not XML, an HTTP error status throws HttpRequestException
                    // in place of the XmlException, while a success status rethrows the
                    // XmlException; the outer catch returns either one.
                    response.EnsureSuccessStatusCode();
                    throw;
                }

                // Checked before the status because SOAP 1.1 services send faults with HTTP 500.
                // The faultstring is read as an unqualified child; when it is absent the message
                // is null and Exception uses its default text.
                var fault = reply.Descendants(Envelope + "Fault").FirstOrDefault();
                if (fault != null)
                    return new SoapResult<T> { Exception = new Exception((string)fault.Element("faultstring")) };

                response.EnsureSuccessStatusCode();

                var result = reply.Descendants(XName.Get(method + "Result", xmlNamespace)).FirstOrDefault();
                // With no result element, as for an operation that returns nothing, the SoapResult
                // has a default Result and no Exception.
                if (result == null)
                    return new SoapResult<T>();

                // Re-read on its own so that the serializer, built for this element's local name
                // and the contract namespace, sees it as the document root.
                using var reader = XmlReader.Create(new StringReader(result.ToString()));
                return new SoapResult<T> { Result = (T)GetSerializer(typeof(T), result.Name.LocalName).Deserialize(reader) };
            }
            catch (Exception ex) when (!token.IsCancellationRequested)
            {
                // An HttpClient timeout also throws TaskCanceledException, but the caller's token
                // is not cancelled, so it is returned here rather than thrown.
                return new SoapResult<T> { Exception = ex };
            }
        }

        /// <summary>
        /// Returns a serializer of the type with the given root element in the contract's namespace.
        /// </summary>
        XmlSerializer GetSerializer(Type type, string rootName)
        {
            // .NET does not cache an XmlSerializer built with an XmlRootAttribute and generates a
            // new assembly each time, so one is kept per type, root name and namespace.
            return Serializers.GetOrAdd((type, rootName, xmlNamespace), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2) { Namespace = key.Item3 }));
        }
    }
}
