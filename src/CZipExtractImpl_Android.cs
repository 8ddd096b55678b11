using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Unpacks the resources bundled in the app package (Application.dataPath on a device): the file
/// entries under "assets/res/" go into the cache's "res" folder, keeping their path below
/// "assets/res/". Extraction runs on a worker thread; CheckStatus reports its progress.
/// </summary>
public class CZipExtractImpl_Android : CZipExtractImpl
{
	const string RES_PATH = "assets/res/";

	public override int Start()
	{
		string package = Application.dataPath;
		List<ZipEntry> entries = new List<ZipEntry>();
		ZipFile zip = null;
		try
		{
			zip = new ZipFile(package);
			foreach (ZipEntry entry in zip)
			{
				if (entry.IsFile && entry.Name.StartsWith(RES_PATH))
				{
					entries.Add(entry);
				}
			}
		}
		catch (Exception e)
		{
			LOG.Debug("open package {0} exception: {1}", package, e.ToString());
			if (zip != null)
			{
				zip.Close();
			}
			status = Status.Error;
			return total_count;
		}

		total_count = entries.Count;
		status = Status.Extracting;
		string res_dir = CDirectory.MakeCachePath("res");
		Thread thread = new Thread(() => Extract(zip, entries, res_dir));
		thread.IsBackground = true;
		thread.Start();
		return total_count;
	}

	void Extract(ZipFile zip, List<ZipEntry> entries, string res_dir)
	{
		try
		{
			using (zip)
			{
				foreach (ZipEntry entry in entries)
				{
					string filename = Path.Combine(res_dir, entry.Name.Substring(RES_PATH.Length));
					Directory.CreateDirectory(Path.GetDirectoryName(filename));
					using (Stream s = zip.GetInputStream(entry))
					using (FileStream fs = File.Create(filename))
					{
						s.CopyTo(fs);
					}
					Interlocked.Increment(ref extract_count);
				}
			}
			status = Status.Complete;
		}
		catch (Exception e)
		{
			LOG.Debug("extract {0} exception: {1}", zip.Name, e.ToString());
			status = Status.Error;
		}
	}

	public override Status CheckStatus(ref int extract_count)
	{
		extract_count = this.extract_count;
		return status;
	}
}
