/*
 * Builds one throwaway site for the test collection. It copies the web root and the test pages
 * into a temporary folder, creates the database with the sqlite3 shell, starts start.sh on a free
 * port and waits until Default.aspx answers. Tests then use Get for HTTP, Page to add templates
 * and Sqlite to read or change rows, and Dispose stops the server and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DrabeTra.Tests
{
    /// <summary>
    /// The tests' own instance of the site: a copy of the built web root (src/) with a fresh database
    /// made from the schema and data/rows.sql, started with start.sh on a free loopback port.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps each fixture's copy apart.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "drabetra-" + Guid.NewGuid().ToString("N"));
        private readonly Process site;
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false });
        private readonly string baseUrl;

        public SiteFixture()
        {
            string repo = AppContext.BaseDirectory;
            // Walks up from the test binaries to the first folder holding start.sh; past the
            // file-system root, GetDirectoryName gives null and Path.Combine throws.
            while (!File.Exists(Path.Combine(repo, "start.sh")))
            {
                repo = Path.GetDirectoryName(repo);
            }
            Copy(Path.Combine(repo, "src"), Root);
            foreach (string page in Directory.GetFiles(Path.Combine(repo, "tests"), "*.aspx"))
            {
                // File.Copy does not overwrite, so a test page named like a site page throws here.
                File.Copy(page, Path.Combine(Root, Path.GetFileName(page)));
            }
            // The schema comes from the copied App_Data and runs before the rows. sqlite3 creates
            // the database file, because Copy leaves out every .db file.
            Sqlite(File.ReadAllText(Path.Combine(Root, "App_Data", "YX_Data.sql")) + File.ReadAllText(Path.Combine(repo, "tests", "data", "rows.sql")));

            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            // Port 0 lets the system pick a free port. The listener is closed before the site
            // binds it, so the port is known to be free only at that moment.
            free.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";

            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(repo, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["PORT"] = port.ToString();
            start.Environment["WEBROOT"] = Root;
            site = Process.Start(start);
            site.BeginOutputReadLine();
            // Reading both streams keeps the child from stalling on a full pipe.
            site.BeginErrorReadLine();
            // Get reports status 0 while nothing is listening. Polling every 500 ms gives the site
            // 120 tries, about a minute, and fails early if the process exits.
            for (int i = 0; Get("Default.aspx").Status != HttpStatusCode.OK; i++)
            {
                Assert.True(i < 120 && !site.HasExited, "the site did not start");
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Requests a page; cookie is the Cookie header to send, form the fields to post.
        /// </summary>
        public Reply Get(string path, string cookie = null, params (string, string)[] form)
        {
            HttpRequestMessage request = new HttpRequestMessage(form.Length == 0 ? HttpMethod.Get : HttpMethod.Post, baseUrl + path);
            if (cookie != null)
            {
                request.Headers.Add("Cookie", cookie);
            }
            if (form.Length > 0)
            {
                request.Content = new FormUrlEncodedContent(Array.ConvertAll(form, f => new System.Collections.Generic.KeyValuePair<string, string>(f.Item1, f.Item2)));
            }
            try
            {
                // The handler neither follows redirects nor keeps cookies, so tests see 302
                // replies and set the Cookie header themselves.
                HttpResponseMessage response = client.Send(request);
                return new Reply(response.StatusCode, response, response.Content.ReadAsStringAsync().Result);
            }
            catch (HttpRequestException)
            {
                return new Reply(0, null, "");
            }
        }

        /// <summary>
        /// Writes a page of the site's own kind (markup as template) into the instance's web root.
        /// </summary>
        public void Page(string name, string template)
        {
            // Inheriting Hope_Page makes the written markup the template that its Render fills in.
            File.WriteAllText(Path.Combine(Root, name), "<%@ Page Language=\"C#\" Inherits=\"DrabeTra.Hope_Page\" %>\n" + template + "\n");
        }

        /// <summary>
        /// Runs SQL on the instance's database with the sqlite3 shell and returns what it prints.
        /// </summary>
        public string Sqlite(string sql)
        {
            ProcessStartInfo shell = new ProcessStartInfo("sqlite3", Path.Combine(Root, "App_Data", "YX_Data.db")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process p = Process.Start(shell))
            {
                p.StandardInput.Write(sql);
                p.StandardInput.Close();
                // Stdin is closed first so the shell ends, and output is read before WaitForExit
                // so a large output cannot block it.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        public void Dispose()
        {
            // kill sends a plain termination signal first; if the site is still up after ten
            // seconds, its whole process tree is killed.
            Process.Start("kill", site.Id.ToString()).WaitForExit();
            if (!site.WaitForExit(10000))
            {
                site.Kill(true);
            }
            Directory.Delete(Root, true);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                if (!Path.GetFileName(file).Contains(".db"))
                {
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
                }
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                // Build output under obj is not copied.
                if (Path.GetFileName(dir) != "obj")
                {
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
                }
            }
        }
    }

    public record Reply(HttpStatusCode Status, HttpResponseMessage Response, string Body)
    {
        public string Header(string name)
        {
            // Repeated values of one header are joined with a semicolon.
            return Response.Headers.TryGetValues(name, out var values) ? string.Join("; ", values) : "";
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
