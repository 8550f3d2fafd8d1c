/*
 * Wraps the Trialpay integration in a singleton. Init registers an offer wall and a video
 * placement under the two name constants, each with its key from the plugin settings, and the Show
 * methods open those same names. SetUserID keeps the user ID and hands it to the integration both
 * as the sid and inside an order_info JSON string. Each public method fetches the integration
 * afresh and does nothing when it is null; only Init logs that case.
 */
using BELNOTEC.Framework.ThirdParty;

public class Trialpay : SingletonBehaviour<Trialpay>
{
    private const uint LOG_MASK = 256;
    public const string TRIALPAY_OFFER_WALL = "TRIALPAY_OFFER_WALL";
    public const string TRIALPAY_VIDEO = "TRIALPAY_VIDEO";

	private string mUserID = string.Empty;
	
    public void Init()
    {
        ITrialpayIntegration instance = TrialpayIntegration.getInstance();
        if (instance != null)
        {
            // A missing or empty key skips only that placement's registration, so either placement
            // can be registered without the other.
            string apiKey = PluginSettings.GetPluginParamValue(Plugin.TRIALPAY, PluginParamType.OFFER_WALL_KEY);
            if (!string.IsNullOrEmpty(apiKey))
            {
                instance.registerVic(TRIALPAY_OFFER_WALL, apiKey);
            }
            apiKey = PluginSettings.GetPluginParamValue(Plugin.TRIALPAY, PluginParamType.VIDEO_AD_KEY);
            if (!string.IsNullOrEmpty(apiKey))
            {
                instance.registerVic(TRIALPAY_VIDEO, apiKey);
            }
        }
        else
        {
            UtDebug.LogError("TrialpayInit: TrialpayIntegration.getInstance() returned null.");
        }
    }
    
    public void SetUserID(string inUserID)
    {
		mUserID = inUserID;
		
        ITrialpayIntegration instance = TrialpayIntegration.getInstance();
        if (instance != null)
        {
            // userID is applied to the receipt callback when the offer wall catches a purchase
            string json = "{\"apikey\":\"" + ProductConfig.pApiKey + "\",\"userid\":\"" + mUserID + "\"}";
            instance.setCustomParam("order_info", json);
            
            // sid is used by all offerwall events (i.e. not necessarily a purchase type event)
            instance.setSid(mUserID);
        }
    }

    public void ShowAd(string inEventName)
    {
        ITrialpayIntegration instance = TrialpayIntegration.getInstance();
        if (instance != null)
        {
            // Opens the placement that Init registered under the video name.
            instance.open(TRIALPAY_VIDEO);
        }
    }
    
    public void ShowOfferWall()
    {
        ITrialpayIntegration instance = TrialpayIntegration.getInstance();
        if (instance != null)
        {
            instance.open(TRIALPAY_OFFER_WALL);
        }
    }

	public void InitWeb () {
	}
	
	private void InitFB () {
	}
}
