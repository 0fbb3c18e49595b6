/*
 * Declares callbacks for native ad loads: success receives the ad's texts, image URLs with their
 * sizes, rating and action; failure receives a code and a message.
 */
namespace IgawDisplayAd.NativeAd
{
	internal interface INativeAdEventCallbackListener
	{
		void AdLoadSuccess( string title, string iconImgURL, int iconHeight, int iconWidth, string summary_description, string detail_description, string screenshotsImgURL, int screenShotsHeight, int screenShotsWidth, string rating, string action );
		void AdLoadFailed( int errorCode, string errorMessage );
	}
}
