using GoogleMobileAds.Api;

/// <summary>
/// The game's bridge to the AdMob banner at the bottom of the screen; showing or hiding before
/// InitAdmobController does nothing.
/// </summary>
public class AdmobController
{
	public static AdmobController Instance = new AdmobController();

	private BannerView _bottomBanner;

	public void InitAdmobController()
	{
		if (_bottomBanner == null) {
			_bottomBanner = new BannerView(AdPosition.Bottom);
		}
	}

	public void ShowBottomBanner()
	{
		if (_bottomBanner != null) {
			_bottomBanner.Show();
		}
	}

	public void HideBanner()
	{
		if (_bottomBanner != null) {
			_bottomBanner.Hide();
		}
	}
}
