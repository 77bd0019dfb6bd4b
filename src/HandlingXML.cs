using System;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class HandlingXML
{
	public HandlingXML ()
	{
	}
	
	// Load Read
	public static ArrayList propArrayPlayer = new ArrayList();
	public static ArrayList valueArrayPlayer = new ArrayList();
	
	/// <summary>
	/// Returns zero-based match nodeIndex; with fewer matches the indexer gives null and reading
	/// InnerText throws.
	/// </summary>
	public static string ReadFromXML(string filePath, string xmlPath, int nodeIndex) {
		filePath = filePath.Replace( "\\", "/" );
		string rootpath = "file:///" + filePath;
		
		XmlDocument xmlDoc = new XmlDocument();
		
		if (
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.LinuxPlayer
		) {
			rootpath = filePath;
		}
		
		xmlDoc.Load(rootpath);
		XmlNodeList nodes = xmlDoc.SelectNodes(xmlPath);
		
		return 	nodes[nodeIndex].InnerText;
	}
	
	public static string ReadFromXMLString(string text, string xmlPath, int nodeIndex) {
		UTF8Encoding encoding = new UTF8Encoding();
		
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external DTDs and entities named in the text are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new MemoryStream(encoding.GetBytes( text )));
		XmlNodeList nodes = xmlDoc.SelectNodes(xmlPath);
		
		// No match gives an empty string, but a nodeIndex past a nonempty match list still throws.
		if (nodes.Count == 0) {
			return string.Empty;
		}
		
		return 	nodes[nodeIndex].InnerText;
	}
	
	public static int GetNodeLength(string filePath, string xmlPath) {
		filePath = filePath.Replace( "\\", "/" );
		string rootpath = "file:///" + filePath;
		
		XmlDocument xmlDoc = new XmlDocument();
		
		if (
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.LinuxPlayer
		) {
			rootpath = filePath;
		}
		
		xmlDoc.Load(rootpath);
		XmlNodeList nodes = xmlDoc.SelectNodes(xmlPath);
		
		return 	nodes.Count;
	}
	
	public static List<string> ReadFromXML(string filePath, string xmlPath) {
		filePath = filePath.Replace( "\\", "/" );
		string rootpath = "file:///" + filePath;
		
		List<string> values = new List<string>();
		
		XmlDocument xmlDoc = new XmlDocument();
		
		if (
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.LinuxPlayer
		) {
			rootpath = filePath;
		}
		
		xmlDoc.Load(rootpath);
		XmlNodeList nodes = xmlDoc.SelectNodes(xmlPath);
		
		foreach( XmlNode n in nodes ) {
			values.Add(n.InnerText);
		}
		
		return values;
	}
	
	public static List<string> ReadFromResources(string fileName, string xmlPath) {
		// Relies on the loaded asset's ToString giving its text, as a TextAsset does; a missing
		// resource makes Load return null and this line throw.
		string xmlData = Resources.Load(fileName).ToString();
		List<string> values = new List<string>();
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		xmlDoc.LoadXml(xmlData);
		XmlNodeList nodes = xmlDoc.SelectNodes(xmlPath);
		
		foreach( XmlNode n in nodes ) {
			values.Add(n.InnerText);
		}
		
		return values;
	}
	
	public static ArrayList ReadFromXML(string path) {
		path = path.Replace( "\\", "/" );
		string rootpath = "file:///" + path;
		if (Application.platform == RuntimePlatform.LinuxPlayer) rootpath = path;
		
		ArrayList output = new ArrayList();
		XmlTextReader reader = new XmlTextReader( rootpath );
		
		try {
			while (reader.Read()) {  
				XmlNodeType nType = reader.NodeType;
				
				if (nType != XmlNodeType.Text) {
					continue;
				}
				
				output.Add( reader.Value );
    		}
			
			reader.Close();
			
			return output;
		} catch (Exception e) {
    	    Debug.Log("ERROR: " + e.Message);
			reader.Close();
    	}

		return null;
	}
}
