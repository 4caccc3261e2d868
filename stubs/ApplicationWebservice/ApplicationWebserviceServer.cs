// The stand-in for the application's web service IApplicationWebservice: answers its SOAP 1.1 operations on an
// HttpListener prefix from the users, lists, actions, documents and settings of a data file. Requests are read
// and replies written by the wire's element names; changes live in memory until it stops.
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ApplicationWebservice
{
    public class ApplicationWebserviceServer : IDisposable
    {
        static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace DataContract = "http://schemas.datacontract.org/2004/07/Skeleton.Framework";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly TimeSpan LoginLength = TimeSpan.FromMinutes(20);
        const string InvalidUserName = "Neplatné uživatelské jméno nebo heslo";
        const string AccountIsBlocked = "Uživatelský účet je zablokovaný";

        readonly HttpListener listener = new HttpListener();
        readonly XElement data;
        readonly Dictionary<Guid, Login> logins = new Dictionary<Guid, Login>();
        readonly Dictionary<Guid, XElement> persistentLogins = new Dictionary<Guid, XElement>();

        class Login
        {
            public Guid ID;
            public XElement User;
            public DateTime Date;
            public DateTime DateLogout;
        }

        /// <summary>
        /// An error that the service answers as a SOAP fault.
        /// </summary>
        class Fault : Exception
        {
            public Fault(string message) : base(message) { }
        }

        public ApplicationWebserviceServer(string prefix, string dataPath)
        {
            data = XElement.Load(dataPath);
            listener.Prefixes.Add(prefix);
        }

        IEnumerable<XElement> Users => data.Element("Users").Elements("User");

        /// <summary>
        /// Starts listening and answers the requests one at a time until the server is disposed.
        /// </summary>
        public void Start()
        {
            listener.Start();
            _ = Serve();
        }

        public void Dispose()
        {
            listener.Close();
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            XElement reply;
            try
            {
                var operation = XDocument.Load(context.Request.InputStream).Root.Element(Envelope + "Body").Elements().First();
                var name = operation.Name.LocalName;
                var ns = operation.Name.Namespace;
                if (context.Request.Headers["SOAPAction"] != $"\"{ns.NamespaceName.TrimEnd('/')}/IApplicationWebservice/{name}\"")
                    throw new Fault("The SOAPAction does not name the operation of the body.");

                var result = Operate(name, operation.Elements().FirstOrDefault() ?? new XElement("input"));
                reply = new XElement(ns + (name + "Response"), result == null ? null : new XElement(ns + (name + "Result"), result));
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                reply = new XElement(Envelope + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message));
                context.Response.StatusCode = 500;
            }

            var envelope = new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Envelope), new XAttribute(XNamespace.Xmlns + "i", Xsi), new XElement(Envelope + "Body", reply));
            var bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }

        /// <summary>
        /// Does the work of the operation and returns the members of its Result, or null for an
        /// operation without one.
        /// </summary>
        object Operate(string operation, XElement input)
        {
            switch (operation)
            {
                case "LoginNew":
                    XElement user = null;
                    if (Text(input, "ID_PersistentLogin") is string persistent)
                    {
                        persistentLogins.TryGetValue(new Guid(persistent), out user);
                    }
                    else
                    {
                        var (userName, password) = (Text(input, "Username"), Text(input, "Password"));
                        user = Users.FirstOrDefault(u => (string)u.Attribute("UserName") == userName && (string)u.Attribute("Password") == password);
                    }
                    return SignIn(user, input);
                case "LoginNewExternal":
                    var (application, externalId) = (Text(input, "ID_ExternalApplicationLogin"), Text(input, "ExternalID"));
                    return SignIn(Users.FirstOrDefault(u => u.Elements("External").Any(e => (string)e.Attribute("Application") == application && (string)e.Attribute("ExternalID") == externalId)), input);
                case "LoginDetail":
                    var login = LiveLogin(input, "ID");
                    var utc = Flag(input, "IsUtc");
                    return new object[]
                    {
                        Member("ID", login.ID),
                        Member("ID_User", (string)login.User.Attribute("ID")),
                        Member("User", (string)login.User.Attribute("DisplayName")),
                        Member("UserName", (string)login.User.Attribute("UserName")),
                        Member("Email", (string)login.User.Attribute("Email")),
                        Member("Date", utc ? login.Date : login.Date.ToLocalTime()),
                        Member("DateLogout", utc ? login.DateLogout : login.DateLogout.ToLocalTime()),
                        login.User.Elements("Role").Select(r => Output("Roles", r, "ID", "DisplayName"))
                    };
                case "LoginRefresh":
                    LiveLogin(input, "ID_Login").DateLogout = DateTime.UtcNow + LoginLength;
                    return null;
                case "LoginLogout":
                    logins.Remove(LiveLogin(input, "ID_Login").ID);
                    return null;
                case "UserEditLogin":
                    user = LiveLogin(input, "ID_Login").User;
                    var message = CheckUserName(Text(input, "UserName"), user);
                    if (message == null)
                        Save(user, input, "DisplayName", "UserName", "Email", "Phone");
                    return Validation(message);
                case "UserEditPassword":
                    user = LiveLogin(input, "ID_Login").User;
                    if ((string)user.Attribute("Password") != Text(input, "PasswordOld"))
                        return Validation("The old password is wrong.");
                    Save(user, input, "Password");
                    return Validation(null);
                case "UserEditPasswordRequest":
                    var (email, accountName) = (Text(input, "Email"), Text(input, "UserName"));
                    user = Users.FirstOrDefault(u => (string)u.Attribute("Email") == email && (string)u.Attribute("UserName") == accountName);
                    if (user == null)
                        return Validation("No account has this e-mail and user name.");
                    user.Add(new XElement("PasswordRequest", DateTime.UtcNow));
                    Console.WriteLine($"Password reset requested for {accountName} <{email}>");
                    return Validation(null);
                case "UserNewRegistration":
                    message = CheckUserName(Text(input, "UserName"), null);
                    if (message != null)
                        return Validation(message);
                    var id = Users.Max(u => (int)u.Attribute("ID")) + 1;
                    user = new XElement("User", new XAttribute("ID", id));
                    Save(user, input, "DisplayName", "UserName", "Email", "Password", "Phone");
                    (application, externalId) = (Text(input, "ID_LoginExternalApplication"), Text(input, "ExternalID"));
                    if (!string.IsNullOrEmpty(externalId) && !string.IsNullOrEmpty(application))
                        user.Add(new XElement("External", new XAttribute("Application", application), new XAttribute("ExternalID", externalId)));
                    data.Element("Users").Add(user);
                    return Member("ID", id);
                case "ActionVerify":
                    var roles = LiveLogin(input, "ID_Login").User.Elements("Role").Select(r => (string)r.Attribute("ID")).ToList();
                    var idAction = Text(input, "ID_Action");
                    return Table("Actions", Text(input, "ID_Table"))
                        .Where(a => roles.Contains((string)a.Attribute("Role")) && (idAction == null || (string)a.Attribute("ID") == idAction))
                        .Select(a => Output("ActionVerifyOutput", a, "DisplayName", "ID")).ToArray();
                case "DocumentDetail":
                    if (Text(input, "ID_Login") is string idLogin && new Guid(idLogin) != Guid.Empty)
                        LiveLogin(input, "ID_Login");
                    var idDocument = Text(input, "ID");
                    var document = data.Element("Documents").Elements("Document").FirstOrDefault(d => (string)d.Attribute("ID") == idDocument)
                        ?? throw new Fault($"Document {idDocument} does not exist.");
                    return Member("Content", document.Value.Trim());
                case "ListAll":
                    var displayName = Text(input, "DisplayName");
                    var entries = Table("Lists", Text(input, "ID_Table")).Where(e => displayName == null || ((string)e.Attribute("DisplayName")).Contains(displayName));
                    if (Text(input, "Top") is string top)
                        entries = entries.Take(XmlConvert.ToInt32(top));
                    return entries.Select(e => Output("ListAllOutput", e, "ID", "IsActive", "DisplayName", "ResourceKey", "Note")).ToArray();
                case "SettingsAllPublic":
                    var idSetting = Text(input, "ID");
                    return data.Element("Settings").Elements("Setting")
                        .Where(s => (bool)s.Attribute("Public") && (idSetting == null || (string)s.Attribute("ID") == idSetting))
                        .Select(s => Output("SettingsAllPublicOutput", s, "ID", "ID_Module", "ID_SettingsType", "DisplayName", "Description", "Value")).ToArray();
                default:
                    throw new Fault($"The service has no operation {operation}.");
            }
        }

        /// <summary>
        /// Starts a new login of the user: 20 minutes long, with a persistent login when asked for.
        /// </summary>
        object SignIn(XElement user, XElement input)
        {
            if (user == null)
                throw new Fault(InvalidUserName);
            if ((bool?)user.Attribute("Blocked") == true)
                throw new Fault(AccountIsBlocked);

            var login = new Login { ID = Guid.NewGuid(), User = user, Date = DateTime.UtcNow, DateLogout = DateTime.UtcNow + LoginLength };
            logins.Add(login.ID, login);

            Guid? persistent = null;
            if (Flag(input, "IsPersistent"))
            {
                persistent = Guid.NewGuid();
                persistentLogins.Add(persistent.Value, user);
            }

            return new[] { Member("ID", login.ID), Member("ID_PersistentLogin", persistent) };
        }

        /// <summary>
        /// Returns the login named by the member, or a fault when it is unknown, ended or expired.
        /// </summary>
        Login LiveLogin(XElement input, string member)
        {
            if (Text(input, member) is string id && logins.TryGetValue(new Guid(id), out var login) && login.DateLogout > DateTime.UtcNow)
                return login;

            throw new Fault("The login does not exist or has expired.");
        }

        /// <summary>
        /// Returns why the user name can't be taken by the user, or null when it can.
        /// </summary>
        string CheckUserName(string userName, XElement user)
        {
            if (string.IsNullOrEmpty(userName))
                return "The user name is empty.";
            if (Users.Any(u => u != user && (string)u.Attribute("UserName") == userName))
                return $"The user name {userName} is taken.";
            return null;
        }

        /// <summary>
        /// Copies the members of the input onto the attributes of the same names.
        /// </summary>
        static void Save(XElement target, XElement input, params string[] members)
        {
            foreach (var member in members)
                target.SetAttributeValue(member, Text(input, member));
        }

        IEnumerable<XElement> Table(string section, string idTable)
        {
            return data.Element(section).Elements("Table").Where(t => (string)t.Attribute("ID") == idTable).Elements();
        }

        /// <summary>
        /// The text of a member of the input; null when it is absent or xsi:nil.
        /// </summary>
        static string Text(XElement input, string member)
        {
            var element = input.Element(DataContract + member);
            return element == null || (bool?)element.Attribute(Xsi + "nil") == true ? null : element.Value;
        }

        static bool Flag(XElement input, string member)
        {
            return Text(input, member) is string value && XmlConvert.ToBoolean(value);
        }

        static XElement Member(string member, object value)
        {
            return value == null ? new XElement(DataContract + member, new XAttribute(Xsi + "nil", true)) : new XElement(DataContract + member, value);
        }

        static XElement Output(string element, XElement source, params string[] members)
        {
            return new XElement(DataContract + element, members.Select(m => Member(m, (string)source.Attribute(m))));
        }

        static XElement[] Validation(string message)
        {
            return message == null ? new XElement[0] : new[] { new XElement(DataContract + "ValidationMessages", message) };
        }
    }
}
