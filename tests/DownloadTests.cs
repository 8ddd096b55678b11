/*
 * Exercises CUrlFile against a local FileServer. Each test points a download at the server, waits
 * up to ten seconds for IsDone, then checks HasError, Length and what Save writes under the local
 * path.
 */
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class DownloadTests
{
	/// <summary>
	/// Starts the download and polls IsDone for up to 10000 ms. The result of the wait is ignored,
	/// so a download that never finishes shows up as a failed check on the returned file.
	/// </summary>
	static CUrlFile Fetch(FileServer server, string name, string local_path, int size = 0)
	{
		CUrlFile f = new CUrlFile(name, server.url, local_path, size);
		f.Download();
		SpinWait.SpinUntil(() => f.IsDone, 10000);
		return f;
	}

	[Fact]
	public void A_plain_file_is_saved_and_Length_follows_the_body_then_the_given_size()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		using (FileServer server = new FileServer())
		{
			server.files["data/a.bin"] = new byte[10000];
			// With the gate set, the server sends the first 5000 of the 10000 bytes and holds the
			// rest, so Length can be seen while the body is partial.
			server.gate = new ManualResetEventSlim();
			CUrlFile f = new CUrlFile("data/a.bin", server.url, root, 12345);
			Assert.Equal(0, f.Length);
			f.Download();
			Assert.True(SpinWait.SpinUntil(() => f.Length == 5000, 10000));
			Assert.False(f.IsDone);
			server.gate.Set();
			SpinWait.SpinUntil(() => f.IsDone, 10000);

			Assert.False(f.HasError);
			// Once done, Length reports the 12345 given to the constructor, not the 10000 bytes
			// received.
			Assert.Equal(12345, f.Length);
			Assert.True(f.Save());
			Assert.Equal(10000, new FileInfo(Path.Combine(root, "data/a.bin")).Length);
		}
	}

	[Fact]
	public void A_zip_is_extracted_with_nested_zips_and_entries_outside_the_folder_skipped()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		string dest = Path.Combine(root, "res");
		using (FileServer server = new FileServer())
		{
			// The ../x.txt entry points above dest and sub/inner.zip is itself a zip. The checks
			// expect inner.zip unpacked into sub, x.txt written nowhere, and up.zip itself not
			// kept.
			server.files["up.zip"] = Host.Zip("a.txt", "A", "../x.txt", "X", "sub/inner.zip", Host.Zip("b.txt", "B"), "c.txt", "C");
			CUrlFile f = Fetch(server, "up.zip", dest);

			Assert.True(f.Save());
			Assert.Equal("A", File.ReadAllText(Path.Combine(dest, "a.txt")));
			Assert.Equal("B", File.ReadAllText(Path.Combine(dest, "sub/b.txt")));
			Assert.Equal("C", File.ReadAllText(Path.Combine(dest, "c.txt")));
			Assert.False(File.Exists(Path.Combine(root, "x.txt")));
			Assert.False(File.Exists(Path.Combine(dest, "up.zip")));
		}
	}

	[Fact]
	public void A_404_or_a_refused_connection_is_an_error()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		using (FileServer server = new FileServer())
		{
			Assert.True(Fetch(server, "missing.txt", root).HasError);
		}
		// FreePort releases its port before returning, so nothing listens there and the connection
		// is refused.
		CUrlFile refused = new CUrlFile("a.txt", "http://127.0.0.1:" + Host.FreePort(), root);
		refused.Download();
		SpinWait.SpinUntil(() => refused.IsDone, 10000);
		Assert.True(refused.HasError);
	}
}
