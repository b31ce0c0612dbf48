/*
 * Holds the current language and looks up UI strings in m_langList, one inner list per
 * Language_ID, each indexed by String_ID. Start creates the empty list, and loadLanguage reads the
 * saved language, runs the XML parser and swaps the fonts of the registered text meshes.
 * setLanguage changes the choice and saves it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Language : MonoBehaviour 
{
	#region get_set
	static Language m_instance;
	public enum Language_ID
	{
		ENGLISH,
		FRENCH,
		GERMAN,
		RUSSIAN,
		CHINESE
	}
	
	public enum String_ID
	{
		LANGUAGE,
		PAUSE_MENU,
		PAUSE_REPLAY,
		PAUSE_RESUME,
		GAMEOVER_REPLAY,
		GAMEOVER_SHARE,
		GAMEOVER_SHOP,
		GAMEOVER_MENU,
		GAMEOVER_SCORE,
		GAMEOVER_COIN,
		GAMEOVER_DISTANCE,
        GAMEOVER_MULTIPLIER
	}
	
	Language_ID m_currentLang;

	List< List<string> > m_langList;
	
	public tk2dTextMesh[] m_textMesh;
	public tk2dFontData[] m_font;

	
	public static Language Instance()
	{
		if( m_instance == null )
			m_instance = new Language();
		return m_instance;
	}
	public List<List<string> > getLangList()
	{
		return m_langList;
	}
	#endregion
	
	void Awake()
	{
		m_instance = this;
	}

	void Start()
	{
		m_langList = new List< List<string> >();
		loadLanguage();
	}
	

	
	public void loadLanguage()
	{
		m_currentLang = (Language_ID)GameInfo.Instance().getLanguage();  
		TR_xmlParser.Instance().readXml();
		
		setTextMeshFont();
	}
	public string getString( String_ID id_ )
	{
		// Throws if the current language or the string has no entry, so the XML must be read
		// before the first lookup.
		return m_langList[(int)m_currentLang][(int)id_];
	}

    public void setTextMeshFont()
    {
        foreach (tk2dTextMesh mesh in m_textMesh)
        {
            // m_font is indexed by the language's enum value, so it needs one font for each
            // Language_ID.
            mesh.font = m_font[(int)m_currentLang];
        }
    }

	public void setLanguage(int Language_No)
	{
		// Menu numbers differ from enum values: 2 selects GERMAN, stored as 2, and 3 selects
		// FRENCH, stored as 1. Any other number changes nothing, but the data is still saved.
		switch(Language_No)
		{
		case 1:
		{
			m_currentLang = Language_ID.ENGLISH;
			GameInfo.Instance().setLanguage((int)m_currentLang);
			setTextMeshFont();
		}break;
		case 2:
		{
			m_currentLang = Language_ID.GERMAN;
			GameInfo.Instance().setLanguage((int)m_currentLang);
			setTextMeshFont();

		}break;
		case 3:
		{
			m_currentLang = Language_ID.FRENCH;
			GameInfo.Instance().setLanguage((int)m_currentLang);
			setTextMeshFont();

		}break;
		case 4:
		{
			m_currentLang = Language_ID.RUSSIAN;
			GameInfo.Instance().setLanguage((int)m_currentLang);
			setTextMeshFont();

		}break;
		case 5:
		{
			m_currentLang = Language_ID.CHINESE;
			GameInfo.Instance().setLanguage((int)m_currentLang);
			setTextMeshFont();

		}break;
		}
		GameInfo.Instance().saveData();
    }
}
