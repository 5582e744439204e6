/*
 * Maps each DBId to its DBVersion through a named type that adds no members.
 */
using System.Collections.Generic;

namespace GallaTor.Data
{
    public sealed class DBVersionDictionary : Dictionary<DBId, DBVersion>
    {
    }
}
