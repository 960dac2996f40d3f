/*
 * Turns a checked schema tree into import mapping elements, keeping settings from existing mapping
 * elements at the same path. CreateMappingElements walks the nodes recursively. Checked value
 * nodes become MappingValueElement children, and checked object nodes become MappingObjectElement
 * entries, with top-level ones added to result. Unchecked object nodes are walked through so that
 * their checked descendants attach to the nearest checked ancestor. CheckElements builds a fresh
 * tree for a root element, checks the listed slash-separated paths, regenerates the elements and
 * replaces the mapping's elements with them.
 */
using System.Collections.Generic;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Integration.XmlSchemas;
using System.Linq;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    public class ImportMappingGenerator
    {
        /// <summary>
        /// isMany carries repetition from unchecked object nodes that were skipped, so the next
        /// checked object below them is made many. A null nodes sequence returns without adding
        /// anything.
        /// </summary>
        public void CreateMappingElements(ImportMapping xmlMapping, IEnumerable<SchemaNodeViewModel> nodes, List<MappingObjectElement> result, MappingObjectElement currentMappingObjectElement, bool isMany)
        {
            if (nodes == null)
            {
                return;
            }
            foreach (var node in nodes)
            {
                if (node.Element != null)
                {
                    if (node.IsChecked)
                    {
                        // The existing element at this path, if any, supplies settings to keep. It
                        // may be null or of the other kind, which the "as" casts below turn into
                        // null.
                        var mappingElement = xmlMapping.FindElementByPath(node.Element.Path);

                        if (node.Element.IsValueType)
                        {
                            var child = node.Element;
                            var oldValue = mappingElement as MappingValueElement;
                            MappingValueElement newValue;
                            // A new value element gets default settings. One replacing an existing
                            // value element keeps its AttributeId, IsKey and ConverterId.
                            if (oldValue == null)
                            {
                                newValue = new MappingValueElement(currentMappingObjectElement, child.Path, child.IsMany, child.Occurrence, child.XmlPrimitiveType.ToDataType(),
                                   child.IsXmlAttribute, child.IsContent);
                            }
                            else
                            {
                                newValue = new MappingValueElement(currentMappingObjectElement, child.Path, child.IsMany, child.Occurrence, child.XmlPrimitiveType.ToDataType(),
                                   child.IsXmlAttribute, child.IsContent, oldValue.AttributeId, oldValue.IsKey, oldValue.ConverterId);
                            }
                            // A checked value node with no checked object ancestor is created but
                            // attached nowhere, so it is dropped.
                            if (currentMappingObjectElement != null)
                            {
                                currentMappingObjectElement.AddChild(newValue);
                            }
                        }
                        else if (node.Element.IsObjectType)
                        {
                            var child = node.Element;

                            IMappingElementContainer parent = currentMappingObjectElement;
                            // Top-level objects use the mapping itself as their container.
                            parent = parent ?? xmlMapping;

                            var oldObject = mappingElement as MappingObjectElement;
                            MappingObjectElement newObject;
                            if (oldObject == null)
                            {
                                newObject = new MappingObjectElement(parent, child.Path, child.IsMany || isMany, child.Occurrence);
                            }
                            else
                            {
                                // The new element receives MakeCopy's result rather than the old
                                // element's call object; a null call stays null.
                                var clone = oldObject.CustomHandlerCall == null ? null : oldObject.CustomHandlerCall.MakeCopy<MicroflowCall>(null, typeof (MappingObjectElement));
                                newObject = new MappingObjectElement(parent, child.Path, child.IsMany || isMany,
                                      child.Occurrence, oldObject.EntityId, oldObject.ObjectHandling, clone, oldObject.ObjectHandlingBackup, oldObject.AssociationId);
                            }

                            if (currentMappingObjectElement == null)
                            {
                                result.Add(newObject);
                            }
                            else
                            {
                                currentMappingObjectElement.AddChild(newObject);
                            }
                            // Recursion below a checked object passes false, because repetition is
                            // already recorded on newObject.
                            this.CreateMappingElements(xmlMapping, node.Children, result, newObject, false);
                        }
                    }
                    else
                    {
                        if (node.Element.IsObjectType)
                        {
                            // For example, with checked A, unchecked repeating B and checked C
                            // under B, C is created with isMany true. Above any checked object, an
                            // unchecked node's own repetition is not carried.
                            bool realIsMany = isMany ||
                                (currentMappingObjectElement != null && node.Element.IsMany);
                            this.CreateMappingElements(xmlMapping, node.Children, result, currentMappingObjectElement, realIsMany);
                        }
                    }
                }
            }
        }

        public bool CheckElements(ImportMapping xmlMapping, Element rootElement, List<string> tobeChecked)
        {
            var mappingElements = new List<MappingObjectElement>();
            var treeView = new TreeViewAdv();
            var rootNode = new SchemaNodeViewModel(rootElement) { AllowAutoInheritanceCheck = false, AllowValidation = false };

            // The root is checked before building, so if its element is an object type it becomes
            // the single top-level entry in result.
            rootNode.IsChecked = true;
            rootNode.IsExpanded = true;
            var compareModel = new SchemaTreeViewModel(rootNode);
            treeView.Model = new SchemaTreeView(compareModel, treeView);

            // Paths start from the root node's name; for a root "Order" with child "Line", the
            // listed path must be "Order/Line".
            CheckElements(compareModel.RootNode.Name, compareModel.RootNode.Children, tobeChecked);

            CreateMappingElements(xmlMapping, new[] { compareModel.RootNode }, mappingElements, null, false);

            // The mapping's elements are replaced even when the new list is empty. The method
            // returns true only if at least one element was created.
            xmlMapping.SetElements(mappingElements);
            var containsNewElements = mappingElements.Any();

            return containsNewElements;
        }

        private void CheckElements(string pathSoFar, IEnumerable<SchemaNodeViewModel> nodes, List<string> tobeChecked)
        {
            foreach (var child in nodes)
            {
                string newPath = string.IsNullOrEmpty(pathSoFar) ? child.Name : string.Format("{0}/{1}", pathSoFar, child.Name);
                if (tobeChecked.Contains(newPath))
                {
                    child.IsChecked = true;
                    child.IsExpanded = true;
                }
                // Only object nodes are descended into, so a listed path passing through a value
                // node never matches deeper nodes.
                if (child.Element.IsObjectType)
                {
                    this.CheckElements(newPath, child.Children, tobeChecked);
                }
            }
        }
    }
}
