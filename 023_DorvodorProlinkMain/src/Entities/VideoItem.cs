using System;

namespace Dorvodor.Prolink.Main.Entities
{
	/// <summary>
	/// A tutorial video as the video list shows it; Path is empty until it has been downloaded.
	/// </summary>
	public class VideoItem
	{
		public VideoItem( string videoPath, string title, DateTime modifiedDate )
		{
			Path = videoPath;
			Name = title;
			ModifiedDate = modifiedDate;
		}

		public DateTime ModifiedDate { get; private set; }

		public string Name { get; private set; }

		public string Path { get; private set; }
	}
}
