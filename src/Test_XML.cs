/*
 * Downloads an XML document with the WWW class at startup and logs its structure: the name of each
 * child of the document's last top-level node, then each grandchild's name and inner text. A
 * download error makes it log nothing. With XmlResolver set to null, LoadXml does not fetch
 * external DTDs or entities.
 */
using UnityEngine;
using System.Collections;
using System.Xml;


public class Test_XML : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        WWW www = new WWW("https://files.example/LevelProgression.xml");
        StartCoroutine(validateXml(www));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// READ XML FROM PATH
    /// </summary>
    IEnumerator validateXml(WWW w)
    {
        yield return w;
        if (w.error == null)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(w.text);
            XmlNode level_designing = xml.LastChild;
            int cnodeCount = level_designing.ChildNodes.Count;
            for (int i = 0; i < cnodeCount; i++)
            {
                Debug.Log(level_designing.ChildNodes.Item(i).Name);
                for (int j = 0; j < level_designing.ChildNodes.Item(i).ChildNodes.Count; j++)
                {
                    Debug.Log(level_designing.ChildNodes.Item(i).ChildNodes.Item(j).Name);
                    Debug.Log(level_designing.ChildNodes.Item(i).ChildNodes.Item(j).InnerText);

                }
            }
        }
    }
}
