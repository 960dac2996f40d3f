/*
 * Models a Java action list type whose element is an entity type, either a concrete entity or a
 * type parameter. The element is stored undo-aware and is given this list as its Container
 * whenever it is set. Data type, Java type and type-parameter lookups all delegate to the element.
 */
using System;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.JavaActions
{
	[UINameAttribute("List")]
	[ModelClassAttribute("JavaActions", "ListType")]
	public sealed class ListType: MxType
	{
		public override DataType ToDataType()
		{
			return ToDataType(_ => null);
		}

		/// <summary>
		/// The element's data type is resolved through the callback, which lets a type parameter
		/// map to an entity. The parameterless overload passes a callback that returns null for
		/// every type parameter. Any element result that is not an object makes the whole list
		/// Unknown.
		/// </summary>
		public override DataType ToDataType(Func<TypeParameter, EntityIdentifier> getEntityForTypeParameter)
		{
			var parameterDataType = Parameter.ToDataType(getEntityForTypeParameter);
			if (!parameterDataType.IsObject)
				return DataType.Unknown;
			return DataType.List(parameterDataType.EntityId);
		}

		public override string ToString()
		{
			if (Parameter is ConcreteEntityType)
				return string.Format("List of {0}", Parameter);
			ParameterizedEntityType parameter = (ParameterizedEntityType)Parameter;
			return string.Format("List of {0}", Description.TypeAndName(parameter.TypeParameter, true, true));
		}

		/// <summary>
		/// Only a concrete element with proxies enabled yields a typed list. A type-parameter
		/// element, or any element without proxies, becomes a list of IZenranixObject.
		/// </summary>
		public override string ToJavaType(bool useProxyType)
		{
			var concreteParameter = Parameter as ConcreteEntityType;
			if (concreteParameter != null && useProxyType)
				return JavaTypeNameUtil.ListOf(CodeGenerationUtil.JavaQualifiedName(concreteParameter.EntityId.Resolve(this)));
			return JavaTypeNameUtil.ListOf("IZenranixObject");
		}

		public override TypeParameter GetTypeParameter()
		{
			return Parameter.GetTypeParameter();
		}

		/// <summary>
		/// For a generic list the element entity is not fixed, so only the list shape is checked.
		/// An empty type or any list passes; anything else fails with a message.
		/// </summary>
		public override Result CheckType(DataType actualType)
		{
			if (GetTypeParameter() == null)
				return base.CheckType(actualType);
			if (!actualType.IsEmpty && !actualType.IsList)
				return Result.Failure(string.Format("The microflow expression is of type {0} but should be a list.", actualType));
			return Result.Success();
		}

		public ListType(IDocumentObject container, [NotNull] EntityType parameter): base(container)
		{
			if (parameter == null)
				throw new ArgumentNullException("parameter");
			_parameter = new UndoAware<EntityType>(this, parameter);

			UndoManager.JustDo(this,
				() =>
				{
					return Parameter.Container = this;
				}
			);
		}
		
		[UsedImplicitlyAttribute]
		private ListType(IDocumentObject container): this(container, new ConcreteEntityType(null, EntityIdentifier.FromString("Dummy.Entity")))
		{
		}

		private readonly UndoAware<EntityType> _parameter;

		[ModelProperty("Parameter", RetentionType.Display)]
		public EntityType Parameter
		{
			get 
			{
				return _parameter.Value;
			}
			set 
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_parameter.Value = value;
				// Setting the Container after storing the value keeps the new element parented to
				// this list, as the constructor does for the first one.
				value.Container = this;
			}
		}
	}
}
