/*
 * Builds collections of any BaseEntity-derived type on top of BaseEntityCollection. Constructors
 * are private, so callers go through the NewInstance factories, which return an empty collection
 * or one filled through the inherited InitializeCollection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security;
using GallaTor.CSharp;
using GallaTor.Data;
using GallaTor.Diagnostics;
using GallaTor.Extensions;
using GallaTor.FastSerializer;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Représente une collection d'objets métiers
    /// </summary>
    [Serializable()]
    public sealed class EntityCollection<TEntity> : BaseEntityCollection<TEntity> where TEntity : BaseEntity
    {
        #region Constructeurs (serialization)
        /// <summary>
        /// Must keep this (info, context) signature, because SerializableObject.CopyCore finds it
        /// by reflection with non-public binding.
        /// </summary>
        private EntityCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

#pragma warning disable CS0672
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing to the base class state.
            base.GetObjectData (info, context);
        }
#pragma warning restore CS0672
        #endregion

        #region Constructeur
        /// <summary>
        /// Pour eviter les instances non initialisees
        /// </summary>
        private EntityCollection()
        {
        }

        /// <summary>
        /// Returns an empty collection.
        /// </summary>
        public static EntityCollection<TEntity> NewInstance()
        {
            return new EntityCollection<TEntity>();
        }

        /// <summary>
        /// Unlike the data-entity collection, there is no DataTable overload; input is only a
        /// sequence of entities.
        /// </summary>
        public static EntityCollection<TEntity> NewInstance(IEnumerable<TEntity> queryResult)
        {
            var entities = new EntityCollection<TEntity>();
            entities.InitializeCollection(queryResult);
            return entities;
        }
        #endregion
    }
}
