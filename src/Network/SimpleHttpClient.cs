/*
 * Performs one blocking GET with a 20-second timeout and identifying headers. It returns the
 * status code and body, or -1 and the exception text on failure.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;

namespace ZennoTo.Network
{
	public class SimpleHttpClient
	{
		public static Model.SimpleHttpResponse RestGet(string url, string auth, string username)
		{
			Model.SimpleHttpResponse httpResponse = new Model.SimpleHttpResponse();
			httpResponse.Status = -1;

			try
			{
				using (var client = new HttpClient())
				{
					FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
					client.Timeout = new TimeSpan(0, 0, 20);
					// The version header is built from this executable's file version.
					client.DefaultRequestHeaders.Add("X-JalsaVel-Version", "Setup_" + versionInfo.FileVersion);
					client.DefaultRequestHeaders.Add("X-JalsaVel-User", username);
					client.DefaultRequestHeaders.Add("X-JalsaVel-Worker", "Setup");

					if (!string.IsNullOrEmpty(auth))
					{
						client.DefaultRequestHeaders.Add("Authorization", "Basic " + auth);
					}

					// .Result blocks the calling thread; the installer calls this from a
					// background task.
					var response = client.GetAsync(url).Result;
					// The status is recorded before EnsureSuccessStatusCode, but the catch resets
					// it to -1, so any non-2xx reply ends as -1 with the exception text.
					httpResponse.Status = (int)response.StatusCode;
					response.EnsureSuccessStatusCode();

					httpResponse.Response = response.Content.ReadAsStringAsync().Result;
				}
			}
			catch (Exception ex)
			{
				httpResponse.Response = ex.ToString();

				if (ex.InnerException != null)
				{
					httpResponse.Response += ex.InnerException.ToString();
				}

				httpResponse.Status = -1;
			}

			return httpResponse;
		}
	}
}
