/*
 * Provides the built-in XML security header choices, each keyed by its display name: a schema and
 * a template string from Resources, plus named parameter sets listing element paths. Names fixes
 * the order offered, Kerberos first. A caller picks a name, lists its parameter set names, fetches
 * one set's paths, and can turn the template into a numbered-placeholder form with
 * GetParsedTemplate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Integration
{
    public class XmlTemplateManager
    {
        private const string CUSTOM = "Custom element selection...";
        private const string SIMPLE = "WS Security Username Token";
        public const string KERBEROS = "WS Security 2002-04 with Kerberos v5 Token Profile";

        private readonly Dictionary<string, string> xmlSchemas;
        private readonly Dictionary<string, string> xmlTemplates;
        private readonly Dictionary<string, List<XmlSchemaParameterSet>> xmlSchemaParameters;

        public XmlTemplateManager()
        {
            // Both names get entries in all three dictionaries below, so lookups with any name
            // from this list find a value.
            Names = new List<string> {KERBEROS, SIMPLE};

            xmlSchemas = new Dictionary<string, string>();
            xmlTemplates = new Dictionary<string, string>();
            xmlSchemaParameters = new Dictionary<string, List<XmlSchemaParameterSet>>();

            xmlSchemas[KERBEROS] = Resources.WsSecurity;
            xmlTemplates[KERBEROS] = Resources.WsSecurityTemplate;
            xmlSchemaParameters[KERBEROS] = new List<XmlSchemaParameterSet>();

            // This set has no paths, and the same instance is added to both names' lists.
            var custom = new XmlSchemaParameterSet(CUSTOM);
            xmlSchemaParameters[KERBEROS].Add(custom);

            var userpass = new XmlSchemaParameterSet("Username and Password");
            userpass.Parameters.Add("Security");
            userpass.Parameters.Add("Security/UsernameToken");
            userpass.Parameters.Add("Security/UsernameToken/Username");
            userpass.Parameters.Add("Security/UsernameToken/Password");
            xmlSchemaParameters[KERBEROS].Add(userpass);

            var token = new XmlSchemaParameterSet("Username and BinarySecurityToken");
            token.Parameters.Add("Security");
            token.Parameters.Add("Security/Username");
            token.Parameters.Add("Security/BinarySecurityToken");
            token.Parameters.Add("Security/BinarySecurityToken.Id");
            token.Parameters.Add("Security/BinarySecurityToken.ValueType");
            token.Parameters.Add("Security/BinarySecurityToken.EncodingType");
            xmlSchemaParameters[KERBEROS].Add(token);

            xmlSchemas[SIMPLE] = Resources.UsernameToken;
            xmlTemplates[SIMPLE] = Resources.UsernameTokenTemplate;
            xmlSchemaParameters[SIMPLE] = new List<XmlSchemaParameterSet>();

            xmlSchemaParameters[SIMPLE].Add(custom);

            var simpleUserPass = new XmlSchemaParameterSet("Username and Password");
            simpleUserPass.Parameters.Add("Security");
            simpleUserPass.Parameters.Add("Security/UsernameToken");
            simpleUserPass.Parameters.Add("Security/UsernameToken/Username");
            simpleUserPass.Parameters.Add("Security/UsernameToken/Password");
            xmlSchemaParameters[SIMPLE].Add(userpass);
        }

        public List<string> Names { get; }

        public List<string> GetParameterSetNames(string name)
        {
            // A null or empty name gives an empty list; any other name not registered in the
            // constructor makes the dictionary indexer throw KeyNotFoundException.
            if (string.IsNullOrEmpty(name))
                return new List<string>();
            return xmlSchemaParameters[name].Select(p => p.SetName).ToList();
        }

        public List<string> GetParameterSet(string name, string setName)
        {
            if (string.IsNullOrEmpty(name))
                return new List<string>();
            // First throws InvalidOperationException when no set has that name; the returned list
            // is the set's own Parameters, so changes to it alter the stored set.
            return xmlSchemaParameters[name].First(p => p.SetName == setName).Parameters;
        }

        public string GetSchema(string name)
        {
            // Unknown names give null rather than an exception.
            if (!xmlSchemas.ContainsKey(name))
                return null;
            return xmlSchemas[name];
        }

        private string GetTemplate(string name)
        {
            if (!xmlTemplates.ContainsKey(name))
                return null;
            return xmlTemplates[name];
        }

        public System.Tuple<string, List<string>> GetParsedTemplate(string name)
        {
            // The name must have a template, since a null from GetTemplate would make
            // Regex.Matches throw ArgumentNullException.
            var xml = GetTemplate(name);
            var parameters = new List<string>();
            // Collects each distinct placeholder of word characters in braces, in order of first
            // appearance.
            var variables = Regex.Matches(xml, @"\{\w+\}").Cast<Match>()
                .Select(match => match.Value).Distinct().ToList();
            var index = 1;

            foreach (var variable in variables)
            {
                // Each placeholder is recorded with its braces turned into single quotes, and
                // every occurrence is replaced by its 1-based index:
                // "<u>{user}</u><p>{pass}</p><u>{user}</u>" becomes
                // "<u>{1}</u><p>{2}</p><u>{1}</u>" with parameters 'user' and 'pass'.
                parameters.Add(variable.Replace('{', '\'').Replace('}', '\''));
                xml = xml.Replace(variable, "{" + index++ + "}");
            }

            return new System.Tuple<string, List<string>>(xml, parameters);
        }
    }

    /// <summary>
    /// Names a group of element paths offered together; Parameters starts empty and is filled by
    /// whoever creates the set.
    /// </summary>
    internal class XmlSchemaParameterSet
    {
        public XmlSchemaParameterSet(string setName)
        {
            SetName = setName;
            Parameters = new List<string>();
        }

        public string SetName { get; }

        public List<string> Parameters { get; }
    }
}
