/*
 * Builds collections of DataEntity-derived items on top of BaseDataEntityCollection. Every
 * constructor is private, so instances come only from the NewInstance factories. Each factory
 * creates an empty collection and, in the overloads that take input, fills it through the
 * inherited InitializeCollection, from either a sequence of entities or a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
    /// Représente un collection d'entité de données
    /// </summary>
    [Serializable()]
    public sealed class DataEntityCollection<TEntity> : BaseDataEntityCollection<TEntity> where TEntity : DataEntity
    {
        #region Constructeurs (serialization)
        /// <summary>
        /// Private but still reachable: SerializableObject.CopyCore creates copies by calling the
        /// (info, context) constructor through reflection with non-public binding, so this
        /// signature must stay.
        /// </summary>
        private DataEntityCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

#pragma warning disable CS0672
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData (info, context);
        }
#pragma warning restore CS0672
        #endregion

        #region Constructeur
        /// <summary>
        /// Constructeur de classe
        /// </summary>
        private DataEntityCollection()
        {
        }

        /// <summary>
        /// Returns an empty collection.
        /// </summary>
        public static DataEntityCollection<TEntity> NewInstance()
        {
            return new DataEntityCollection<TEntity>();
        }

        /// <summary>
        /// How null or empty input is handled is decided by the inherited InitializeCollection.
        /// </summary>
        public static DataEntityCollection<TEntity> NewInstance(IEnumerable<TEntity> queryResult)
        {
            var entities = new DataEntityCollection<TEntity>();
            entities.InitializeCollection(queryResult);
            return entities;
        }

        /// <summary>
        /// The DataTable overload leaves the job of turning rows into TEntity items to the
        /// inherited InitializeCollection.
        /// </summary>
        public static DataEntityCollection<TEntity> NewInstance(DataTable dTable)
        {
            var entities = new DataEntityCollection<TEntity>();
            entities.InitializeCollection(dTable);
            return entities;
        }
        #endregion
    }
}
