using System;

namespace GallaTor.Data
{
    /// <summary>
    /// Identifiant d'un enregistrement de version de base de données (clé de <see cref="DBVersionDictionary"/>).
    /// </summary>
    [Serializable]
    public readonly struct DBId : IEquatable<DBId>
    {
        public DBId(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public bool Equals(DBId other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is DBId other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
