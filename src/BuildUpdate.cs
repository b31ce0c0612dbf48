/*
 * Asks a web service for the current build version and uses it to choose the start-up screen.
 * checkForUpdate posts the access key and passes the request to a coroutine. A connection error
 * shows the no-internet popup, and a client version that differs shows the update popup. When the
 * versions match, or on first launch, it loads the current era's asset bundle or starts the game.
 * When only the last updated version differs, it totals the downloaded eras and starts an update
 * download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class BuildUpdate : MonoBehaviour {
    public static BuildUpdate instance = null;
    string url = "http://game-service.example/trGameWebService/getCurrentVersion";

    /// <summary>
    /// Set from the response field for the active store platform; left unchanged for any other
    /// platform.
    /// </summary>
    string webserviceVersion = string.Empty;
    void Awake() {
        instance = this;
    }
    public void checkForUpdate() {

        WWWForm form = new WWWForm();
        form.AddField("wSAccessKey", "YOUR_WS_ACCESS_KEY");
        WWW www = new WWW(url, form);
        MyDebug.Log("Update : Start Request");
        StartCoroutine(waitingForUpdateRequest(www));
    }
    IEnumerator waitingForUpdateRequest(WWW www) {

        yield return www;
        // A null error means success; any error goes to the no-internet popup at the end.
        if (www.error == null) {
            Debug.Log("WWW" + www.data);
            JsonData _jsonData = JsonMapper.ToObject(www.data);
            // Status is compared as lower-cased text; any other value leaves the GUI and popups
            // untouched.
            if (_jsonData["status"].ToString().ToLower()=="true") {
                if (AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_GoogleStore) {
                    webserviceVersion = _jsonData["response"]["currentVersion"].ToString();
                }
                else if (AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_SamsungStore) {
                    webserviceVersion = _jsonData["response"]["GalaxyBuildNo"].ToString();
                }
                else if(AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_iosStore){
                    webserviceVersion = _jsonData["response"]["iOSBuildNo"].ToString();
                }
                MyDebug.Log("Update : version : " + webserviceVersion);

                // Check for client version equals webserviceVersion
                if (AssetBundleManager.Instance().version.Equals(webserviceVersion) || GameInfo.Instance().isFirstLaunch) {
                    
                    MyDebug.Log("Update : LastUpdateVersion : " + GameInfo.Instance().getLastUpdateVersion());
                    // Check for LastUpdated version and webservice version
                    if (GameInfo.Instance().getLastUpdateVersion().Equals(webserviceVersion) || GameInfo.Instance().isFirstLaunch) {
                        MyDebug.Log("Update : LastUpdateVersion = WebserviceVersion");
                        // If both version are same then check which assetBundle is downloaded and load current era in loading scene
                        if (AssetBundleManager.Instance().useAssetBundle()) { 
                            // Status 1 marks the era's bundle as downloaded, so the loading screen
                            // shows; otherwise the download screen and era image show. Both paths
                            // then call loadAssetBundle for the portal section.
                            if (GameInfo.Instance().getAssetBundleStatus(GameInfo.Instance().getEra()) == 1) {
                                GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
                            }
                            else {
                                GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
                                DownloadProgress.instance.EraImage();
                            }
                            AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Portal);
                        }
                        else {
                            AssetBundleManager.Instance().startGame();
                        }
                    }
                        // If both version are Different then Start DownloadProcess
                    else {
                        // Total size and count cover only eras already downloaded (status 1), so
                        // the update fetches just those.
                        MyDebug.Log("Update : LastUpdateVersion not = WebserviceVersion");
                        // Reset before summing so that a repeated check does not add to totals
                        // from an earlier one. Example: if eras 0 and 2 have status 1, updateSize
                        // ends as m_assetBundleSize[0] plus m_assetBundleSize[2], and updateFactor
                        // ends as 2.
                        AssetBundleManager.Instance().updateSize = 0;
                        AssetBundleManager.Instance().updateFactor = 0;
                        // Walks era indices 0 through 4, casting each to E_Era to read its status.
                        for (int i = 0; i < 5; i++) {
                            if (GameInfo.Instance().getAssetBundleStatus((SectionManager.E_Era)i) == 1) {
                                AssetBundleManager.Instance().updateSize += AssetBundleManager.Instance().m_assetBundleSize[i];
                                AssetBundleManager.Instance().updateFactor++;
                            }
                        }
                        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOAD_UPDATE;
                        // The download is started from E_JURASSIC_ERA, whichever eras were counted
                        // above.
                        AssetBundleManager.Instance().downloadUpdate(SectionManager.E_Era.E_JURASSIC_ERA);
                    }
                    
                } else {    // Show Update Popup
                    MyDebug.Log("Update : Show Update Popup");
                    GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_GAME_UPDATE;
                }
            }
        } else {    // NO INternet Popup is here
            MyDebug.Log("Update : Error in Connection ");
            GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
        }
    }
}
