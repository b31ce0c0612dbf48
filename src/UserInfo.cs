/*
 * Turns a JSON account-info string into a form of user fields, posts it to a web service and logs
 * the reply from a coroutine. Awake publishes the instance, and Start picks the store label from
 * the asset bundle manager's platform. Both submit methods share one form field and the same send
 * path.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UserInfo : MonoBehaviour {

	public static UserInfo Instance = null;
	private WWWForm form;
	/// <summary>
	/// Stays empty on platforms other than the three checked, and until Start runs.
	/// </summary>
	private string platform = string.Empty;

	public string web_service = "http://game-server.example/webService/saveUserDataWS";

	void Awake()
	{
		Instance = this;	
	}

	void Start () 
	{
		if(AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_GoogleStore)
		{
			platform = "Google";
		}
		else if(AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_SamsungStore)
		{
			platform = "Galaxy";
		}
		else if(AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_iosStore)
		{
			platform = "iOS";
		}
		
		MyDebug.Log("Platform is: "+platform);
	}

	public void SubmitUserGoogleInfo(string info)
	{
		JsonData googleUserJsonData = JsonMapper.ToObject(info);
		
		MyDebug.Log("=======================Formatted google info=======================\n " +
		            "");
		
		// A fresh form is made on each call, so fields from an earlier submission never carry
		// over.
		form = new WWWForm();	
		
		form.AddField("gameId", "timerunner");
		
		form.AddField("googleId", getInfoFromJson("id", googleUserJsonData));
		
		
		// The name parts are sent empty; only the full name comes from the JSON.
		form.AddField("firstName", string.Empty);
		
		form.AddField("lastName", string.Empty);
		
		form.AddField("fullName",  getInfoFromJson("name", googleUserJsonData));
		
		form.AddField("emailId", getInfoFromJson("email", googleUserJsonData));

		form.AddField("gender", getInfoFromJson("gender", googleUserJsonData)); 

		form.AddField("birthDate", getInfoFromJson("birthday", googleUserJsonData));

		form.AddField("store", platform);

		MyDebug.Log(form.ToString());

		MyDebug.Log("==============================================");
		
		SubmitInfoToServer(form);
	}
	
	public void SubmitUserFacebookInfo(string info)
	{
		JsonData facebookUserJsonData = JsonMapper.ToObject(info);
		
		MyDebug.Log("=======================Formatted facebook info=======================\n " +
		            "");
		
		form = new WWWForm();	
		
		form.AddField("gameId", "timerunner");
		
		form.AddField("facebookId", getInfoFromJson("id", facebookUserJsonData));
		
		form.AddField("firstName", string.Empty);
		
		form.AddField("lastName", string.Empty);
		
		form.AddField("fullName",  getInfoFromJson("name", facebookUserJsonData));
		
		form.AddField("emailId", getInfoFromJson("email", facebookUserJsonData));
		
		form.AddField("gender", getInfoFromJson("gender", facebookUserJsonData));
		
		form.AddField("birthDate", getInfoFromJson("birthday", facebookUserJsonData));

		form.AddField("store", platform);
		
		MyDebug.Log(form.ToString());
		MyDebug.Log("==============================================");
		
		SubmitInfoToServer(form);
	}
	
	/// <summary>
	/// Any exception while reading the key, such as a missing field, is logged and becomes an empty
	/// string, so a partial profile still yields a complete form.
	/// </summary>
	private string getInfoFromJson(string _field, JsonData json)
	{
		try 
		{
			return json[_field].ToString();
		}
		catch (System.Exception ex)
		{
			MyDebug.Log(ex);
			return string.Empty;
		}
	}

	public void SubmitInfoToServer(WWWForm _form)
    {
        // Added here rather than in the callers, so every form sent through this method carries
        // the key.
        _form.AddField("wSAccessKey", "YOUR_WS_ACCESS_KEY");

        // Passing a form makes WWW send a POST request to web_service.
        WWW www               = new WWW(web_service, _form);

        StartCoroutine(SubmitInfoCallback(www));
    }

    private IEnumerator SubmitInfoCallback(WWW www)
    {
        yield return www;

        // Success is logged with the response text; errors are logged only when the asset bundle
        // manager's debug flag is set.
        if (www.error == null)
        {
            MyDebug.Log("WWW Ok!: " + www.data);
        }
        else if ( AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("WWW Error: " + www.error);
        }
    }
}
