/*
 * Downloads an XML file with a coroutine started in Start and, once the request finishes without
 * error, parses it and logs the names of the document's last child node's children and
 * grandchildren.
 */
using UnityEngine;
using System.Collections;
using System.Xml;


public class DataLoader_Xml : MonoBehaviour {


	private WWW XML_DATA_CONTENTS;
	private string XML_DATA_URL;

	// Use this for initialization
	void Start () {

		XML_DATA_URL = "https://files.example/XMLDATA.xml";
		XML_DATA_CONTENTS = new WWW (XML_DATA_URL);
		StartCoroutine (Validate_XML (XML_DATA_CONTENTS));
	
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator Validate_XML(WWW DATA_CONTENTS){

		// Suspends until the download completes; any error ends the coroutine without parsing.
		yield return DATA_CONTENTS;
		if (DATA_CONTENTS.error != null) {
			yield break;
		}

		XmlDocument XML_DATA = new XmlDocument();
		// A null resolver stops LoadXml from fetching external resources such as DTDs.
		XML_DATA.XmlResolver = null;
		XML_DATA.LoadXml (XML_DATA_CONTENTS.text);

		XmlNode GamePlay = XML_DATA.LastChild;

		int CountNodes = GamePlay.ChildNodes.Count;

		for (int i = 0; i < CountNodes; i++) {
			Debug.Log (GamePlay.ChildNodes.Item (i).Name);
			for (int j = 0; j < GamePlay.ChildNodes.Item (i).ChildNodes.Count; j++) {
				Debug.Log (GamePlay.ChildNodes.Item (i).ChildNodes.Item (j).Name);
			}
		}


	
	}
}
