// A stand-in for the installer's update server, which can't be had here: it serves the releases in
// a folder, each a file <version>.zip. GET /api/v1/update answers the highest version's url, version
// and channel as JSON (404 when the folder holds no release), and GET /<version>.zip sends that zip.
// Start: dotnet run --project stubs/UpdateServer -- <folder> [port] [channel]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

string folder = args.Length > 0 ? args[0] : throw new ArgumentException("usage: UpdateServer <folder> [port] [channel]");
int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
string channel = args.Length > 2 ? args[2] : "release";
string prefix = string.Format("http://localhost:{0}/", port);

HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Serving {0} on {1}", Path.GetFullPath(folder), prefix);

while (true)
{
	HttpListenerContext context = listener.GetContext();
	HttpListenerRequest request = context.Request;
	HttpListenerResponse response = context.Response;
	string path = request.Url.AbsolutePath;
	Console.WriteLine("{0}\tuser: {1}\tauthorization: {2}", path, request.Headers["X-JalsaVel-User"], request.Headers["Authorization"] != null ? "yes" : "no");

	byte[] body = Array.Empty<byte>();
	response.StatusCode = 404;

	if (path == "/api/v1/update")
	{
		string version = Directory.GetFiles(folder, "*.zip")
			.Select(file => Path.GetFileNameWithoutExtension(file))
			.Where(name => Version.TryParse(name, out _))
			.OrderBy(name => Version.Parse(name))
			.LastOrDefault();

		if (version != null)
		{
			body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { url = prefix + version + ".zip", version, channel }));
			response.ContentType = "application/json";
			response.StatusCode = 200;
		}
	}
	else if (path.EndsWith(".zip") && File.Exists(Path.Combine(folder, Path.GetFileName(path))))
	{
		body = File.ReadAllBytes(Path.Combine(folder, Path.GetFileName(path)));
		response.ContentType = "application/zip";
		response.StatusCode = 200;
	}

	response.OutputStream.Write(body, 0, body.Length);
	response.Close();
}
