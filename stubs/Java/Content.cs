// Stand-in for the app package's Java helper com.gartara.util.Content: getFileData reads a file
// from the package's assets/ folder, here the zip at Application.dataPath.
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace com.gartara.util
{
	public static class Content
	{
		/// <summary>
		/// The bytes of the entry assets/&lt;path&gt;; an empty array when there is no such entry or no package.
		/// </summary>
		public static byte[] getFileData(string path)
		{
			if (!File.Exists(Application.dataPath))
			{
				return new byte[0];
			}
			using (ZipFile zip = new ZipFile(Application.dataPath))
			{
				ZipEntry entry = zip.GetEntry("assets/" + path);
				if (entry == null)
				{
					return new byte[0];
				}
				using (Stream s = zip.GetInputStream(entry))
				using (MemoryStream ms = new MemoryStream())
				{
					s.CopyTo(ms);
					return ms.ToArray();
				}
			}
		}
	}
}
