// Stand-in for the download service: a signed-in session that offers the versions it was given,
// newest first, each with its download address.
using System;
using System.Linq;

public class RENMEREN : Session
{
	const string downloads = "https://downloads.invalid/";

	public class Download
	{
		public Version version;
	}

	readonly Download[] offered;

	public RENMEREN(params Version[] versions)
	{
		offered = versions.OrderByDescending(v => v).Select(v => new Download { version = v }).ToArray();
	}

	public override bool IsOnline() { return true; }

	public void ListVersions(Action<Download[]> onDownloads) { onDownloads(offered); }

	public void GetDownloadUrl(Download download, Action<string> onUrl) { onUrl(downloads + download.version); }
}
