// Stands in for the engine's geocache GPX post-processing (GPXProcessingWrapper): it finds the
// image links in the descriptions of a GPX file, downloads the images into a folder and, when
// asked, points the links at the downloaded copies as the unit sees them. Written over System.Net
// and System.IO; the state can be read from another thread while CopyImages runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MapEngine
{
	public class GPXProcessingWrapper
	{
		private static readonly Regex imageLink = new Regex("<img[^>]*?src\\s*=\\s*(?:\"|&quot;|')(https?://[^\"'&<>]+)", RegexOptions.IgnoreCase);

		private volatile ECopyingImagesState state = ECopyingImagesState.Idle;
		private volatile ECopyingImagesResult result = ECopyingImagesResult.Success;
		private volatile int total;
		private volatile int loaded;
		private volatile bool stop;

		/// <summary>
		/// Downloads the images the GPX file links to into the folder. With updateLinks the file's
		/// links then name the copies: the prefix followed by the folder's path without its drive.
		/// </summary>
		public void CopyImages(string gpxFile, string folder, bool updateLinks, string prefix)
		{
			stop = false;
			total = 0;
			loaded = 0;
			state = ECopyingImagesState.Searching_Links;
			string text;
			try
			{
				text = File.ReadAllText(gpxFile, Encoding.UTF8);
			}
			catch (IOException)
			{
				Finish(ECopyingImagesResult.Fail_To_Read_File);
				return;
			}
			List<string> links = new List<string>();
			foreach (Match match in imageLink.Matches(text))
			{
				if (!links.Contains(match.Groups[1].Value))
					links.Add(match.Groups[1].Value);
			}
			total = links.Count;

			state = ECopyingImagesState.Downloading_Images;
			Dictionary<string, string> copies = new Dictionary<string, string>();
			ECopyingImagesResult outcome = ECopyingImagesResult.Success;
			using (WebClient client = new WebClient())
			{
				foreach (string link in links)
				{
					if (stop)
					{
						Finish(ECopyingImagesResult.Aborted);
						return;
					}
					string name = LocalName(link);
					try
					{
						Directory.CreateDirectory(folder);
						client.DownloadFile(link, Path.Combine(folder, name));
						copies[link] = name;
					}
					catch (WebException)
					{
						outcome = ECopyingImagesResult.No_Internet;
					}
					catch (IOException)
					{
						outcome = ECopyingImagesResult.Fail_To_Write_File;
					}
					loaded++;
				}
			}

			if (updateLinks && copies.Count > 0)
			{
				state = ECopyingImagesState.Updating_GPX_File;
				string root = Path.GetPathRoot(folder);
				string unitFolder = prefix + "\\" + folder.Substring(root.Length).Replace('/', '\\').TrimEnd('\\') + "\\";
				foreach (KeyValuePair<string, string> copy in copies)
					text = text.Replace(copy.Key, unitFolder + copy.Value);
				try
				{
					File.WriteAllText(gpxFile, text, Encoding.UTF8);
				}
				catch (IOException)
				{
					outcome = ECopyingImagesResult.Fail_To_Write_File;
				}
			}
			Finish(outcome);
		}

		/// <summary>A file name for the image, the same for the same link.</summary>
		private static string LocalName(string link)
		{
			string ext = Path.GetExtension(new Uri(link).AbsolutePath);
			if (string.IsNullOrEmpty(ext) || ext.Length > 5)
				ext = ".jpg";
			uint hash = 2166136261;
			foreach (char c in link)
				hash = (hash ^ c) * 16777619;
			return hash.ToString("x8") + ext;
		}

		private void Finish(ECopyingImagesResult outcome)
		{
			result = outcome;
			state = ECopyingImagesState.Finish;
		}

		/// <summary>Stops CopyImages after the image being downloaded.</summary>
		public void StopCurrentProcess()
		{
			stop = true;
		}

		public ECopyingImagesResult GetCopyingImagesResult()
		{
			return result;
		}

		public ECopyingImagesState GetCopyingImagesState()
		{
			return state;
		}

		public int GetQtyOfImagesToLoad()
		{
			return total;
		}

		public int GetCurLoadedImagesQty()
		{
			return loaded;
		}
	}
}
