namespace GallaTor.UI.Core  {
   /// <summary>
   ///  DataFieldInfo encapsule les informations associées à un champ (propriété) d'un objet.
   /// </summary>
   public sealed class DataFieldInfo {

      /// <summary>
      /// Constructeur public de la classe <see cref="DataFieldInfo"/>.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l'objet.</param>
      /// <param name="bReadOnly">Indique si la cellule de ce champ sera modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du champ.</param>
      /// <param name="eFieldVisualType">Indique le type de visualisation du champ.</param>
      public DataFieldInfo(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, FieldVisualType eFieldVisualType)
      : this(sTitre, iWidth, sDataMember, bReadOnly, bFrozen, eSortMode, FieldColorStyle.None, eFieldVisualType) {
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="DataFieldInfo"/>.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l'objet.</param>
      /// <param name="bReadOnly">Indique si la cellule de ce champ sera modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du champ.</param>
      /// <param name="comboDataSource">Source de données (si le champ est requis pour une valeur dans une ComboBox.  Null si le champ n'est pas une ComboBox.</param>
      public DataFieldInfo(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, object comboDataSource) : this(sTitre, iWidth, sDataMember, bReadOnly, bFrozen, eSortMode, FieldColorStyle.None, comboDataSource) {
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="DataFieldInfo"/>.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l'objet.</param>
      /// <param name="bReadOnly">Indique si la cellule de ce champ sera modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du champ.</param>
      public DataFieldInfo(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, FieldColorStyle eColorStyle, FieldVisualType eFieldVisualType) {
         // Every value is stored as given; nothing here checks the width, the titles or the member
         // name, so a negative width or a null member name reaches the grid unchanged.
         Titre = sTitre;
         Width = iWidth;
         DataMember = sDataMember;
         ReadOnly = bReadOnly;
         Frozen = bFrozen;
         SortMode = eSortMode;
         ColorStyle = eColorStyle;
         // This constructor accepts FieldVisualType.ComboBox without a data source, leaving
         // ComboDataSource null; the collection's Add overloads reject that combination before
         // reaching here.
         FieldVisualType = eFieldVisualType;
      }

      /// <summary>
      /// Constructeur public de la classe <see cref="DataFieldInfo"/>.
      /// </summary>
      /// <param name="sTitre">Nom du champ affiché.</param>
      /// <param name="iWidth">Largeur du champ.</param>
      /// <param name="sDataMember">Nom du champ associé dans l'objet.</param>
      /// <param name="bReadOnly">Indique si la cellule de ce champ sera modifiable.</param>
      /// <param name="bFrozen">Indique si le champ sera figé (toujours visible) au niveau du DataGridView.</param>
      /// <param name="eSortMode">Mode de classement des valeurs du champ.</param>
      /// <param name="comboDataSource">Source de données (si le champ est requis pour une valeur dans une ComboBox.  Null si le champ n'est pas une ComboBox.</param>
      public DataFieldInfo(string sTitre, int iWidth, string sDataMember, bool bReadOnly, bool bFrozen, FieldSortMode eSortMode, FieldColorStyle eColorStyle, object comboDataSource) {
         // Passing an object argument selects this overload; a null comboDataSource gives a
         // plain field, as the parameter documentation says.
         Titre = sTitre;
         Width = iWidth;
         DataMember = sDataMember;
         ReadOnly = bReadOnly;
         Frozen = bFrozen;
         SortMode = eSortMode;
         ColorStyle = eColorStyle;
         // The visual type is set here rather than taken from a parameter, which ties ComboBox
         // fields to this constructor and to ComboDataSource.
         FieldVisualType = comboDataSource == null ? FieldVisualType.NonDefini : FieldVisualType.ComboBox;
         ComboDataSource = comboDataSource;
      }

      /// <summary>
      /// Nom du champ affiché.
      /// </summary>
      public string Titre {get; private set;}

      /// <summary>
      /// Nom du champ associé dans l'objet.
      /// </summary>
      public string DataMember {get; private set;}

      /// <summary>
      /// Indique si la cellule de ce champ sera modifiable.
      /// </summary>
      public bool ReadOnly { get; private set; }

      /// <summary>
      /// Indique si le champ sera figé (toujours visible) au niveau du DataGridView.
      /// </summary>
      public bool Frozen { get; private set; }

      /// <summary>
      /// Largeur du champ.
      /// </summary>
      public int Width {get; private set;}

      /// <summary>
      /// Mode de classement des valeurs du champ.
      /// </summary>
      public FieldSortMode SortMode { get; private set; }

      /// <summary>
      /// Jeu de couleurs à appliquer à ce champ (variatiosn sur la couleur d'arrière-plan des cellules du champ et formatage des valeurs numériques positives et négatives).
      /// </summary>
      public FieldColorStyle ColorStyle { get; private set; }

      /// <summary>
      /// Indique le type de visualisation du champ.
      /// </summary>
      public FieldVisualType FieldVisualType { get; private set; }

      /// <summary>
      /// Source de données (si le champ est requis pour une valeur dans une ComboBox.  Null si le champ n'est pas une ComboBox.
      /// </summary>
      public object ComboDataSource { get; private set; }
   }
}
