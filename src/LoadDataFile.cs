/*
 * Loads a level resource at construction, decrypts its root text with EnDec and serves level,
 * word, hint and image strings by index from the decrypted tree. The constructor must run
 * DecriptLevelFile first, because every getter reads _LevelRootNode, which that method sets.
 * EncriptFile goes the other way: it encrypts a resource's text into a root element and saves it
 * on the desktop. The methods share _xmlDoc, _Key and _XMLString as fields instead of passing them
 * along.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography;


public class LoadDataFile {

	//--------------- Need to Read XML file ---------------//
	private XmlDocument _xmlDoc;
	private XmlNode _RootNode, _LevelRootNode, _HintRootNode;
	private TextAsset _XMLString;
	private string _FilePath, _Key;
	private EnDec codec;
	//--------------- Need to Read XML file ---------------//
	
	// -------- Decription class (XmlDocument) --------//
	private XmlDocument _LevelDatafile, _HintDatafile;
	// -------- Decription class (XmlDocument) --------//

	// -------- Constructor -------- //
	public LoadDataFile() {
		codec = new EnDec();
		string strOldLevelFile = "khhbsadfjzbv";
		DecriptLevelFile(strOldLevelFile); //--------------- Decript new Level File ---------------//
	}
	// -------- Constructor end -------- //

	public string GetLevelText(int id, int word, int lang) { 
		// id and word are 1-based, and the first child of a word node holds its text, so id 2,
		// word 3 reads Item(1), then Item(2), then Item(0).
		return _LevelRootNode.ChildNodes.Item(id - 1).ChildNodes.Item(word - 1).ChildNodes.Item(0).InnerText;
	}

	public string GetHintText(int id, int word, int lang) { 
		// The hint for a language sits at child lang + 7 of the word node, so lang 0 reads child
		// 7.
		return _LevelRootNode.ChildNodes.Item(id - 1).ChildNodes.Item(word - 1).ChildNodes.Item(lang + 7).InnerText;
	}

	public int GetLevelCount() {
		return _LevelRootNode.ChildNodes.Count;
	}

	public int GetQuizCount(int id) {
		// id is 1-based, as in GetLevelText.
		return _LevelRootNode.ChildNodes.Item(id - 1).ChildNodes.Count;
	}

	public string GetLevelQuizText(int _level, int _iQuiz) {
		// Unlike the other getters, this one walks down from the first child of the level root,
		// with _level and _iQuiz both 1-based.
		return _LevelRootNode.ChildNodes.Item(0).ChildNodes.Item(_level - 1).ChildNodes.Item(_iQuiz - 1).InnerText;
	}

	public string GetImageInfo(int id) { 
		// id is used directly as a 0-based index here, and child 1 holds the image info.
		return _LevelRootNode.ChildNodes.Item(id).ChildNodes.Item(1).InnerText;
	}

	//------ Encript new Level file ------//
	public void EncriptFile(string _strLevelFileName, string strSourceFileName) {
		_xmlDoc = new XmlDocument();
		XmlNode dec = _xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
		_xmlDoc.AppendChild(dec);
		_RootNode = _xmlDoc.CreateElement("root");
		_xmlDoc.AppendChild(_RootNode);
		
		_Key = "YOUR_ENCRYPTION_KEY";
		_FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/" +  _strLevelFileName + ".xml";
		Debug.Log (_FilePath);
		_XMLString = Resources.Load(strSourceFileName) as TextAsset;

		//------------ Encript Data ------------//
    	string EncriptedData =  codec.Encrypt(_XMLString.ToString(),_Key);

		// The whole encrypted text becomes the root element's text content, which is the form
		// DecriptLevelFile reads back.
		_RootNode.InnerText = EncriptedData;
		_xmlDoc.Save (_FilePath);
	}
	//------ Encript new Level file ------//

	//------ Decript new Level file ------//
	private void DecriptLevelFile(string _strLevelFileName) {
		_xmlDoc = new XmlDocument();
		XmlNode dec = _xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
		_xmlDoc.AppendChild(dec);
		_LevelRootNode = _xmlDoc.CreateElement("root");
		_xmlDoc.AppendChild(_LevelRootNode);

		_Key = "YOUR_ENCRYPTION_KEY";

		_XMLString = Resources.Load(_strLevelFileName) as TextAsset;

		// LoadXml replaces the declaration and root built above, so those lines do not shape the
		// result.
		_xmlDoc.LoadXml(_XMLString.ToString());
		// Item(1) is the loaded document's second child node, taken as the root that holds the
		// encrypted text.
		_LevelRootNode = _xmlDoc.ChildNodes.Item(1);

		string EncriptedData = _LevelRootNode.InnerText;
		string DecriptData = codec.Decrypt(EncriptedData, _Key);

		// Assigning InnerXml parses the decrypted text as markup under the root, so text that is
		// not well-formed XML throws here.
		_LevelRootNode.InnerXml = DecriptData;
		_LevelDatafile = new XmlDocument();
		_LevelDatafile.LoadXml(_xmlDoc.InnerXml);
	}
	//------ Decript new Level file ------//

	//------ Restore old Level file ------//
	private void RestoreLevelFile() {
		// Runs the same decryption as DecriptLevelFile, then saves the decrypted document on the
		// desktop as _data.xml.
		_xmlDoc = new XmlDocument();
		XmlNode dec = _xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
		_xmlDoc.AppendChild(dec);
		_LevelRootNode = _xmlDoc.CreateElement("root");
		_xmlDoc.AppendChild(_LevelRootNode);

		_Key = "YOUR_ENCRYPTION_KEY";

		_XMLString = Resources.Load("khhbsadfjzbv") as TextAsset;

		_xmlDoc.LoadXml(_XMLString.ToString());
		_LevelRootNode = _xmlDoc.ChildNodes.Item(1);

		string EncriptedData = _LevelRootNode.InnerText;
		string DecriptData = codec.Decrypt(EncriptedData, _Key);

		_LevelRootNode.InnerXml = DecriptData;
		_LevelDatafile = new XmlDocument();
		_LevelDatafile.LoadXml(_xmlDoc.InnerXml);

		_FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/" +  "_data" + ".xml";
		_xmlDoc.Save (_FilePath);
	}
	//------ Restore old Level file ------//
}
