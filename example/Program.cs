// Signs in to the application's web service and prints what the library's repositories download for that user.
// Arguments: the service URL, a user name, a password, a list's table id and a document id.
using System;
using System.Linq;
using System.Threading;
using Skeleton.Mobile.Framework.Data.SF.Contracts.Models;
using Skeleton.Mobile.Framework.Data.SF.Managers;
using Skeleton.Mobile.Framework.Data.SF.Wcf.WebRepositories;

// Signs in with the user name and password, loads that login's user and registers it with
// LoginAssistant<User>, then downloads a list, the public settings, the actions on the same table
// and one document, all under that login id, and signs out. A run that gets through every step
// returns 0. Any exception inside the try prints only its message and returns 1, and then the
// logout is never sent.
var url = args[0];
var xmlNamespace = "http://tempuri.org/";
var token = CancellationToken.None;

try
{
    var users = new UserWebRepository(url, xmlNamespace);
    var login = await users.Login(args[1], args[2], "Example", false, token);
    var user = await users.LoginDetail(new User { IdLogin = login.IdLogin }, false, token);
    // Stored before the downloads so that code reading LoginAssistant<User> sees this user and can
    // refresh its login.
    LoginAssistant<User>.CurrentUser = user;
    LoginAssistant<User>.UserWebRepository = users;
    Console.WriteLine($"User: {user.UserDisplayName} <{user.Email}>, roles: {string.Join(", ", user.Roles.Select(r => r.DisplayName))}");

    var entries = await new ListWebRepository(url, xmlNamespace).DownloadListAll(args[3], user.IdLogin, token);
    // A null download prints as an empty list instead of throwing.
    Console.WriteLine($"List {args[3]}: {string.Join(", ", (entries ?? []).Select(e => $"{e.ID} {e.DisplayName}"))}");

    var settings = await new SettingsWebRepository(url, xmlNamespace).GetSettings(user.IdLogin, token);
    Console.WriteLine($"Settings: {string.Join(", ", settings.Select(s => $"{s.ID}={s.Value}"))}");

    var actions = await new ActionWebRepository(url, xmlNamespace).DownloadActions(null, null, args[3], user.IdLogin, token);
    Console.WriteLine($"Actions on {args[3]}: {string.Join(", ", actions.Select(a => a.ID))}");

    // A non-numeric fifth argument makes int.Parse throw a FormatException, which the catch
    // reports like a service error.
    var document = await new DocumentsWebRepository<User>(url, xmlNamespace).GetDocument(int.Parse(args[4]), null, null, null, user.IdLogin, token);
    Console.WriteLine($"Document {args[4]}: {document.Content.Length} bytes");

    await users.Logout(user.IdLogin, token);
    Console.WriteLine("Signed out.");
    return 0;
}
catch (Exception ex)
{
    Console.WriteLine(ex.Message);
    return 1;
}
