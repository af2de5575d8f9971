/*
 * Creates one bottom banner ad at start, then each frame shows it while any GeneralUI panel toggle
 * listed is on and hides it otherwise.
 */
using UnityEngine;
using com.microeyes.admob;

public class AdController : MonoBehaviour
{
	private GeneralUI classGeneralUI;
	
	// Use this for initialization
	void Start ()
	{
		// The same "ADB1" key must be used for Prepare, Load, ShowBanner and HideBanner.
		BannerAd banner = AdmobManager.Prepare<BannerAd>("ADB1");
		banner.BannerType = EBannerAdType.SmartBanner;
		banner.Orientation = EOrientation.BannerBottom;
		banner.AnimInType = EAnimationInType.AnimSpringInFromBottom;
		banner.AnimOutType = EAnimationOutType.AnimFadeOut;
		banner.SetPosition(EPosition.HCenter, EPosition.Bottom);
		banner.Create();
		AdmobManager.Load("ADB1");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Looked up every frame; needs a MainCamera-tagged object holding GeneralUI.
		GameObject objCamera = GameObject.FindGameObjectWithTag("MainCamera");
		classGeneralUI = objCamera.GetComponent<GeneralUI>();
		
		if (classGeneralUI.toggleShop || classGeneralUI.toggleProfile || classGeneralUI.toggleMiners || 
		classGeneralUI.toggleBlacksmith || classGeneralUI.toggleOptions || classGeneralUI.toggleHelpFile)
		{
			AdmobManager.ShowBanner("ADB1");
		}
		else
		{
			AdmobManager.HideBanner("ADB1");
		}
	}
}
