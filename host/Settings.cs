using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The device and build settings a launch runs with, from the command line:
    /// --data DIR            where the game keeps its files (Application.persistentDataPath)
    /// --store NAME          google, samsung (default) or ios: the store build
    /// --device MODEL        the device model (SystemInfo.deviceModel)
    /// --video               a rewarded video is available
    /// --signin-fails        Google Play Games sign-in fails
    /// --seed N              the random seed
    /// --cheats              the menu's cheat buttons work
    /// --debug               the game's debug log (MyDebug)
    /// --ads-debug           the ads debug panel
    /// --service-version V   the version the game's web service reports
    /// --game-version V      the installed build's version (AssetBundleManager.version, default 0.0.1)
    /// --new-era             the build announces a newly added era (AssetBundleManager.m_lastEraAdded)
    /// --bundles DIR         the folder the era bundles are downloaded from (default host's Bundles)
    /// --download-rate KB    the era bundles come from a server on 127.0.0.1 at KB kilobytes a second
    /// --movie SECONDS       the cutscene movie plays SECONDS before it ends or is tapped away (default 0)
    /// --coin-offer P, --diamond-offer P       a running store discount of P percent (10, 20, 30, 50)
    /// --special-offer ID,CATEGORY,COUNT,COST,SECONDS   a running special offer
    /// </summary>
    public static class Settings
    {
        public static string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".timerunner");
        public static AssetBundleManager.Platform Store = AssetBundleManager.Platform.E_SamsungStore;
        public static bool Cheats;
        public static bool Debug;
        public static bool AdsDebugPanel;
        public static IAPHandler.OfferPercent CoinOffer = IAPHandler.OfferPercent.NONE;
        public static IAPHandler.OfferPercent DiamondOffer = IAPHandler.OfferPercent.NONE;
        public static string SpecialOfferId = string.Empty;
        public static string SpecialOfferCategory = "Coins";
        public static int SpecialOfferCount;
        public static float SpecialOfferCost;
        public static float SpecialOfferTime;
        public static string GameVersion = "0.0.1";
        public static bool NewEra;
        public static string BundleDir = Path.Combine(AppContext.BaseDirectory, "Bundles");
        public static float DownloadRate;

        public static void Read(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--data": DataDir = value; i++; break;
                    case "--store":
                        Store = value == "google" ? AssetBundleManager.Platform.E_GoogleStore
                            : value == "ios" ? AssetBundleManager.Platform.E_iosStore : AssetBundleManager.Platform.E_SamsungStore;
                        i++;
                        break;
                    case "--device": Engine.DeviceModel = value; i++; break;
                    case "--video": AdColony.VideoAvailable = true; break;
                    case "--signin-fails": GooglePlayGames.PlayGamesPlatform.SignInFails = true; break;
                    case "--seed": UnityEngine.Random.seed = int.Parse(value); i++; break;
                    case "--cheats": Cheats = true; break;
                    case "--debug": Debug = true; break;
                    case "--ads-debug": AdsDebugPanel = true; break;
                    case "--service-version":
                        GameService.CurrentVersion = GameService.GalaxyBuildNo = GameService.IOSBuildNo = value;
                        i++;
                        break;
                    case "--game-version": GameVersion = value; i++; break;
                    case "--new-era": NewEra = true; break;
                    case "--bundles": BundleDir = Path.GetFullPath(value); i++; break;
                    case "--download-rate": DownloadRate = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); i++; break;
                    case "--movie": Engine.MovieSeconds = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); i++; break;
                    case "--coin-offer": CoinOffer = (IAPHandler.OfferPercent)int.Parse(value); i++; break;
                    case "--diamond-offer": DiamondOffer = (IAPHandler.OfferPercent)int.Parse(value); i++; break;
                    case "--special-offer":
                        string[] offer = value.Split(',');
                        SpecialOfferId = offer[0];
                        SpecialOfferCategory = offer[1];
                        SpecialOfferCount = int.Parse(offer[2]);
                        SpecialOfferCost = float.Parse(offer[3], System.Globalization.CultureInfo.InvariantCulture);
                        SpecialOfferTime = float.Parse(offer[4], System.Globalization.CultureInfo.InvariantCulture);
                        i++;
                        break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
        }
    }
}
