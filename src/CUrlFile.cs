/*
 * Downloads one file from url_path/name over HTTP and saves the response body under local_path. A
 * zip body is extracted into that folder instead of being written as a file. Callers start it with
 * Download, poll IsDone, HasError and Length, and then call Save.
 */
using UnityEngine;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

class CUrlFile
{
	public string name;
	public string url_path;
	public string local_path;
	/// <summary>
	/// Only reported by Length once the request is done; nothing here sets it from the response.
	/// </summary>
	public int content_length;
	HTTP.Request request;

	public CUrlFile(string name, string url_path, string local_path, int content_length = 0)
	{
		this.name = name;
		this.url_path = url_path;
		this.local_path = local_path;
		this.content_length = content_length;
	}

	public void Download()
	{
		request = new HTTP.Request("get", url_path + "/" + name);
		request.Send();
	}

	public bool IsDone
	{
		get
		{
			return request != null && request.isDone;
		}
	}

	public bool HasError
	{
		get
		{
			// Any status outside 200–299 counts as an error, so 304 or 404 both set it, as does a
			// missing response.
			return IsDone &&
				(request.response == null ||
					!(request.response.status >= 200 && request.response.status < 300));
		}
	}

	/// <summary>
	/// While reading it reports the bytes received so far, once done the content_length given to
	/// the constructor, and 0 otherwise.
	/// </summary>
	public int Length
	{
		get
		{
			if (request != null)
			{
				switch (request.state)
				{
					case HTTP.RequestState.Reading:
						return request.response != null ?
							request.response.length :
							0;
					case HTTP.RequestState.Done:
						return this.content_length;
					default:
						return 0;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Returns false while the request is still running, or when it got no response.
	/// </summary>
	public bool Save()
	{
		if (!IsDone || request.response == null)
		{
			return false;
		}

		using (MemoryStream ms = new MemoryStream(request.response.bytes))
		{
			return WriteFile(local_path + Path.DirectorySeparatorChar + name, ms);
		}
	}
	
	/// <summary>
	/// Any name containing ".zip" anywhere is extracted. Because UnZip writes entries through this
	/// method, a zip entry named x.zip is extracted as well. Directory creation runs outside the
	/// try, so its exceptions reach the caller.
	/// </summary>
	bool WriteFile(string filename, Stream s)
	{
		// create folder
		string directory = Path.GetDirectoryName(filename);
		if (!Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}
		
		try
		{
			if (filename.LastIndexOf(".zip") != -1)
			{
				return UnZip(directory, s);
			}
			else
			{
				// Copies in 4096-byte chunks; File.Create replaces any existing file.
				byte[] buffer = new byte[4096];
				using (FileStream fs = File.Create(filename))
				{
					int bytesread = 0;
					while ((bytesread = s.Read(buffer, 0, buffer.Length)) > 0)
					{
						fs.Write(buffer, 0, bytesread);
					}
				}
			}
		}
		catch (Exception e)
		{
			LOG.Debug("write file {0} exception: {1}", filename, e.ToString());
			return false;
		}
		
		return true;
	}

	bool UnZip(string root, Stream s)
	{
		ZipInputStream uzipStream = new ZipInputStream(s);
		// s belongs to the caller: for a nested zip it is the outer zip's stream, which must stay open.
		uzipStream.IsStreamOwner = false;
		// False once an entry could not be written; the others are still extracted.
		bool ok = true;

		ZipEntry theEntry = uzipStream.GetNextEntry();
		while (theEntry != null)
		{
			string filename = root + Path.DirectorySeparatorChar + theEntry.Name;
			// An entry such as "../x" resolves outside root and is skipped.
			if (!IsInsideFolder(root, filename))
			{
				LOG.Debug("skip zip entry {0}: outside of {1}", theEntry.Name, root);
				uzipStream.CloseEntry();
				theEntry = uzipStream.GetNextEntry();
				continue;
			}
			string directory = Path.GetDirectoryName(filename);
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}

			if (!theEntry.IsDirectory)
			{
				ok &= WriteFile(filename, uzipStream);
			}

			uzipStream.CloseEntry();
			theEntry = uzipStream.GetNextEntry();
		}

		uzipStream.Close();
		return ok;
	}

	/// <summary>
	/// The trailing separator stops a sibling from matching: for root "/data/res", "/data/res2/x"
	/// is rejected.
	/// </summary>
	static bool IsInsideFolder(string root, string path)
	{
		string baseFull = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root)
			.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string full = Path.GetFullPath(path);
		return full.StartsWith(baseFull, StringComparison.Ordinal);
	}
}
