/*
 * Picks a texture for this object's MeshRenderer by language. Awake maps language names to the
 * textures assigned in the inspector. Start looks up SaveGameGlobals.Instance.Language and falls
 * back to English when that language has no entry or its texture is unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocaleMaterial : MonoBehaviour
{
	public Texture2D EnglishTexture;
	public Texture2D FrenchTexture;
	public Texture2D ItalianTexture;
	public Texture2D GermanTexture;
	public Texture2D SpanishTexture;
	public Texture2D DutchTexture;
	public Texture2D SwedishTexture;
	public Texture2D DanishTexture;
	public Texture2D PortugueseTexture;
	
	private Dictionary<string, Texture2D> LanguageMap = new Dictionary<string, Texture2D>();
	
	void Awake()
	{
		LanguageMap["English"] = EnglishTexture;
		LanguageMap["French"] = FrenchTexture;
		LanguageMap["Italian"] = ItalianTexture;
		LanguageMap["German"] = GermanTexture;
		LanguageMap["Spanish"] = SpanishTexture;
		LanguageMap["Dutch"] = DutchTexture;
		LanguageMap["Swedish"] = SwedishTexture;
		LanguageMap["Danish"] = DanishTexture;
		LanguageMap["Portuguese"] = PortugueseTexture;
	}
	
	void Start()
	{
		string language = SaveGameGlobals.Instance.Language;
		// Unknown names and null textures both fall back to English. If EnglishTexture is also
		// null, the material gets no texture.
		if( !LanguageMap.ContainsKey( language ) || LanguageMap[language] == null )
			language = "English";
		
		gameObject.GetComponent<MeshRenderer>().material.mainTexture = LanguageMap[language];
	}
}
