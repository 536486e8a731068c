using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using OrderCheck.Windows.diagnostic.getPatches;
using Xunit;

namespace OrderCheck.Tests
{
    public class PatchTests
    {
        /// <summary>Serves the given paths on 127.0.0.1 and answers 404 to any other.</summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Dictionary<string, byte[]> files;
            public string Url { get; }

            public Server(Dictionary<string, byte[]> files)
            {
                this.files = files;
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                listener.BeginGetContext(Answer, null);
            }

            private void Answer(IAsyncResult result)
            {
                try
                {
                    var context = listener.EndGetContext(result);
                    listener.BeginGetContext(Answer, null);
                    if (files.TryGetValue(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), out byte[] body))
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    else
                        context.Response.StatusCode = 404;
                    context.Response.Close();
                }
                catch (Exception) { }
            }

            public void Dispose() => listener.Close();
        }

        private static byte[] Zip(params (string name, string text)[] entries)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var (name, text) in entries)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open())) writer.Write(text);
                }
            }
            return ms.ToArray();
        }

        [Fact]
        public async Task TheListingGivesTheBuildsWithBothFilesNewestFirstAndNullWhenMissing()
        {
            string page = "<html><body><a href=\"../\">../</a>" +
                          "<a href=\"p10.zip\">patch (build 10).zip</a><a href=\"p10.txt\">patch (build 10).txt</a>" +
                          "<a href=\"p12.rar\">patch (build 12).rar</a><a href=\"p12.txt\">patch (build 12).txt</a>" +
                          "<a href=\"p14.zip\">patch (build 14).zip</a><a href=\"readme.html\">readme.html</a></body></html>";
            using (new TestDb())
            using (var server = new Server(new Dictionary<string, byte[]> { ["/7.1/Patches/"] = Encoding.UTF8.GetBytes(page) }))
            {
                var patches = await helper.GetPatchFilesAsync(server.Url + "7.1/Patches/");
                Assert.Equal(new[] { "12", "10" }, patches.Select(p => p.BuildNumber));
                Assert.Equal("patch (build 12).rar", patches[0].ArchiveFileName);
                Assert.Equal("patch (build 10).txt", patches[1].TxtFileName);
                Assert.Equal("12", (await helper.GetLatestPatchFilesAsync(server.Url + "7.1/Patches/")).BuildNumber);

                // The page then tries the version folder itself.
                Assert.Null(await helper.GetPatchFilesAsync(server.Url + "7.2/Patches/"));
                Assert.Null(await helper.GetLatestPatchFilesAsync(server.Url + "7.2/Patches/"));
            }
        }

        [Fact]
        public async Task ThePatchTextGivesTheLastHashAndTheFilesStandingAloneOnTheirLines()
        {
            string text = "Patch for build 12\r\nold: " + new string('a', 40) + "\r\nhash: " + new string('B', 40) + "\r\n" +
                          "Files:\r\nResto.Front.Core.dll\r\n  braratroFront.Net.exe \r\nResto.Front.Core.dll\r\nsee Other.dll for details\r\n";
            using (new TestDb())
            using (var server = new Server(new Dictionary<string, byte[]> { ["/p12.txt"] = Encoding.UTF8.GetBytes(text) }))
            {
                var info = await helper.ExtractHashesFromUrlAsync(server.Url + "p12.txt");
                Assert.Equal(new string('B', 40), info.hash);
                Assert.Equal(new[] { "Resto.Front.Core.dll", "braratroFront.Net.exe" }, info.dll);
            }
        }

        [Fact]
        public async Task APatchInstallsIntoTheFrontFolderAndBacksUpWhatItReplaces()
        {
            using (var db = new TestDb())
            using (var server = new Server(new Dictionary<string, byte[]>
            {
                // No folder entries: the single root folder is found from the files' paths.
                ["/nested.zip"] = Zip(("Patch/a.dll", "new a"), ("Patch/sub/b.dll", "new b")),
                ["/escape.zip"] = Zip(("c.dll", "new c"), ("../evil.dll", "evil")),
            }))
            {
                string front = Path.Combine(db.Folder, "Front");
                Directory.CreateDirectory(front);
                File.WriteAllText(Path.Combine(front, "a.dll"), "old a");

                await new PatchManager().ApplyFrontPatchAsync(server.Url + "nested.zip", front);

                Assert.Equal("new a", File.ReadAllText(Path.Combine(front, "a.dll")));
                Assert.Equal("new b", File.ReadAllText(Path.Combine(front, "sub", "b.dll")));
                Assert.False(Directory.Exists(Path.Combine(front, "Patch")));
                string backup = Directory.GetDirectories(front, "bak_*").Single();
                Assert.Equal("old a", File.ReadAllText(Path.Combine(backup, "a.dll")));

                await new PatchManager().ApplyFrontPatchAsync(server.Url + "escape.zip", front);

                Assert.Equal("new c", File.ReadAllText(Path.Combine(front, "c.dll")));
                Assert.False(File.Exists(Path.Combine(db.Folder, "evil.dll")));
            }
        }
    }
}
