/*
 * Reads XML text assets into game data. Language strings go into Language's list, flat string
 * lists are returned to the caller, platform sets are added to InfiniteSetGenerator and tips go to
 * AssetBundleManager. Each reader parses the whole text with XmlDocument and walks the elements of
 * a given tag name to a fixed depth.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TR_xmlParser : MonoBehaviour {
	private TextAsset m_file;
	private static TR_xmlParser m_instance;

	public static TR_xmlParser Instance(){
		if(m_instance==null)
		{
			m_instance = new TR_xmlParser();
		}
		return m_instance;
	}
	void Awake(){
		m_instance = this;
	}

	//Menu Translation    
	public void readXml(){
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, DTDs and external entities are not fetched during parsing; every
		// reader sets this.
		xmlDoc.XmlResolver = null;
		if(m_file == null)
		{
			// The asset is loaded from Resources once and kept, but each call still appends every
			// language to Language's list again.
			m_file = Resources.Load ("lang") as TextAsset;
		}
		xmlDoc.LoadXml (m_file.text);
		XmlNodeList xmlLangList = xmlDoc.GetElementsByTagName ("language");
		foreach(XmlNode xmlLang in xmlLangList){
			XmlNodeList xmlTranslateList = xmlLang.ChildNodes;
			List <string> translate = new List<string>();
			foreach(XmlNode node in xmlTranslateList){
					// Builds one list per language element, holding its direct children's texts in
					// document order.
					translate.Add(node.InnerText);
			}
			Language.Instance().getLangList().Add(translate);
		}
	}

	public List<string> readAssetXml(TextAsset file_, string tagName_){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;

		xmlDoc.LoadXml (file_.text);
		XmlNodeList xmlLangList = xmlDoc.GetElementsByTagName (tagName_);
		List <string> translate = new List<string>();
		// Texts two levels below each tag element are flattened into one list; e.g.
		// <tag><a><b>x</b><b>y</b></a></tag> yields ["x","y"].
		foreach(XmlNode xmlLang in xmlLangList){
			XmlNodeList xmlTranslateList = xmlLang.ChildNodes;
			foreach(XmlNode node1 in xmlTranslateList){
				XmlNodeList xmlTranslateList1 = node1.ChildNodes;
				foreach(XmlNode node in xmlTranslateList1){
					translate.Add(node.InnerText);
				}
			}
		}
		return translate;
	}

	public int readPlatformXml(TextAsset file_, string tagName_){
		int count = 0;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (file_.text);
		XmlNodeList xmlLangList = xmlDoc.GetElementsByTagName (tagName_);
		List <string> translate = new List<string>();


		foreach(XmlNode xmlLang in xmlLangList){
			XmlNodeList xmlTranslateList = xmlLang.ChildNodes;
			foreach(XmlNode node1 in xmlTranslateList){
				// Creates one SetObject per child of a tag element and fills its platform names
				// with texts three levels down; the return value counts the SetObjects added.
				SetObject setObject = new SetObject();
				setObject.init();
				XmlNodeList xmlTranslateList1 = node1.ChildNodes;
				foreach(XmlNode node in xmlTranslateList1){
					XmlNodeList xmlTranslateList2 = node.ChildNodes;
					foreach(XmlNode innernode in xmlTranslateList2){
						setObject.m_platformName.Add(innernode.InnerText);
					}
				}
				InfiniteSetGenerator.Instance().m_setObject.Add(setObject);
				count ++;
			}
		}
		return count;
	}


	public void readTipsXml(TextAsset fileName, string tagName){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (fileName.text);
		XmlNodeList xmlLangList = xmlDoc.GetElementsByTagName (tagName);
		foreach(XmlNode xmlLang in xmlLangList){
			// InnerText joins all descendant text, so each tag element becomes a single tip
			// string.
			AssetBundleManager.Instance().m_tips.Add(xmlLang.InnerText);
		}
	}
}
