using System.Text;
using GallaTor.Common;

namespace GallaTor.Tests;

/// <summary>
/// Lecture de ce qu'un test ajoute au log du programme (MessageLogger).
/// </summary>
internal sealed class LogDuProgramme
{
    private readonly long _debut;

    public LogDuProgramme()
    {
        string fichier = MessageLogger.LogFileName;
        _debut = fichier.Length > 0 && File.Exists(fichier) ? new FileInfo(fichier).Length : 0;
    }

    /// <summary>Texte écrit depuis la création de cet objet.</summary>
    public string Ajout
    {
        get
        {
            byte[] contenu = File.ReadAllBytes(MessageLogger.LogFileName);
            return Encoding.Latin1.GetString(contenu, (int)_debut, contenu.Length - (int)_debut);
        }
    }
}
