/*
 * Translates every UI Text in a scene using a strings XML resource chosen by the device language.
 * Awake adds a language suffix once, then looks up each Text by its current text or its object
 * name, depending on ReadMode. It replaces the text only when a match is found. The object
 * survives scene loads, and OnLevelWasLoaded reruns Awake for each new scene. GetText reloads and
 * parses the resource on every call.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

	public class ReadXML : MonoBehaviour
	{
		public TextAsset XMLText;

		/// <summary>
		/// Cleared by CheckLanguage, so the suffix is added to PathLanguage only once.
		/// </summary>
		private bool flagLanguage = true;

		//The path of the xml file.
		private string PathResources = "Languages";
		
		//Language variable (necessary to get into xml nodes (console_en))
		private string PathLanguage = "values";

		//Name of the XML file
		private string FileName = "strings";

		//Debug short cuts.
		private void P(string val){Debug.Log("[ReadXML] " + val);}

		//Read Type
		public ReadModeType ReadMode;
		/// <summary>
		/// UIText uses a Text's displayed string as the lookup key; UIName uses the Text object's
		/// name.
		/// </summary>
		public enum ReadModeType {UIText,UIName}

		//Get the string from the xml file.
		public string GetText(string val){
			// Keys are normalised before matching, so " Start Game " becomes "start_game". The
			// name attributes are compared exactly, so they must already be lowercase with
			// underscores.
			val = val.Trim().ToLower();
			val = val.Replace(" ","_");	
			try{
				//Open the xml file.
				XMLText = Resources.Load(PathResources + "/" + PathLanguage + "/" + FileName) as TextAsset;
				// The resource path is Languages/values plus any suffix, e.g.
				// Languages/values-fr/strings for French. If the file is missing, XMLText is null,
				// and the exception on its text is caught below, returning an empty string.
				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver keeps the parser from loading external DTDs or entities.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(XMLText.text);
				P("Language Path : " + PathLanguage);

				//Get nodes with specific names.
				XmlNode node = null;
				// Only string elements directly under the resources root are searched. The first
				// one whose name equals the key wins, so later duplicates are ignored.
				foreach(XmlNode n in xmlDoc.SelectNodes("/resources/string")){
					if(n.Attributes != null && n.Attributes["name"] != null && n.Attributes["name"].Value == val){
						node = n;
						break;
					}
				}

				if(node != null){
					//Console println nodes name and innertext.
					P("(Key) " + val + " : " + node.InnerText);
					return node.InnerText;
				}else{
					//If the node with this name cannot be found.
					P("HEY!!! There is no \"" + val + "\"");
					// An empty result tells Awake to leave that Text unchanged.
					return string.Empty;
				}
			}catch(Exception e){
				//Error.
				P("Error!!! " + e);
				return string.Empty;
			}
		}

		//Default language tag, layered layout of languages. (like :"values-sv")
		string CheckLanguage(){
			// Maps the system language to a folder suffix: French gives "-fr" and Chinese gives
			// "-zh-rcn" after lowercasing. ChineseSimplified gives "-en". Unmapped languages give
			// an empty string, so the plain values folder is used.
			SystemLanguage l = Application.systemLanguage;

			string curLanguage = string.Empty;

			//Languages -> http://msdn.microsoft.com/en-us/library/ms533052(v=vs.85).aspx

			switch(l){
			case SystemLanguage.Arabic: curLanguage = "AR"; break;
			case SystemLanguage.Bulgarian: curLanguage = "BG"; break;
			case SystemLanguage.Catalan: curLanguage = "CA"; break;
			case SystemLanguage.Chinese: curLanguage = "zh-rCN"; break;
			case SystemLanguage.Czech: curLanguage = "CS"; break;
			case SystemLanguage.Danish: curLanguage = "DA"; break;
			case SystemLanguage.Dutch: curLanguage = "NL"; break;
			case SystemLanguage.English: curLanguage = "EN"; break;
			case SystemLanguage.Estonian: curLanguage = "ET"; break;
			case SystemLanguage.Finnish: curLanguage = "FI"; break;
			case SystemLanguage.French: curLanguage = "FR"; break;
			case SystemLanguage.German: curLanguage = "DE"; break;
			case SystemLanguage.Greek: curLanguage = "EL"; break;
			case SystemLanguage.Hebrew: curLanguage = "IW"; break;
			case SystemLanguage.Hungarian: curLanguage = "HU"; break;
			case SystemLanguage.Indonesian: curLanguage = "ID"; break;
			case SystemLanguage.Italian: curLanguage = "IT"; break;
			case SystemLanguage.Japanese: curLanguage = "JA"; break;
			case SystemLanguage.Korean: curLanguage = "KO"; break;
			case SystemLanguage.Latvian: curLanguage = "LV"; break;
			case SystemLanguage.Lithuanian: curLanguage = "LT"; break;
			case SystemLanguage.Norwegian: curLanguage = "NO"; break;
			case SystemLanguage.Polish: curLanguage = "PL"; break;
			case SystemLanguage.Portuguese: curLanguage = "PT"; break;
			case SystemLanguage.Romanian: curLanguage = "RO"; break;
			case SystemLanguage.Russian: curLanguage = "RU"; break;
			case SystemLanguage.Slovak: curLanguage = "SK"; break;
			case SystemLanguage.Slovenian: curLanguage = "SL"; break;
			case SystemLanguage.Spanish: curLanguage = "ES"; break;
			case SystemLanguage.Swedish: curLanguage = "SV"; break;
			case SystemLanguage.Thai: curLanguage = "TH"; break;
			case SystemLanguage.Turkish: curLanguage = "TR"; break;
			case SystemLanguage.Ukrainian: curLanguage = "UK"; break;
			case SystemLanguage.ChineseSimplified: curLanguage = "EN"; break;
			case SystemLanguage.Vietnamese: curLanguage = "VI"; break;
			//unsupported languages: Afrikaans,Basque,Belarusian,ChineseTraditional,Icelandic
			default: curLanguage = string.Empty; break;
			}

			P("System Language : " + Application.systemLanguage + " (" + curLanguage + ")");
			flagLanguage = false;
            return (curLanguage==string.Empty?String.Empty:"-")+curLanguage.ToLower();
		}

		#region [1.0. The initialization.]

		void Awake() {
			P("Started!" + "\n" + "Scene: " + Application.loadedLevelName);

			DontDestroyOnLoad(this.gameObject);

			// Any exception outside GetText stops the remaining Text objects from being translated
			// in this pass.
			try{
				//check language 1 time when awake.
				if(flagLanguage)
					PathLanguage += CheckLanguage();

				//Wake up each UI text by changing appropriate row.
                foreach (Text uiText in GameObject.FindObjectsOfType<Text>())
                {
                    string nValue = string.Empty;  //NewValue

                    switch (ReadMode)
                    {
                        case ReadModeType.UIText:
                            nValue = GetText(uiText.text);
                            break;
                        case ReadModeType.UIName:
                            nValue = GetText(uiText.name);
                            break;
                    }

                    // Unmatched keys keep the Text's existing string.
                    if (nValue != string.Empty)
                        uiText.text = nValue;
				}

			}catch(Exception e) {
				P("Hata:" + e);
			}
		}

		/// <summary>
		/// flagLanguage is already false by the time this runs, so only the Text pass repeats.
		/// </summary>
		void OnLevelWasLoaded(int level){
			Awake();
		}

		#endregion
	}
