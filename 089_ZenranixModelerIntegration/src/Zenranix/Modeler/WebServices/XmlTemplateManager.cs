/*
 * Supplies a fixed catalog of WS-Security header templates. Each entry has XSD text and an XML
 * template from the resources, plus named parameter sets. The constructor fills all three
 * dictionaries under the display names listed in Names, and nothing in the class changes them
 * afterwards. GetParsedTemplate turns a template's named placeholders into numbered ones and
 * returns the names in matching order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.WebServices
{
    public class XmlTemplateManager
    {
        /// <summary>
        /// Name of the parameter set that lists no parameters; both templates offer it.
        /// </summary>
        public const string CUSTOM = "Custom element selection...";

        public const string SIMPLE = "WS Security Username Token";
        public const string KERBEROS = "WS Security 2002-04 with Kerberos v5 Token Profile";

        private readonly List<string> names;
        private readonly Dictionary<string, string> xmlSchemas;
        private readonly Dictionary<string, string> xmlTemplates;
        private readonly Dictionary<string, List<XmlSchemaParameterSet>> xmlSchemaParameters;

        public XmlTemplateManager()
        {
            // This order is the order Names returns, Kerberos first.
            names = new List<string>()
            {
                KERBEROS,
                SIMPLE
            };

            xmlSchemas = new Dictionary<string, string>();
            xmlTemplates = new Dictionary<string, string>();
            xmlSchemaParameters = new Dictionary<string, List<XmlSchemaParameterSet>>();

            xmlSchemas[KERBEROS] = Resources.WsSecurity;
            xmlTemplates[KERBEROS] = Resources.WsSecurityTemplate;
                        
            xmlSchemaParameters[KERBEROS] = new List<XmlSchemaParameterSet>();

            var kerberosCustom = new XmlSchemaParameterSet(CUSTOM);
            xmlSchemaParameters[KERBEROS].Add(kerberosCustom);

            var kerberosUsernamePassword = new XmlSchemaParameterSet("Username and Password");
            kerberosUsernamePassword.Parameters.Add("Security");
            kerberosUsernamePassword.Parameters.Add("Security/UsernameToken");
            kerberosUsernamePassword.Parameters.Add("Security/UsernameToken/Username");
            kerberosUsernamePassword.Parameters.Add("Security/UsernameToken/Password");
            xmlSchemaParameters[KERBEROS].Add(kerberosUsernamePassword);

            var kerberosUsernameBinarySecurityToken = new XmlSchemaParameterSet("Username and BinarySecurityToken");
            kerberosUsernameBinarySecurityToken.Parameters.Add("Security");
            kerberosUsernameBinarySecurityToken.Parameters.Add("Security/Username");
            kerberosUsernameBinarySecurityToken.Parameters.Add("Security/BinarySecurityToken");
            kerberosUsernameBinarySecurityToken.Parameters.Add("Security/BinarySecurityToken.Id");
            kerberosUsernameBinarySecurityToken.Parameters.Add("Security/BinarySecurityToken.ValueType");
            kerberosUsernameBinarySecurityToken.Parameters.Add("Security/BinarySecurityToken.EncodingType");
            xmlSchemaParameters[KERBEROS].Add(kerberosUsernameBinarySecurityToken);            
            
            xmlSchemas[SIMPLE] = Resources.UsernameToken;
            xmlTemplates[SIMPLE] = Resources.UsernameTokenTemplate;

            xmlSchemaParameters[SIMPLE] = new List<XmlSchemaParameterSet>();
            // SIMPLE reuses the same set objects as KERBEROS, so it offers only Custom and
            // Username and Password. A change to either of those Parameters lists shows under both
            // names.
            xmlSchemaParameters[SIMPLE].Add(kerberosCustom);
            xmlSchemaParameters[SIMPLE].Add(kerberosUsernamePassword);
        }

        public List<string> Names
        {
            get
            {
                return names;
            }
        }

        public List<string> GetParameterSetNames(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return new List<string>();
            }

            // A null or empty name yields an empty list; any other name not in the catalog throws
            // KeyNotFoundException from the dictionary indexer.
            return xmlSchemaParameters[name].Select(p => p.SetName).ToList();
        }

        public List<string> GetParameterSet(string name, string setName)
        {
            if (string.IsNullOrEmpty(name))
            {
                return new List<string>();
            }

            // Returns the stored Parameters list itself, not a copy. A setName that matches no set
            // makes First throw InvalidOperationException.
            return xmlSchemaParameters[name].First(p => p.SetName == setName).Parameters;
        }

        public string GetSchema(string name)
        {
            // Unknown names give null rather than an exception, unlike the parameter lookups.
            if (!xmlSchemas.ContainsKey(name))
            {
                return null;
            }

            return xmlSchemas[name];
        }

        private string GetTemplate(string name)
        {
            if (!xmlTemplates.ContainsKey(name))
            {
                return null;
            }

            return xmlTemplates[name];
        }

        public Tuple<string, List<string>> GetParsedTemplate(string name)
        {
            string template = GetTemplate(name);
            var parameters = new List<string>();

            // \{\w+\} matches braces around letters, digits or underscores only, so text such as
            // {a-b} or {} is left as it is.
            MatchCollection matches = Regex.Matches(template, @"\{\w+\}");
            List<string> values = matches.Cast<Match>()
                                     .Select(match => match.Value)
                                     .Distinct()
                                     .ToList();

            // Example: "<u>{User}</u><p>{Pass}</p><n>{User}</n>" becomes
            // "<u>{1}</u><p>{2}</p><n>{1}</n>" with parameters 'User' and 'Pass'. Replace swaps
            // every occurrence, so a repeated placeholder shares one number.
            int index = 1;
            foreach (var value in values)
            {
                // The braces turn into single quotes, so {User} is reported as 'User'.
                parameters.Add(value.Replace('{', '\'').Replace('}', '\''));
                template = template.Replace(value, "{" + index++ + "}");
            }

            return new Tuple<string, List<string>>(template, parameters);
        }
    }

    /// <summary>
    /// A named list of parameter paths; it starts empty and callers fill it through Parameters.
    /// </summary>
    class XmlSchemaParameterSet
    {
        private readonly string setName;
        private readonly List<string> parameters;

        public XmlSchemaParameterSet(string setName)
        {
            this.setName = setName;
            parameters = new List<string>();
        }

        public string SetName
        {
            get
            {
                return setName;
            }
        }

        public List<string> Parameters
        {
            get
            {
                return parameters;
            }
        }
    }
}
