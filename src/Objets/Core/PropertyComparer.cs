/*
 * Orders two objects by a property named by a PropertyDescriptor, for sorting in a given
 * direction. Compare looks for a SortTypeAttribute on the descriptor. That attribute can choose a
 * type to unbox the values to and a different property to read. GetPropertyValue reads values by
 * reflection on each object's runtime type and can replace null or empty-string values with a
 * default. CompareAscending uses CompareTo when the first value is IComparable and otherwise falls
 * back to ordinal comparison of ToString text. Descending order negates that result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using GallaTor.CSharp;
using GallaTor.Diagnostics;

namespace GallaTor.Objets.Core
{
    /// <summary>
    /// Classe de comparaison entre collections triées selon une PropertyDescriptor donnée
    /// </summary>
    internal class PropertyComparer<T> : Comparer<T>
    {
        #region Membres d'état
        /// <summary>
        /// Objet Propriété utilisée pour la comparaison
        /// </summary>
        private readonly PropertyDescriptor _propriete;

        /// <summary>
        /// Direction de tri (Ascendante/descendante)
        /// </summary>
        private readonly ListSortDirection _direction;
        #endregion

        #region Constructeur
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="propriete">Propriété utilisée pour la comparaison</param>
        /// <param name="direction">Direction de tri</param>
        public PropertyComparer(PropertyDescriptor propriete, ListSortDirection direction)
        {
            // Neither argument is checked; a null descriptor surfaces only on the first Compare,
            // when _propriete.Name is read.
            _propriete = propriete;
            _direction = direction;
        }
        #endregion

        #region Overridables
        /// <summary>
        /// The attribute lookup runs on every call, so each comparison during a sort repeats the
        /// scan of the descriptor's attributes.
        /// </summary>
        public override int Compare(T x, T y)
        {
            object? xValue, yValue;
            // Starts as AttributeUnknown, so with no SortTypeAttribute the raw values, nulls
            // included, are compared.
            SortType sortType = SortType.AttributeUnknown;
            string fullPropertyPath = _propriete.Name;
            // Only the first SortTypeAttribute counts; the loop stops at it whether or not it
            // names an override property.
            foreach (Attribute att in _propriete.Attributes)
            {
                if (att is SortTypeAttribute sortTypeAttribute)
                {
                    sortType = sortTypeAttribute.SortType;
                    
                    // An empty or null OverridePropertyName keeps the descriptor's own Name as the
                    // property to read.
                    if (string.IsNullOrEmpty(sortTypeAttribute.OverridePropertyName))
                        break;

                    // The values are then read from the named property instead. For example, a
                    // descriptor for property A with OverridePropertyName "B" sorts by B.
                    fullPropertyPath = sortTypeAttribute.OverridePropertyName;
                    break;
                }
            }

            // Without an attribute, GetPropertyValue is given no default, so null stays null and
            // empty strings stay empty.
            if (sortType == SortType.AttributeUnknown)
            {
                xValue = GetPropertyValue(fullPropertyPath, x);
                yValue = GetPropertyValue(fullPropertyPath, y);
            }
            else
            {
                try
                {
                    // Each case substitutes a default for null or empty text, then unboxes. An
                    // unbox must match the boxed type exactly. For Int64, a null property yields a
                    // boxed int 0, the (long) unbox throws InvalidCastException, and the catch
                    // below rereads the raw values.
                    switch (sortType)
                    {
                        // Character sort compares ToString() text; a null property value counts as
                        // empty text.
                        case SortType.Character: xValue = GetPropertyValue(fullPropertyPath, x, string.Empty).ToString(); yValue = GetPropertyValue(fullPropertyPath, y, string.Empty).ToString(); break;
                        // With the DateTime.MinValue default, a null date sorts before every real
                        // date in ascending order.
                        case SortType.DateTime: xValue = (DateTime)GetPropertyValue(fullPropertyPath, x, DateTime.MinValue); yValue = (DateTime)GetPropertyValue(fullPropertyPath, y, DateTime.MinValue); break;
                        // A property whose runtime type differs from the declared SortType, such
                        // as an int under SortType.Boolean, also ends in InvalidCastException.
                        case SortType.Boolean: xValue = (bool)GetPropertyValue(fullPropertyPath, x, false); yValue = (bool)GetPropertyValue(fullPropertyPath, y, false); break;
                        case SortType.Char: xValue = (char)GetPropertyValue(fullPropertyPath, x, '\0'); yValue = (char)GetPropertyValue(fullPropertyPath, y, '\0'); break;
                        case SortType.SByte: xValue = (sbyte)GetPropertyValue(fullPropertyPath, x, 0); yValue = (sbyte)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Byte: xValue = (byte)GetPropertyValue(fullPropertyPath, x, 0); yValue = (byte)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Int16: xValue = (short)GetPropertyValue(fullPropertyPath, x, 0); yValue = (short)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Int32: xValue = (int)GetPropertyValue(fullPropertyPath, x, 0); yValue = (int)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Int64: xValue = (long)GetPropertyValue(fullPropertyPath, x, 0); yValue = (long)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.UInt16: xValue = (ushort)GetPropertyValue(fullPropertyPath, x, 0); yValue = (ushort)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.UInt32: xValue = (uint)GetPropertyValue(fullPropertyPath, x, 0); yValue = (uint)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.UInt64: xValue = (ulong)GetPropertyValue(fullPropertyPath, x, 0); yValue = (ulong)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Single: xValue = (float)GetPropertyValue(fullPropertyPath, x, 0); yValue = (float)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Double: xValue = (double)GetPropertyValue(fullPropertyPath, x, 0); yValue = (double)GetPropertyValue(fullPropertyPath, y, 0); break;
                        case SortType.Decimal: xValue = (decimal)GetPropertyValue(fullPropertyPath, x, 0); yValue = (decimal)GetPropertyValue(fullPropertyPath, y, 0); break;
                        // ReSharper disable once RedundantCaseLabel
                        case SortType.AttributeUnknown: xValue = GetPropertyValue(fullPropertyPath, x); yValue = GetPropertyValue(fullPropertyPath, y); break;
                        // Any SortType value not listed above compares raw values, like the
                        // no-attribute path.
                        default: xValue = GetPropertyValue(fullPropertyPath, x); yValue = GetPropertyValue(fullPropertyPath, y); break;
                    }
                }
                catch (InvalidCastException)
                {
                    // Fallback for a failed unbox: both values are reread raw, so both sides are
                    // again compared without defaults.
                    xValue = GetPropertyValue(fullPropertyPath, x);
                    yValue = GetPropertyValue(fullPropertyPath, y);
                }
                catch (OverflowException)
                {
                    // Same fallback as for a failed cast.
                    xValue = GetPropertyValue(fullPropertyPath, x);
                    yValue = GetPropertyValue(fullPropertyPath, y);
                }
            }

            // The direction is fixed at construction and applies to every comparison.
            if (_direction == ListSortDirection.Descending)
            {
                return CompareDescending(xValue, yValue);
            }

            return CompareAscending(xValue, yValue);
        }

        /// <summary>
        /// Case chain. If x is IComparable, its CompareTo decides; for example, boxed ints 3 and 5
        /// give a negative result. Built-in CompareTo throws ArgumentException if y is a different
        /// type, such as int against long. Otherwise, equal values give 0, and a null side compares
        /// as empty text. So with a non-comparable x, null sorts before any value whose text is not
        /// empty.
        /// </summary>
        private static int CompareAscending(object xValue, object yValue)
        {
            int result = 0;

            if (xValue is IComparable comparableX)
            {
                result = comparableX.CompareTo(yValue);
            }
            else if (object.Equals(xValue, yValue))
            {
                result = 0;
            }
            else if ((xValue == null) && (yValue == null))
            {
                result = String.Compare("", "", StringComparison.Ordinal);
            }
            else if ((xValue == null) && (yValue != null))
            {
                // The ordinal comparison of "" against y's text is negative unless that text is
                // empty.
                result = String.Compare("", yValue.ToString(), StringComparison.Ordinal);
            }
            else if ((xValue != null) && (yValue == null))
            {
                result = String.Compare(xValue.ToString(), "", StringComparison.Ordinal);
            }
            else if ((xValue != null) && (yValue != null))
            {
                // Non-comparable values of the same kind end up ordered by their ToString text,
                // character by character.
                result = String.Compare(xValue.ToString(), yValue.ToString(), StringComparison.Ordinal);
            }

            return result;
        }

        private static int CompareDescending(object xValue, object yValue)
        {
            // Reversal is done by negating the ascending result, so both directions share the same
            // null and text rules.
            return CompareAscending(xValue, yValue) * -1;
        }

        /// <summary>
        /// Obtient la valeur d'une propriété d'un objet donné
        /// </summary>
        /// <param name="propName">Nom de la propriété</param>
        /// <param name="value">Objet lu</param>
        /// <returns>Valeur de la propriété</returns>
        private static object? GetPropertyValue(string propName, T value)
        {
            // Passing null as the default means null values come back unchanged and empty strings
            // are not replaced.
            return GetPropertyValue(propName, value, null!);
        }

        /// <summary>
        /// Obtient la valeur d'une propriété d'un objet donné, ou la valeur par défaut si rien n'est défini
        /// </summary>
        /// <param name="propName">Nom de la propriété</param>
        /// <param name="value">Objet lu</param>
        /// <param name="nullValue">Valeur retournée pour une valeur nulle (ou une chaîne vide si elle est définie)</param>
        /// <returns>Valeur de la propriété</returns>
        private static object? GetPropertyValue(string propName, T value, object nullValue)
        {
            // The property is looked up on each object's runtime type, so x and y of different
            // derived types each resolve their own property of that name.
            PropertyInfo? info = value.GetType().GetProperty(propName);
            // The second argument is null because the property has no index parameters.
            object? retValue = info.GetValue(value, null);
            if (retValue is null)
            {
                return nullValue;
            }

            // An empty string is replaced only when a default was supplied. With Character sort,
            // the default is string.Empty, so null and "" both compare as "".
            if ((nullValue != null) && (retValue is string strValue) && (strValue.Length == 0))
            {
                return nullValue;
            }

            return retValue;
        }
        #endregion
    }
}
