// Stand-in for the AdMob plug-in (com.microeyes.admob): keeps each banner's state and shows no ad.
// Not the plug-in's code.
using System.Collections.Generic;

namespace com.microeyes.admob
{
	public enum EBannerAdType { SmartBanner }
	public enum EOrientation { BannerBottom }
	public enum EAnimationInType { AnimSpringInFromBottom }
	public enum EAnimationOutType { AnimFadeOut }
	public enum EPosition { HCenter, Bottom }

	public class BannerAd
	{
		public EBannerAdType BannerType;
		public EOrientation Orientation;
		public EAnimationInType AnimInType;
		public EAnimationOutType AnimOutType;
		public bool created;
		public bool loaded;
		public bool shown;

		public void SetPosition(EPosition horizontal, EPosition vertical) { }

		public void Create() { created = true; }
	}

	public static class AdmobManager
	{
		public static Dictionary<string, BannerAd> banners = new Dictionary<string, BannerAd>();

		public static T Prepare<T>(string key) where T : BannerAd, new()
		{
			T banner = new T();
			banners[key] = banner;
			return banner;
		}

		public static void Load(string key) { banners[key].loaded = banners[key].created; }

		public static void ShowBanner(string key) { banners[key].shown = banners[key].loaded; }

		public static void HideBanner(string key) { banners[key].shown = false; }
	}
}
