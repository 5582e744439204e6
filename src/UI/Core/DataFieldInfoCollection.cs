using System.Collections.ObjectModel;

namespace GallaTor.UI.Core {

   /// <summary>
   /// DataFieldInfoCollection encapsule la collection <see cref="DataFieldInfo"/>.
   /// </summary>
   public sealed class DataFieldInfoCollection : Collection<DataFieldInfo> {

      /// <summary>
      /// Ajoute une nouvelle entrée à la collection.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l''objet.</param>
      /// <param name="bReadOnly">Indique si le champ est modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du chamo.</param>
      /// <param name="eFieldVisualType">Indique le type de visualisation du champ.</param>
      public void Add(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, FieldVisualType eFieldVisualType) {
         // A ComboBox field needs a data source, which this overload cannot carry, so the
         // combination is refused with an ArgumentException instead of building a combo column
         // with no source.
         if (eFieldVisualType == FieldVisualType.ComboBox) {
            throw new System.ArgumentException(CB_UI_Core.DataFieldInfoCollection_Add_ArgumentException);
         }
         // The entry is appended through Collection.Add, so duplicate titles or member names are
         // kept as separate columns in insertion order.
         Add(new DataFieldInfo(sTitre, iWidth, sDataMember, bReadOnly, bFrozen, eSortMode, eFieldVisualType));
      }

      /// <summary>
      /// Ajoute une nouvelle entrée à la collection.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l''objet.</param>
      /// <param name="bReadOnly">Indique si le champ est modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du chamo.</param>
      /// <param name="comboDataSource">source de données associé à un contrôle ComboBox.  Null si le champ n'est pas une ComboBox.</param>
      public void Add(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, object comboDataSource) {
         // Any object, including null, routes to the constructor with a data source, which makes
         // a ComboBox field unless the source is null.
         Add(new DataFieldInfo(sTitre, iWidth, sDataMember, bReadOnly, bFrozen, eSortMode, comboDataSource));
      }

      /// <summary>
      /// Ajoute une nouvelle entrée à la collection.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l''objet.</param>
      /// <param name="bReadOnly">Indique si le champ est modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du chamo.</param>
      /// <param name="eColorStyle">Jeux de couleur à appliquer pour ce champ.</param>
      /// <param name="eFieldVisualType">Indique le type de visualisation du champ.</param>
      public void Add(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, FieldColorStyle eColorStyle, FieldVisualType eFieldVisualType) {
         // Same rule as the overload without a colour style: ComboBox fields must go through an
         // overload that takes a data source.
         if (eFieldVisualType == FieldVisualType.ComboBox) {
            throw new System.ArgumentException(CB_UI_Core.DataFieldInfoCollection_Add_ArgumentException);
         }
         // The colour style is passed through unchanged; the shorter overloads use
         // FieldColorStyle.None instead.
         Add(new DataFieldInfo(sTitre, iWidth, sDataMember, bReadOnly, bFrozen, eSortMode, eColorStyle, eFieldVisualType));
      }

      /// <summary>
      /// Ajoute une nouvelle entrée à la collection.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l''objet.</param>
      /// <param name="bReadOnly">Indique si le champ est modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du chamo.</param>
      /// <param name="eColorStyle">Jeux de couleur à appliquer pour ce champ.</param>
      /// <param name="comboDataSource">source de données associé à un contrôle ComboBox.  Null si le champ n'est pas une ComboBox.</param>
      public void Add(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, FieldColorStyle eColorStyle, object comboDataSource) {
         // The colour style is kept alongside the data source, and the visual type is set by the
         // constructor (ComboBox unless the source is null).
         Add(new DataFieldInfo(sTitre, iWidth, sDataMember, bReadOnly, bFrozen, eSortMode, eColorStyle, comboDataSource));
      }
   }
}
