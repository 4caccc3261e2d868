// The stand-in for the application's web service IApplicationWebservice: serves its SOAP 1.1 wire on the URL
// prefix of the first argument, with the data of the file of the second argument or of its own data.xml,
// until it is stopped.
using ApplicationWebservice;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: ApplicationWebservice <URL prefix> [data file]");
    return 2;
}

using var server = new ApplicationWebserviceServer(args[0], args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.xml"));
server.Start();
Console.WriteLine($"IApplicationWebservice stand-in serves {args[0]}; Ctrl+C stops it.");
await Task.Delay(Timeout.Infinite);
return 0;
