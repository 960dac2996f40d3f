/*
 * Identifies a remote entity by an optional entity-set name plus a type name. The factories turn a
 * null or empty set name into the type-only form, so both spellings compare equal. FromStorage
 * parses the "set:type" string that GetRemoteIdAsString writes, and equality and hashing compare
 * both parts.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public readonly partial struct RemoteId : IEquatable<RemoteId>
    {
        public Option<string> EntitySetName { get; }

        private RemoteId(Option<string> entitySetName, string entityTypeName)
        {
            EntitySetName = entitySetName;
            EntityTypeName = entityTypeName;
        }

        public string EntityTypeName { get; }

        public static RemoteId Create(string entitySetName, string entityTypeName){
            // An empty set name becomes None, so Create("", "Order") equals
            // CreateWithTypeNameOnly("Order").
            return string.IsNullOrEmpty(entitySetName) ? CreateWithTypeNameOnly(entityTypeName) : new RemoteId(entitySetName, entityTypeName);
        }

        public static RemoteId Create(Option<string> entitySetName, string entityTypeName)
        {
            // Some("") is filtered out here and treated exactly like None.
            return entitySetName.Where(name => !string.IsNullOrEmpty(name)).Fold(name => new RemoteId(name, entityTypeName),
                () => CreateWithTypeNameOnly(entityTypeName));
        }

        public static Option<RemoteId> CreateOptional(Option<string> entitySetName, string entityTypeName)
        {
            // A null or empty type name yields None whatever the set name is. Otherwise the set
            // name is normalised by Create.
            return string.IsNullOrEmpty(entityTypeName) ? (Option<RemoteId>)Option.None : Option.Some(Create(entitySetName, entityTypeName));
        }

        // We want CreateOptional to be Nothing if there is no entityTypeName.
        // Usually an option is suited for this, but since this model does not always use a zenranix Option, we offer the best of both worlds here.
        public static RemoteId? CreateNullable(Option<string> entitySetName, string entityTypeName)
        {
            return string.IsNullOrEmpty(entityTypeName) ? null : Create(entitySetName, entityTypeName);
        }

        private static (string, string) SplitTwo(string text, char split)
        {
            // Splits at the last colon, so "a:b:Order" gives set "a:b" and type "Order". With no
            // colon the set part is "", which Create turns into a type-only id.
            int split1 = text.LastIndexOf(split);
            if (split1 == -1)
            {
                return ("", text);
            }
            return (text.Substring(0, split1), text.Substring(split1 + 1));
        }

        public static RemoteId FromStorage(string remoteId){
            var (setName, typeName) = SplitTwo(remoteId ,':');
            return Create(setName, typeName);
        }

        public static RemoteId CreateWithTypeNameOnly(string entityTypeName)
        {
            return new RemoteId(Option.None, entityTypeName);
        }

        public static bool operator ==(RemoteId left, RemoteId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(RemoteId left, RemoteId right)
        {
            return !left.Equals(right);
        }

        public bool Equals(RemoteId other)
        {
            return EntitySetName.Equals(other.EntitySetName) && EntityTypeName == other.EntityTypeName;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // The type check rejects anything that is not a boxed RemoteId before the unboxing
            // cast runs.
            return obj.GetType() == GetType() && Equals((RemoteId) obj);
        }

        public override int GetHashCode()
        {
            // A null type name hashes as 0, which keeps the hash consistent with the == comparison
            // in Equals.
            return (EntitySetName.GetHashCode() * 397) ^
                   (EntityTypeName != null ? EntityTypeName.GetHashCode() : 0);
        }

        /// <summary>
        /// Without a set, a null type name gives "". With a set, a null type name concatenates as
        /// empty, for example "Sales:".
        /// </summary>
        public string GetRemoteIdAsString() => EntitySetName.HasValue ? EntitySetName.Value + ":" + EntityTypeName : EntityTypeName ?? "";
    }
}
