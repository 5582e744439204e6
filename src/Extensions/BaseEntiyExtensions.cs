using GallaTor.Objets.Core;

using System;

namespace GallaTor.Extensions
{
    public static class BaseEntiyExtensions
    {
        /// <summary>
        /// Remplace l'identifiant de l'objet et renvoie l'objet
        /// </summary>
        /// <param name="value">nouvel identifiant</param>
        public static BaseEntity ReplaceObjectId(this BaseEntity entity, Guid value)
        {
            // A null entity gives null back instead of throwing, so calls can be chained on a
            // possibly-null entity.
            if (entity == null)
                return null;

            // This resolves to the instance method on BaseEntity, not to this extension, because
            // instance members win over extension methods.
            entity.ReplaceObjectId(value);

            return entity;
        }
    }
}
