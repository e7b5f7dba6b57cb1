// Stand-in for the Google Mobile Ads (AdMob) banner: nothing is loaded or drawn; the banner is
// created, shown and hidden, printing one line on each act.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom,
	}

	public class BannerView
	{
		private AdPosition _position;

		public BannerView(AdPosition position)
		{
			_position = position;
			Console.WriteLine("admob: banner created at " + _position.ToString().ToLowerInvariant());
		}

		public void Show()
		{
			Console.WriteLine("admob: banner shown");
		}

		public void Hide()
		{
			Console.WriteLine("admob: banner hidden");
		}
	}
}
