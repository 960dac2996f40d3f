/*
 * Root of an app's model: its name and directory, its modules, and several ways to list documents.
 * Documents can be listed across all modules, keyed by module, or within one given module.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

using System;
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

public interface IProject : IAbstractUnit, IStructure
{
    string Name { get; }
    string DirectoryPath { get; }
    IReadOnlyList<IModule> GetModules();

    /// <summary>
    /// The domain model that holds the entity.
    /// </summary>
    IDomainModel GetDomainModelOfEntity(IEntity entity);
    /// <summary>
    /// Modules are added here; GetModules offers only a read-only view.
    /// </summary>
    void AddModule(IModule module);
    IReadOnlyList<IProjectDocument> GetProjectDocuments();
    /// <summary>
    /// Pairs each document with a Type, keyed by the module that holds it.
    /// </summary>
    Dictionary<IModule, IReadOnlyList<(IDocument Document, Type Type)>> GetDocuments();
    /// <summary>
    /// The generic overload narrows the result to TDocument; the overload taking a Type does the
    /// same for a type known only at run time.
    /// </summary>
    Dictionary<IModule, IReadOnlyList<TDocument>> GetDocuments<TDocument>() where TDocument : IDocument;
    Dictionary<IModule, IReadOnlyList<IDocument>> GetDocuments(Type documentType);
    IReadOnlyList<(IDocument Document, Type Type)> GetModuleDocuments(IModule module);
    IReadOnlyList<TDocument> GetModuleDocuments<TDocument>(IModule module) where TDocument : IDocument;
    IReadOnlyList<IDocument> GetModuleDocuments(IModule module, Type documentType);
}
