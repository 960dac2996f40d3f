/*
 * ElementPath is an immutable, ordered list of steps that locates an element inside an XML schema,
 * where each step pairs a qualified element name with an optional qualified type name. ToStorage
 * and FromString convert a path to and from one string, joining steps with '|' and putting '^'
 * between an element and its type. Once the steps are set in the constructor they never change:
 * AddStep and RemoveLastStep return new paths. Equality, hashing and StartsWith compare whole
 * steps, including types. EqualsIgnoreType and ToStringIgnoreTypes look only at element names,
 * which is how the base-type table groups paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Diagnostics;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.ExternalElements
{
    /// <summary>
    /// Path to an external element that can be serialized properly.
    /// Used ref. the import/export mapping framework that can deal with
    /// proper separation of an element name and namespace.
    /// Internally uses '|' as path separator and '^' as separator for
    /// names and namespaces.
    /// </summary>
    [DebuggerDisplay("ElementPath Steps.Count={Steps.Count}")]
    public sealed class ElementPath
    {
        /// <summary>
        /// With no namespaces, steps (Order, OrderType) and (Line, no type) are stored as
        /// "Order^OrderType|Line".
        /// </summary>
        private const char STEP_SEPARATOR = '|';
        private const char TYPE_SEPARATOR = '^';
        /// <summary>
        /// Filled once by the constructor and never modified afterwards, so a path can be shared
        /// and used as a dictionary key.
        /// </summary>
        private readonly List<ElementPathStep> steps;

        public ElementPath()
            : this(new List<ElementPathStep>())
        { }

        public ElementPath(XmlQualifiedName qualifiedElementName, XmlQualifiedName qualifiedTypeName)
            : this(new List<ElementPathStep>()
                       {
                           new ElementPathStep(qualifiedElementName, qualifiedTypeName)
                       })
        { }

        public ElementPath(IEnumerable<ElementPathStep> steps)
        {
            // Copies the incoming sequence, so later changes to the caller's collection cannot
            // change this path.
            var stepsList = new List<ElementPathStep>(steps);
            Validate.ListArgument(stepsList, "steps");
            this.steps = stepsList;
        }

        public ReadOnlyList<ElementPathStep> Steps
        {
            get
            {
                return steps.ReadOnly();
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the path has no steps.
        /// </summary>
        public ElementPathStep LastStep
        {
            get
            {
                if (steps.Count == 0)
                    return null;
                else
                    return steps[steps.Count - 1];
            }
        }

        public bool IsEmpty
        {
            get { return (steps.Count == 0); }
        }

        /// <summary>
        /// True only for a path of exactly one step; XmlQualifiedName's == compares both local name
        /// and namespace, so a name in another namespace does not match.
        /// </summary>
        public bool Is(XmlQualifiedName elementName, XmlQualifiedName typeName)
        {
            return (steps.Count == 1 && 
                steps[0].QualifiedElementName == elementName && 
                steps[0].QualifiedTypeName == typeName);
        }

        public ElementPath AddStep(XmlQualifiedName elementName)
        {
            return AddStep(elementName, XmlQualifiedName.Empty);
        }

        public ElementPath AddStep(XmlQualifiedName elementName, XmlQualifiedName typeName)
        {
            return AddStep(new ElementPathStep(elementName, typeName));
        }

        public ElementPath AddStep(ElementPathStep step)
        {
            // Copies the current steps and appends one, leaving this path unchanged; the typeless
            // overloads above pass XmlQualifiedName.Empty as the type.
            return new ElementPath(new List<ElementPathStep>(steps) { step });
        }

        public ElementPath RemoveLastStep()
        {
            // At least two steps are required, so the shortened path always keeps at least one
            // step.
            if (steps.Count < 2)
                throw new InvalidOperationException();

            return new ElementPath(steps.Take(steps.Count - 1));
        }

        [ToStorage]
        public string ToStorage()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var step in steps)
            {
                if (builder.Length > 0)
                {
                    builder.Append(STEP_SEPARATOR);
                }
                builder.Append(step.QualifiedElementName);
                // An empty type name writes no '^', and FromString reads a step with no '^' as
                // having an empty type.
                if (!step.QualifiedTypeName.IsEmpty)
                {
                    builder.Append(TYPE_SEPARATOR).Append(step.QualifiedTypeName);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Same layout as ToStorage but without types, so two paths that differ only in their types
        /// give the same text; BaseTypeTableGenerator uses this text as its table key.
        /// </summary>
        public string ToStringIgnoreTypes()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var step in steps)
            {
                if (builder.Length > 0)
                {
                    builder.Append(STEP_SEPARATOR);
                }
                builder.Append(step.QualifiedElementName);
            }
            return builder.ToString();
        }

        [FromStorage]
        public static ElementPath FromString(string text)
        {
            List<ElementPathStep> steps = new List<ElementPathStep>();
            // Splits the text into steps, then splits each step on '^': "Order^OrderType|Line"
            // gives ["Order^OrderType", "Line"], so the first step gets a type and the second gets
            // an empty one.
            foreach (string singleStep in text.Split(STEP_SEPARATOR))
            {
                string[] elementAndTypeName = singleStep.Split(TYPE_SEPARATOR);
                if (elementAndTypeName.Length == 1)
                {
                    steps.Add(new ElementPathStep(XmlSchemaUtil.CreateXmlQualifiedName(elementAndTypeName[0]),
                          XmlSchemaUtil.CreateXmlQualifiedName("")));
                }
                else if (elementAndTypeName.Length == 2)
                {
                    steps.Add(new ElementPathStep
                                  (
                                    XmlSchemaUtil.CreateXmlQualifiedName(elementAndTypeName[0]),
                                    XmlSchemaUtil.CreateXmlQualifiedName(elementAndTypeName[1])
                                  ));
                }
                else
                {
                    // Reached when a step contains more than one '^', such as "a^b^c".
                    throw new FormatException("Invalid element path '" + text + "'.");
                }
            }

            return new ElementPath(steps);
        }

        /// <summary>
        /// Display form for users: only local names are shown and namespaces are dropped, so steps
        /// (Order, OrderType) and (Line, no type) show as "Order [OrderType]/Line".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < steps.Count; ++i)
            {
                builder.Append(steps[i].QualifiedElementName.Name);
                if (!steps[i].QualifiedTypeName.IsEmpty)
                {
                    builder.Append(" [").Append(steps[i].QualifiedTypeName.Name).Append("]");
                }
                if (i < steps.Count - 1)
                {
                    builder.Append("/");
                }
            }
            return builder.ToString();
        }

        public override bool Equals(object obj)
        {
            // ElementPath is sealed, so the type test accepts only other ElementPath instances.
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            var that = (ElementPath)obj;
            // Compares the steps pairwise and in order with ElementPathStep.Equals, so the element
            // and type names must both match.
            return this.steps.SequenceEqual(that.steps);
        }

        public override int GetHashCode()
        {
            // XOR does not depend on order, so paths holding the same steps in another order share
            // a hash; Equals still tells them apart, and equal paths always hash alike.
            return steps.Aggregate(0, (hashCode, step) => hashCode ^ step.GetHashCode());
        }

        /// <summary>
        /// Prefix test on whole steps, types included; an empty subPath, or the path itself, always
        /// matches.
        /// </summary>
        internal bool StartsWith(ElementPath subPath)
        {
            if (steps.Count < subPath.steps.Count)
                return false;

            for (int i = 0; i < subPath.steps.Count; i++)
            {
                if (!steps[i].Equals(subPath.steps[i]))
                    return false;
            }

            return true;
        }

        public static bool operator ==(ElementPath a, ElementPath b)
        {
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // The casts to object make these null tests compare references and not call this
            // operator again, which would recurse forever.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(ElementPath a, ElementPath b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Lengths must match and only element names are compared; a null argument gives false.
        /// </summary>
        internal bool EqualsIgnoreType(ElementPath that)
        {
            if (that == null)
                return false;
            if (this.steps.Count != that.steps.Count)
                return false;
            for (int i = 0; i < this.steps.Count; i++)
            {
                if (!this.steps[i].QualifiedElementName.Equals(that.steps[i].QualifiedElementName))
                    return false;
            }
            return true;
        }
    }
    
    /// <summary>
    /// One step of an ElementPath; both names are required, and an empty type name stands for "no
    /// type".
    /// </summary>
    [DebuggerDisplay("ElementPathStep ElementName={QualifiedElementName}, TypeName={QualifiedTypeName}")]
    public class ElementPathStep
    {
        /// <summary>Construct an <see cref="ElementPathStep"/> with <paramref name="qualifiedElementName"/> and <paramref name="qualifiedTypeName"/> assigned.</summary>
        /// <exception cref="ArgumentNullException">Either <paramref name="qualifiedElementName"/> or <paramref name="qualifiedTypeName"/> is <c>null</c>.</exception>
        public ElementPathStep(XmlQualifiedName qualifiedElementName, XmlQualifiedName qualifiedTypeName)
        {
            Validate.ArgumentNotNull(qualifiedElementName, "qualifiedElementName");
            Validate.ArgumentNotNull(qualifiedTypeName, "qualifiedTypeName");
            QualifiedElementName = qualifiedElementName;
            QualifiedTypeName = qualifiedTypeName;
        }

        /// <summary>The qualified element name.</summary>
        public XmlQualifiedName QualifiedElementName { get; private set; }

        /// <summary>The qualified type name.</summary>
        public XmlQualifiedName QualifiedTypeName { get; private set; }

        public override bool Equals(object obj)
        {
            var step = obj as ElementPathStep;
            if (step == null)
            {
                return false;
            }
            // An empty type name is an ordinary value here, so a step with no type is not equal to
            // the same element with a type.
            return this.QualifiedElementName.Equals(step.QualifiedElementName) && this.QualifiedTypeName.Equals(step.QualifiedTypeName);
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, so equal steps always give equal
            // hashes.
            return QualifiedElementName.GetHashCode() ^ QualifiedTypeName.GetHashCode();
        }
    }
}
