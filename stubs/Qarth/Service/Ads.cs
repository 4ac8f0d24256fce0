// Stand-in for the Qarth framework's ads (AdsMgr, its ad interfaces and AdDisplayer): no ad network here. Every ad
// is ready; showing one logs it and reports at once that it was shown and, for a rewarded placement, watched to the
// end (reward granted), so the game's reward code runs.
using System;
using System.Collections.Generic;

namespace Qarth
{
    public class AdInterface
    {
        public string name;
        public bool isAdReady { get { return true; } }
        public AdInterface(string name) { this.name = name; }
    }

    public class AdsMgr : TSingleton<AdsMgr>
    {
        readonly Dictionary<string, AdInterface> m_Interfaces = new Dictionary<string, AdInterface>();
        bool m_IsInit;

        public void InitAllAdData()
        {
            if (m_IsInit) return;
            m_IsInit = true;
            Log.i("[Ads] init: every ad is ready (stand-in)");
        }

        /// <summary>The ad interface of that name (made on first ask); it is always ready.</summary>
        public AdInterface GetAdInterface(string name)
        {
            if (name == null) name = "";
            if (!m_Interfaces.TryGetValue(name, out var ad)) m_Interfaces[name] = ad = new AdInterface(name);
            return ad;
        }
    }

    /// <summary>(isShowSuccess, isRewardSuccess, isClick, rewardID)</summary>
    public delegate void OnAdShowResult(bool isShowSuccess, bool isRewardSuccess, bool isClick, string rewardID);

    public class AdDisplayer
    {
        string m_PlacementID;
        OnAdShowResult m_Callback;

        public static AdDisplayer Builder() { return new AdDisplayer(); }

        public AdDisplayer SetPlacementID(string placementID)
        {
            m_PlacementID = placementID;
            return this;
        }

        public AdDisplayer SetOnAdShowResultCallback(OnAdShowResult callback)
        {
            m_Callback = callback;
            return this;
        }

        /// <summary>Logs the ad and reports it shown; a placement whose name does not contain "Inter" (an
        /// interstitial) is a rewarded one and is reported watched to the end.</summary>
        public void Show(string label)
        {
            bool rewarded = m_PlacementID == null || m_PlacementID.IndexOf("Inter", StringComparison.OrdinalIgnoreCase) < 0;
            Log.i("[Ads] show {0} ({1}){2}", m_PlacementID, label, rewarded ? ": watched to the end" : "");
            m_Callback?.Invoke(true, rewarded, false, m_PlacementID);
        }
    }
}
