/*
 * End-to-end tests for the SOAP service. An xUnit class fixture copies the built site to a
 * temporary folder, creates a fresh SQLite database from the schema plus fixed rows, starts serve
 * on a free loopback port and waits until it answers. The tests post hand-written SOAP 1.1
 * envelopes through Call and compare leaf values, error codes or the newest log row as plain
 * strings. One fixture serves the whole class, so the database is shared: a test that changes rows
 * puts them back, and log checks read only the newest row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace ProductPricingAndConfiguration.Tests
{
    // Runs the built site/ as README starts it, on a copy with its own database, and posts SOAP 1.1 requests to it.
    public class Service : IDisposable
    {
        /// <summary>
        /// Appended to the schema script when the database is built. The MUG200 rows give each
        /// product filter something to exclude. The customer row matches Call's default id and
        /// password, so the customer check passes unless a test overrides them.
        /// </summary>
        public const string Rows = @"
            INSERT INTO tbl_Customer (Email, Password) VALUES ('buyer@example.com', 'secret');
            INSERT INTO Product VALUES ('PEN100');
            INSERT INTO Location VALUES ('PEN100', 1, 'Barrel'), ('PEN100', 2, 'Clip'), ('MUG200', 3, 'Handle');
            INSERT INTO Color VALUES (1, 'PEN100', 'Red', 10);
            INSERT INTO DecorationMethod VALUES (5, 'Pad Print', 'PEN100');
            INSERT INTO FobPoint VALUES ('PEN100', 'FOB1', 'Dallas', 'TX', 75201, 'US'), ('MUG200', 'FOB2', 'Reno', 'NV', 89501, 'US');
            INSERT INTO Fob VALUES ('FOB1', '75201');
            INSERT INTO Charge VALUES ('PEN100', 7, 'Setup', 'Setup charge'), ('MUG200', 8, 'Screen', 'Screen charge');
            INSERT INTO Part VALUES ('PEN100', 'PEN100-BLK', 'Black pen', 1, 1, 'Color', 1, 1);
            INSERT INTO PartPrice VALUES ('PEN100-BLK', 1, 10, 'C'), ('PEN100-BLK', 2, 10, 'A'), ('PEN100-BLK', 3, 10, 'G'), ('PEN100-BLK', 4, 10, 'X'), ('MUG200-WHT', 5, 10, 'C');
            INSERT INTO Decoration VALUES ('PEN100', 'Pad Print', 'Rectangular', 2, 0.5, NULL, 'false', 'false', 'true', 3);";

        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        public static readonly XNamespace PPC = "http://www.promostandards.org/WSDL/PricingAndConfiguration/1.0.0/";
        /// <summary>
        /// Built from PPC so it equals the contract's SO namespace; Leaves relies on it to mark
        /// shared fields.
        /// </summary>
        public static readonly XNamespace SO = PPC.NamespaceName + "SharedObjects/";

        private static readonly string Root = FindRoot(AppContext.BaseDirectory);
        private readonly string folder = Directory.CreateTempSubdirectory("ppc").FullName;
        private readonly HttpClient client = new HttpClient();
        private readonly Process serve;
        private readonly string address;

        public Service()
        {
            // The copied database is deleted and rebuilt, so the built site's own database is
            // never touched and every run starts from the same rows.
            Process.Start("cp", new[] { "-r", Path.Combine(Root, "site") + "/.", folder }).WaitForExit();
            File.Delete(Path.Combine(folder, "App_Data/PromoStandard.db"));
            Sql(File.ReadAllText(Path.Combine(Root, "src/ws/ProductPricing/definitive/App_Data/PromoStandard.sql")) + Rows);

            // Binding to port 0 lets the system pick a free port, which is released again and
            // handed to serve.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            address = "http://127.0.0.1:" + port + "/PPCService.svc";
            var start = new ProcessStartInfo(Path.Combine(Root, "serve"), port.ToString());
            start.Environment["PPC_SITE"] = folder;
            serve = Process.Start(start);
            // Polls once a second with a real call. The filter lets tries 0 to 119 fail quietly,
            // so after at most 121 attempts, about two minutes, the last failure escapes and the
            // fixture fails.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    Call("getAvailableLocations");
                    return;
                }
                catch (Exception) when (tries < 120)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private static string FindRoot(string directory)
        {
            // Walks up from the test binaries to the first folder that holds serve. If no folder
            // has it, GetDirectoryName finally returns null and Path.Combine throws.
            return File.Exists(Path.Combine(directory, "serve")) ? directory : FindRoot(Path.GetDirectoryName(directory));
        }

        public string Sql(string statements)
        {
            // sqlite3 reads the statements from stdin and prints results in its default list mode,
            // with columns joined by |. That is the form the log test expects.
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", Path.Combine(folder, "App_Data/PromoStandard.db")) { RedirectStandardInput = true, RedirectStandardOutput = true });
            sqlite.StandardInput.Write(statements);
            // Closing stdin ends sqlite3's input. Stdout is read to the end before waiting, so a
            // large output cannot fill the pipe and stall the process.
            sqlite.StandardInput.Close();
            string output = sqlite.StandardOutput.ReadToEnd().Trim();
            sqlite.WaitForExit();
            return output;
        }

        // Posts the operation's request, in wire order, and returns the element in the answer's Body.
        public XElement Call(string operation, string productId = "PEN100", string id = "buyer@example.com", string password = "secret",
            string wsVersion = "1.0.0", string currency = "USD", string priceType = "List", string forwardedFor = null)
        {
            string localization = "<o:localizationCountry>US</o:localizationCountry><o:localizationLanguage>en</o:localizationLanguage>";
            // getConfigurationAndPricing always asks for FOB1 and Decorated and sends no partId.
            // The other operations send productId, left out when null, plus localization;
            // getDecorationColors also adds a locationId that its request type has no field for.
            string fields = operation == "getConfigurationAndPricing"
                ? $"<o:productId>{productId}</o:productId><o:currency>{currency}</o:currency><o:fobId>FOB1</o:fobId><o:priceType>{priceType}</o:priceType>{localization}<o:configurationType>Decorated</o:configurationType>"
                : (operation == "getDecorationColors" ? "<o:locationId>1</o:locationId>" : "") + (productId == null ? "" : $"<o:productId>{productId}</o:productId>") + localization;
            // For example, getFobPoints gives GetFobPointsRequest, the root name the contract
            // expects in PPC.
            string root = "G" + operation.Substring(1) + "Request";
            // The root makes PPC the default namespace and each field takes the o: prefix for
            // SharedObjects; a null id drops the id element, as the missing-customer check needs.
            string envelope = $"<s:Envelope xmlns:s='{Soap}' xmlns:o='{SO}'><s:Body><{root} xmlns='{PPC}'><o:wsVersion>{wsVersion}</o:wsVersion>"
                + (id == null ? "" : $"<o:id>{id}</o:id>") + $"<o:password>{password}</o:password>{fields}</{root}></s:Body></s:Envelope>";
            var request = new HttpRequestMessage(HttpMethod.Post, address) { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") };
            request.Headers.Add("SOAPAction", "\"" + operation + "\"");
            if (forwardedFor != null)
            {
                request.Headers.Add("X-Forwarded-For", forwardedFor);
            }
            // A fault comes back with a non-success status, so EnsureSuccessStatusCode throws.
            // Single also throws unless the Body holds exactly one element.
            string answer = client.Send(request).EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
            return XDocument.Parse(answer).Root.Element(Soap + "Body").Elements().Single();
        }

        public void Dispose()
        {
            // kill sends serve the default termination signal; the copy is removed only after
            // serve has exited.
            Process.Start("kill", serve.Id.ToString()).WaitForExit();
            serve.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    public class PPCServiceTests : IClassFixture<Service>
    {
        private static readonly XNamespace PPC = Service.PPC, SO = Service.SO;
        private readonly Service service;

        public PPCServiceTests(Service service)
        {
            this.service = service;
        }

        // The answer's leaf elements in document order as name=value, "o:" marking the SharedObjects namespace.
        private static string Leaves(XElement answer)
        {
            // An empty leaf, such as a nil element or an empty array wrapper, shows as name= with
            // no value.
            return string.Join(" ", answer.Descendants().Where(e => !e.HasElements).Select(e => (e.Name.Namespace == SO ? "o:" : "") + e.Name.LocalName + "=" + e.Value));
        }

        private static string Code(XElement answer)
        {
            // Returns null when the answer has no ErrorMessage, because ?. stops at the missing
            // element and the string cast keeps the null.
            return (string)answer.Element(SO + "ErrorMessage")?.Element(SO + "code");
        }

        [Fact]
        public void GetAvailableLocationsAnswersTheProductsLocations()
        {
            // The lower-case id must still find the PEN100 locations, and MUG200's location must
            // stay out.
            Assert.Equal("o:locationId=1 o:locationName=Barrel o:locationId=2 o:locationName=Clip", Leaves(service.Call("getAvailableLocations", productId: "pen100")));
        }

        [Fact]
        public void GetDecorationColorsAnswersColorsAndMethodsWithTheProductCode()
        {
            Assert.Equal("o:colorId=10 o:colorName=Red o:productId=PEN100 o:locationId=1 o:decorationId=5 o:decorationName=Pad Print pmsMatch=true fullColor=false",
                Leaves(service.Call("getDecorationColors", productId: "pen100")));
        }

        [Fact]
        public void GetFobPointsAnswersTheProductsFobPoints()
        {
            Assert.Equal("o:fobId=FOB1 fobCity=Dallas fobState=TX o:fobPostalCode=75201 fobCountry=US o:currency=USD o:productId=PEN100",
                Leaves(service.Call("getFobPoints", productId: "pen100")));
        }

        [Fact]
        public void GetAvailableChargesAnswersTheProductsCharges()
        {
            Assert.Equal("o:chargeId=7 o:chargeName=Setup o:chargeDescription=Setup charge o:chargeType=Setup", Leaves(service.Call("getAvailableCharges", productId: "pen100")));
            // Without a productId, the answer is an empty AvailableChargeArray with no error code.
            Assert.Equal("AvailableChargeArray=", Leaves(service.Call("getAvailableCharges", productId: null)));
        }

        [Fact]
        public void GetConfigurationAndPricingAnswersPartsPricesDecorationAndFob()
        {
            XElement answer = service.Call("getConfigurationAndPricing", productId: "pen100");
            // Keeps only the first PartPrice so the expected string has one price row. The dates
            // are expected to span the current calendar year.
            answer.Descendants(PPC + "PartPrice").Skip(1).Remove();
            int year = DateTime.Now.Year;
            Assert.Equal("o:partId=PEN100-BLK o:partDescription=Black pen minQuantity=1 price=10 discountCode=C priceUom=EA "
                + $"priceEffectiveDate={year}-01-01T00:00:00 priceExpiryDate={year}-12-31T00:00:00 o:partGroup=1 o:nextPartGroup=0 o:partGroupRequired=true "
                + "o:partGroupDescription=Color o:ratio=1 o:defaultPart=true o:locationId=1 o:locationId=1 o:locationName=Default o:decorationId=3 "
                + "o:decorationName=Pad Print o:decorationGeometry=Rectangular o:decorationHeight=0.5 o:decorationWidth=2 o:decorationDiameter= o:decorationUom=Inches "
                + "allowSubForDefaultLocation=false allowSubForDefaultMethod=false defaultDecoration=true o:decorationsIncluded=1 o:defaultLocation=true "
                + "o:maxDecoration=1 o:minDecoration=1 o:productId=pen100 o:currency=USD o:fobId=FOB1 o:fobPostalCode=75201 o:priceType=List", Leaves(answer));
        }

        public static IEnumerable<object[]> CustomerChecks()
        {
            // Four operations times four cases gives 16 runs. Each tuple is id, password,
            // wsVersion and the expected code. getAvailableLocations is left out because its
            // request reads no customer fields.
            return from operation in new[] { "getDecorationColors", "getFobPoints", "getAvailableCharges", "getConfigurationAndPricing" }
                   from check in new[] { (null, "secret", "1.0.0", "110"), ("nobody@example.com", "secret", "1.0.0", "100"),
                       ("buyer@example.com", "wrong", "1.0.0", "105"), ("buyer@example.com", "secret", "2.0.0", "115") }
                   select new object[] { operation, check.Item1, check.Item2, check.Item3, check.Item4 };
        }

        [Theory]
        [MemberData(nameof(CustomerChecks))]
        public void TheCustomerCheckAnswersItsErrorCode(string operation, string id, string password, string wsVersion, string code)
        {
            Assert.Equal(code, Code(service.Call(operation, id: id, password: password, wsVersion: wsVersion)));
        }

        [Theory]
        [InlineData("getDecorationColors")]
        [InlineData("getFobPoints")]
        public void AnUnknownProductAnswers400(string operation)
        {
            // Only these two operations are expected to report an unknown product with code 400.
            Assert.Equal("400", Code(service.Call(operation, productId: "NONE")));
        }

        [Theory]
        [InlineData("Net", "USD", "6 5 8 10")]
        [InlineData("Customer", "USD", "6 5 8 10")]
        [InlineData("List", "USD", "10 10 10 10")]
        [InlineData("Net", "CAD", "7.56 6.3 10.08 12.6")]
        public void PricesFollowDiscountCodeAndCurrency(string priceType, string currency, string prices)
        {
            XElement answer = service.Call("getConfigurationAndPricing", priceType: priceType, currency: currency);
            // The four prices are the PEN100-BLK rows; the MUG200 row must not appear. List keeps
            // all four at 10, Net and Customer give the same values, and CAD is the Net USD price
            // times 1.26, so 6 becomes 7.56.
            Assert.Equal(prices, string.Join(" ", answer.Descendants(PPC + "price").Select(e => e.Value)));
        }

        [Fact]
        public void NoFobPointAnswers999()
        {
            // Removes every Fob row, then restores Rows' single row in finally, because later
            // tests share this database and expect FOB1.
            service.Sql("DELETE FROM Fob;");
            try
            {
                Assert.Equal("999", Code(service.Call("getConfigurationAndPricing")));
            }
            finally
            {
                service.Sql("INSERT INTO Fob VALUES ('FOB1', '75201');");
            }
        }

        [Theory]
        [InlineData("getDecorationColors", null, "PPC - getDecorationColors|success|buyer@example.com|127.0.0.1")]
        [InlineData("getFobPoints", null, "PPC - Fob|success|buyer@example.com|127.0.0.1")]
        [InlineData("getConfigurationAndPricing", null, "Product Pricing and Configuration|Success|buyer@example.com|127.0.0.1")]
        [InlineData("getFobPoints", "203.0.113.7, 10.0.0.1", "PPC - Fob|success|buyer@example.com|203.0.113.7")]
        public void ALoggedCallLeavesItsRowWithTheCallersAddress(string operation, string forwardedFor, string row)
        {
            service.Call(operation, forwardedFor: forwardedFor);
            // Every logged call adds a row, so only the newest by ID is compared. When
            // X-Forwarded-For is set, the first address in its list is logged instead of the
            // loopback one.
            Assert.Equal(row, service.Sql("SELECT Web_Service, Logs, CustomerEmail, IP_Source FROM tbl_zLogs ORDER BY ID DESC LIMIT 1;"));
        }
    }
}
