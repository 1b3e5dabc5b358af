/*
 * Serializable version record: description, platform, a list of version strings, and app, asset
 * bundle and check URLs.
 */
using System.Collections.Generic;

[System.Serializable]
public class VersionInfo
{
	public string Desc { get; set; }
	public string Platform { get; set; }
	public List<string> Versions { get; set; }
	public string Url { get; set; }
	public string AssetBundleUrl { get; set; }
	public string CheckUrl { get; set; }
}
