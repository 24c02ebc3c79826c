/*
 * Parses XML text with XmlDocument into a tree of XMLNode objects. Each node holds its element's
 * attributes by name and its child elements in document order. Text, comments and other
 * non-element nodes are not kept.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class kXML : MonoBehaviour
{
	public static XMLNode Parse(string text)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(text);
		return ToNode(document.DocumentElement);
	}

	static XMLNode ToNode(XmlElement element)
	{
		XMLNode node = new XMLNode();
		foreach (XmlAttribute attribute in element.Attributes)
			node.attributes[attribute.Name] = attribute.Value;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
				node.children = (XMLNode[])kUtils.AddArrays(typeof(XMLNode), node.children, new XMLNode[] { ToNode((XmlElement)child) });
		}
		return node;
	}
}

public class XMLNode
{
	public Dictionary<string, string> attributes = new Dictionary<string, string>();
	public XMLNode[] children = new XMLNode[0];

	public bool HasAttribute(string name)
	{
		return attributes.ContainsKey(name);
	}
}
