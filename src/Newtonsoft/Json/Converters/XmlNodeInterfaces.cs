/*
 * Declares the interfaces through which XML conversion handles nodes, declarations and elements
 * behind one abstraction.
 */
namespace Newtonsoft.Json.Converters
{
	internal interface IXmlNode
	{
	}

	internal interface IXmlDeclaration : IXmlNode
	{
		string Version { get; }
		string Encoding { get; set; }
		string Standalone { get; set; }
	}

	internal interface IXmlElement : IXmlNode
	{
		void SetAttributeNode(IXmlNode attribute);
		string GetPrefixOfNamespace(string namespaceUri);
		bool IsEmpty { get; }
	}
}
