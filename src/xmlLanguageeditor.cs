/*
 * Reads per-language UI strings from an XML text asset at Start. Each frame it copies the selected
 * language's name and two button labels into fields that OnGUI draws as buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class xmlLanguageeditor : MonoBehaviour {

	public TextAsset dictionary;
	public string languagename;
	public int currentlanguage=0;
	string button1;
	string button2;

	Dictionary<string, string> obj;
	List<Dictionary<string, string>> languages = new List<Dictionary<string, string>>();

	void readxml()
	{
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml(dictionary.text);
		XmlNodeList xnlDictionary = xmldoc.GetElementsByTagName("language");
		foreach(XmlNode xn in xnlDictionary)
		{
		
			XmlNodeList xnlLanguage = xn.ChildNodes;
			// One dictionary per language element keeps only Name, Play and Exit; a repeated one
			// of those tags throws from Dictionary.Add.
			obj = new Dictionary<string, string>();
			foreach(XmlNode xnl in xnlLanguage)
			{
				if(xnl.Name == "Name")
				{
					obj.Add(xnl.Name , xnl.InnerText);
				}
				if(xnl.Name == "Play")
				{
					obj.Add( xnl.Name , xnl.InnerText);
				}
				if(xnl.Name == "Exit")
				{
					obj.Add( xnl.Name , xnl.InnerText);
				}
				
			}
			languages.Add(obj);
		}
		
	}
	
	void Start () {
		readxml();

	}
	
	// Update is called once per frame
	void Update () {
		// currentlanguage indexes languages in file order and must be in range; a missing key
		// leaves the field null.
		languages[currentlanguage].TryGetValue("Name",  out languagename);	
		languages[currentlanguage].TryGetValue("Play", out button1);
		languages[currentlanguage].TryGetValue("Exit", out button2);
	}

	void OnGUI()
	{
		GUILayout.Button(button1);
		GUILayout.Button(button2);
	}
}
