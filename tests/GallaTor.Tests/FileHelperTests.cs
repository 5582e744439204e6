/*
 * Exercises the DirectoryInfo and FileInfo extensions inside a fresh temporary root that Dispose
 * deletes recursively. Ecrire writes a file under that root and creates its parent folders first.
 * The tests then check copying a tree, pruning empty folders, MD5 hashing, shortening paths and
 * climbing to parent directories.
 */
using GallaTor.Extensions;
using Xunit;

namespace GallaTor.Tests;

public sealed class FileHelperTests : IDisposable
{
    private readonly DirectoryInfo _racine = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

    public void Dispose() => _racine.Delete(true);

    private FileInfo Ecrire(string cheminRelatif, string contenu)
    {
        var fichier = new FileInfo(Path.Combine(_racine.FullName, cheminRelatif));
        // A full file path always has a parent, so Directory is not null; Create does nothing when
        // the folder already exists.
        fichier.Directory!.Create();
        File.WriteAllText(fichier.FullName, contenu);
        return fichier;
    }

    [Fact]
    public void CopyToRecursively_CopieToutLArbreEtCreeLaDestination()
    {
        Ecrire(Path.Combine("src", "a.txt"), "A");
        Ecrire(Path.Combine("src", "sous", "profond", "SANSEXTENSION"), "B");
        Directory.CreateDirectory(Path.Combine(_racine.FullName, "src", "vide"));
        var dest = new DirectoryInfo(Path.Combine(_racine.FullName, "copie", "niveau2"));
        // The destination already holds an a.txt with other content, so the copy has to overwrite
        // it.
        Ecrire(Path.Combine("copie", "niveau2", "a.txt"), "ancien");

        new DirectoryInfo(Path.Combine(_racine.FullName, "src")).CopyToRecursively(dest);

        Assert.Equal("A", File.ReadAllText(Path.Combine(dest.FullName, "a.txt")));   // écrasé
        Assert.Equal("B", File.ReadAllText(Path.Combine(dest.FullName, "sous", "profond", "SANSEXTENSION")));
        Assert.True(Directory.Exists(Path.Combine(dest.FullName, "vide")));
    }

    [Fact]
    public void RemoveEmptyDirectories_SupprimeLesDossiersVidesEtGardeCeuxQuiOntDesFichiers()
    {
        // The layout to prune is arbre/plein with one file and an empty child vide, an empty chain
        // a/b/c, and a separate tree seul/x/y with no files at all.
        Ecrire(Path.Combine("arbre", "plein", "f.txt"), "x");
        Directory.CreateDirectory(Path.Combine(_racine.FullName, "arbre", "plein", "vide"));
        Directory.CreateDirectory(Path.Combine(_racine.FullName, "arbre", "a", "b", "c"));
        var vide = Directory.CreateDirectory(Path.Combine(_racine.FullName, "seul", "x", "y"));

        new DirectoryInfo(Path.Combine(_racine.FullName, "arbre")).RemoveEmptyDirectories();
        new DirectoryInfo(Path.Combine(_racine.FullName, "seul")).RemoveEmptyDirectories();

        Assert.True(File.Exists(Path.Combine(_racine.FullName, "arbre", "plein", "f.txt")));
        Assert.False(Directory.Exists(Path.Combine(_racine.FullName, "arbre", "plein", "vide")));
        Assert.False(Directory.Exists(Path.Combine(_racine.FullName, "arbre", "a")));   // chaîne vide repliée d'un coup
        Assert.False(Directory.Exists(Path.Combine(_racine.FullName, "seul")));          // la racine vide part aussi
        // vide is seul/x/y, so Parent.Parent is seul, which the earlier call already removed; the
        // call must not throw.
        vide.Parent!.Parent!.RemoveEmptyDirectories();   // déjà absent : sans erreur
    }

    [Fact]
    public void ToMD5Hash_EmpreinteEnMajuscules()
    {
        // File.WriteAllText writes UTF-8 without a byte order mark, so the hash covers exactly the
        // three bytes of "abc".
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Ecrire("abc.txt", "abc").ToMD5Hash());
        Assert.Throws<FileNotFoundException>(() => new FileInfo(Path.Combine(_racine.FullName, "absent.txt")).ToMD5Hash());
    }

    [Fact]
    public void ToEllipsedStringEtGetParentDirectory_RemontentDuNombreDeNiveauxDemande()
    {
        var fichier = new FileInfo(Path.Combine(_racine.FullName, "a", "b", "c.txt"));
        char s = Path.DirectorySeparatorChar;

        // The argument counts the parent folders kept: 0 keeps only c.txt, 1 keeps b as well.
        // GetParentDirectory(0) is b itself, and 2 climbs past a to the root.
        Assert.Equal($"...{s}c.txt", fichier.ToEllipsedString(0));
        Assert.Equal($"...{s}b{s}c.txt", fichier.ToEllipsedString(1));
        Assert.Equal(Path.Combine(_racine.FullName, "a", "b"), fichier.GetParentDirectory(0).FullName);
        Assert.Equal(_racine.FullName, fichier.GetParentDirectory(2).FullName);
    }

    [Fact]
    public void ToEllipsedString_TropPeuDeNiveaux_RendLeCheminComplet()
    {
        // The path has far fewer than 50 separators above the file.
        var fichier = new FileInfo(Path.Combine(_racine.FullName, "c.txt"));

        // « When there are too few separators, the full path is returned unshortened. »
        Assert.Equal(fichier.FullName, fichier.ToEllipsedString(50));
    }
}
