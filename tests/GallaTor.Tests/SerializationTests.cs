/*
 * Covers the entity copy and serialization paths. Copie must preserve identity, flags, an open
 * edit transaction and a Tag of any supported type, including a record that writes its own data.
 * An address must survive GetObjectData followed by its non-public serialization constructor.
 * Fautif injects a fault into the owned-data overrides, chosen by its static Defaut field, and
 * each fault must raise a SerializationException with a specific message.
 */
using System.Runtime.Serialization;
using GallaTor.FastSerializer;
using GallaTor.Objets.Core;
using Xunit;

namespace GallaTor.Tests;

public class SerializationTests
{
    [Fact]
    public void CopieDUneEntiteDeDonnees_RendChaqueChamp()
    {
        // The entity is built from a data row with key 42. EndEdit and BeginEdit then leave an
        // edit transaction open, so the copy must carry TransactionActive.
        var client = new Client(Client.Ligne(42, "Dupont"), 0);
        client.Tag = 7L;
        client.Selected = false;
        client.EndEdit();
        client.BeginEdit();

        var copie = client.Copie();

        // The copy is a separate instance that keeps ObjectId, loaded state, selection, Tag and
        // the persisted, not-new flags.
        Assert.NotSame(client, copie);
        Assert.Equal(client.ObjectId, copie.ObjectId);
        Assert.Equal("Dupont", copie.Nom);
        Assert.Equal(42, copie.Cle);
        Assert.True(copie.EstPersistant);
        Assert.False(copie.IsDataLoading);
        Assert.True(copie.IsAllowedAffichage == client.IsAllowedAffichage);
        Assert.False(copie.Selected);
        Assert.Equal(7L, copie.Tag);
        Assert.True(copie.TransactionActive);
        Assert.False(copie.Nouveau);
    }

    [Fact]
    public void AdresseParGetObjectDataEtSonConstructeurDeSerialisation_RendChaqueChamp()
    {
        var adresse = new Adresse("Dest 1", "Dest 2", "Bât. A", "1 rue de la Paix", "BP 12", "75002", "PARIS", "FRANCE",
            "0102030405", null, "0102030406", "a@b.fr", "M. Martin");
        var info = new SerializationInfo(typeof(Adresse), new FormatterConverter());
        // The Clone context is passed to both sides. The constructor is non-public, so reflection
        // with NonPublic binding is needed to reach it.
        var contexte = new StreamingContext(StreamingContextStates.Clone);

        ((ISerializable)adresse).GetObjectData(info, contexte);
        var copie = (Adresse)Activator.CreateInstance(typeof(Adresse), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, [info, contexte], null)!;

        // Every public property is compared, so a field that is written but not read back, or the
        // reverse, fails here.
        foreach (var propriete in typeof(Adresse).GetProperties())
        {
            Assert.Equal(propriete.GetValue(adresse), propriete.GetValue(copie));
        }
        // A null field must come back null rather than as an empty string.
        Assert.Null(copie.Telephone2);
    }

    /// <summary>
    /// Each value has its own runtime type, so a boxed 1 as byte and -4 as int both test that the
    /// exact type is restored.
    /// </summary>
    public static TheoryData<object> Etiquettes => new()
    {
        "texte", true, (byte)1, (sbyte)-1, (short)-2, (ushort)3, -4, 5u, -6L, 7UL, 8.5m, 9.25,
        new DateTime(2026, 12, 13, 10, 20, 30, DateTimeKind.Utc), Guid.NewGuid(),
        new Etiquette { Code = "A", Numero = 3 },
    };

    [Theory]
    [MemberData(nameof(Etiquettes))]
    public void LeTagFaitLAllerRetourAvecSonType(object tag)
    {
        var client = new Client { Tag = tag };

        var copie = client.Copie();

        Assert.Equal(tag, copie.Tag);
        // This type check catches a value restored with equal content but a widened type, such as
        // short coming back as int.
        Assert.Equal(tag.GetType(), copie.Tag.GetType());
    }

    [Fact]
    public void TagNull_EtTagDUnTypeNonPrisEnCharge()
    {
        Assert.Null(new Client { Tag = null }.Copie().Tag);

        // An unsupported Tag type fails during the copy, and the message names the type so the
        // cause is visible.
        var ex = Assert.Throws<NotSupportedException>(() => new Client { Tag = new Uri("http://a/") }.Copie());
        Assert.Contains("System.Uri", ex.Message);
    }

    [Theory]
    [InlineData(Defaut.EcritureSansBase, "La sérialisation de l'objet GallaTor.Tests.SerializationTests+Fautif n'a pas atteint SerializableObject")]
    [InlineData(Defaut.LectureSansBase, "La désérialisation de l'objet GallaTor.Tests.SerializationTests+Fautif n'a pas atteint SerializableObject")]
    [InlineData(Defaut.OctetsNonLus, "Les données de sérialisation de l'objet GallaTor.Tests.SerializationTests+Fautif n'ont pas été entièrement lues")]
    public void SurchargeFautive_LeveSerializationException(Defaut defaut, string message)
    {
        Fautif.Defaut = defaut;

        var info = new SerializationInfo(typeof(Fautif), new FormatterConverter());
        var contexte = new StreamingContext(StreamingContextStates.All);

        // Writing runs first and reading second. EcritureSansBase fails while writing,
        // LectureSansBase fails in the constructor, and OctetsNonLus fails after reading because
        // of the extra byte.
        var ex = Assert.Throws<SerializationException>(() =>
        {
            new Fautif().GetObjectData(info, contexte);
            return new Fautif(info, contexte);
        });

        Assert.StartsWith(message, ex.Message);
    }

    /// <summary>
    /// Etiquette de l'application qui se sérialise elle-même.
    /// </summary>
    public sealed record Etiquette : IOwnedDataSerializable
    {
        public string Code { get; set; }
        public int Numero { get; set; }

        /// <summary>
        /// The order here must match DeserializeOwnedData: a string first, then Numero as a boxed
        /// object.
        /// </summary>
        public void SerializeOwnedData(SerializationWriter writer, object context)
        {
            writer.WriteOptimized(Code);
            writer.WriteObject(Numero);
        }

        public void DeserializeOwnedData(SerializationReader reader, object context)
        {
            Code = reader.ReadString();
            // ReadObject returns an object, so the boxed int is unboxed back to int.
            Numero = (int)reader.ReadObject();
        }
    }

    public enum Defaut { EcritureSansBase, LectureSansBase, OctetsNonLus }

    [Serializable]
    private sealed class Fautif : BaseEntity
    {
        /// <summary>
        /// The field is static so the instance created by the serialization constructor sees the
        /// same fault as the one that wrote the data.
        /// </summary>
        public static Defaut Defaut;

        public Fautif()
        {
        }

        public Fautif(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string TypeEntiteMetier => "Fautif";
        public override string IdentiteEntiteMetier => string.Empty;

        protected override void InternalSerializeOwnedData(SerializationWriter writer, object context)
        {
            // Skipping the base call leaves out the base entity's data, which the base class
            // reports as not having been reached.
            if (Defaut != Defaut.EcritureSansBase)
            {
                base.InternalSerializeOwnedData(writer, context);
            }
            if (Defaut == Defaut.OctetsNonLus)
            {
                // This extra bool is never read by the deserialize override, leaving bytes unread.
                writer.Write(true);
            }
        }

        protected override void InternalDeserializeOwnedData(SerializationReader reader, object context)
        {
            if (Defaut != Defaut.LectureSansBase)
            {
                base.InternalDeserializeOwnedData(reader, context);
            }
        }
    }
}
