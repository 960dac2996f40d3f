/*
 * Defines the named importer document, which is a mapping source. Its four settings live in
 * UndoAware wrappers that are bound to this document in the constructor. Mapping sources are
 * delegated to the optional Contents object, and assigning Contents makes this template that
 * object's container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
	[ModelClass("ExcelDataImporter", "Template", SdkName = "ExcelDataImporter$Template")]
	[UINameAttribute("Data importer document")]
	public sealed class Template : MappingSourceDocument
	{
		public const string DEFAULT_TEMPLATE_NAME = "";
		public const string DEFAULT_FILE_NAME = "";
		public const bool DEFAULT_USE_AS_MAPPING_SOURCE = false;

		/// <summary>
		/// Each wrapper is created in the public constructor, so every constructor path must reach
		/// it before a property is read.
		/// </summary>
		private readonly UndoAware<string> _templateName;
		private readonly UndoAware<TemplateContents> _contents;
		private readonly UndoAware<string> _fileName;
		private readonly UndoAware<bool> _useAsMappingSource;

		[Browsable(false)]
		public TemplateIdentifier Identifier => new TemplateIdentifier(this.GetModule().Identifier, Name);

		/// <summary>
		/// When Contents is null, or its MappingSources is null, this yields an empty sequence
		/// instead of null.
		/// </summary>
		public override IEnumerable<IMappingSource> MappingSources => Contents?.MappingSources ?? Array.Empty<IMappingSource>();

		public Template(IFolder container, string name)
			: base(container, name)
		{
			// The wrappers start from the default constants, and contents starts null.
			_templateName = new UndoAware<string>(this, DEFAULT_TEMPLATE_NAME, false);
			_contents = new UndoAware<TemplateContents>(this, null, false);
			_fileName = new UndoAware<string>(this, DEFAULT_FILE_NAME, false);
			_useAsMappingSource = new UndoAware<bool>(this, DEFAULT_USE_AS_MAPPING_SOURCE, false);
		}

		/// <summary>
		/// This chains to the public constructor with the default name, so the wrappers are still
		/// created.
		/// </summary>
		[UsedImplicitly]
		private Template(IFolder container)
			: this(container, DEFAULT_TEMPLATE_NAME)
		{
		}

		[ModelProperty("TemplateName", RetentionType.Unknown, SdkName = "templateName")]
		public string TemplateName
		{
			get
			{
				return _templateName.Value;
			}

			set
			{
				_templateName.Value = value;
			}
		}

		[ModelProperty("Contents", RetentionType.Unknown, SdkName = "contents", IsPublic = true, Optional = true)]
		public TemplateContents Contents
		{
			get
			{
				return _contents.Value;
			}

			set
			{
				_contents.Value = value;
				// A null value is stored as-is. A non-null value is re-parented here after the
				// wrapper update.
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelProperty("FileName", RetentionType.Unknown, SdkName = "fileName")]
		public string FileName
		{
			get
			{
				return _fileName.Value;
			}

			set
			{
				_fileName.Value = value;
			}
		}

		[ModelProperty("UseAsMappingSource", RetentionType.Unknown, SdkName = "useAsMappingSource")]
		public bool UseAsMappingSource
		{
			get
			{
				return _useAsMappingSource.Value;
			}

			set
			{
				_useAsMappingSource.Value = value;
			}
		}
	}
}
