// Replaces the maker's web service: starts it on --urls (default http://127.0.0.1:5080);
// --data DIR names a folder whose JSON files replace the seed ones (versions.json: the version list).
using Microsoft.Extensions.Configuration;

var settings = new ConfigurationBuilder().AddCommandLine(args).Build();
var app = Api.ApiServer.Start(settings["urls"] ?? "http://127.0.0.1:5080", settings["data"]);
Console.WriteLine("TORDALOR web service on " + string.Join(", ", app.Urls));
app.WaitForShutdown();
